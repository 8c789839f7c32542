using UnityEngine;

public class Lookup : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		transform.rotation = Quaternion.identity;
	}
}
