/*
 * On click, buys the dog or cat unlock-all item, chosen by whether the loaded scene's name
 * contains Dog.
 */
using UnityEngine;

public class UnlockPetsButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	private void OnClick()
	{
		if ( Application.loadedLevelName.Contains( "Dog" ) )
			IAPStoreManager.HandlePurchase("dogs_unlock_all");
		else
			IAPStoreManager.HandlePurchase("cats_unlock_all");
	}
		
}
