/*
 * Clicking opens Android's native share dialog with a fixed title, a short message and an
 * invitation text that carries a store link.
 */
using UnityEngine;

public class ShareButton : MonoBehaviour
{
	void Start()
	{
	}
	
	void OnClick()
	{
		string title = "Pet Simulator";
		
		string what_to_do = "I'm playing Pet Simulator.";// your text 
		string how_to_learn = "You should play too! https://play.google.com/store/apps/details?id=com.example.petsimulator&hl=en";// your text 
		
		EtceteraAndroid.shareWithNativeShareIntent(how_to_learn, title, what_to_do, null);
	}
}
