/*
 * Turns off this object's Animation once an object named CharController collides with it.
 */
using UnityEngine;

public class StopAnimation : MonoBehaviour {

	void OnCollisionEnter(Collision collision) {
		if(collision.gameObject.name == "CharController")
			{GetComponent<Animation>().enabled = false;}
	}
}
