using UnityEngine;

public class UniRateSetup : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		// get the script component
		UniRate uniRateScript = GetComponent<UniRate>();
		
		// set the App Store ID
		uniRateScript.appStoreID = 0;
   
	}
	
}
