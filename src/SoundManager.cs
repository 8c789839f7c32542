/*
 * Keeps the music toggle button, its icon and the main camera's audio in step with a persisted
 * on/off preference.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public bool SoundOn =true;
	public static string SoundOnPref = "SoundOnPref";
	private UISprite SoundIcon;

	// Use this for initialization
	void Start () {
		SoundOn = PlayerPrefsX.GetBool(SoundOnPref,true);
		SoundIcon = GetComponent<UISprite>();
		ToggleSound();
	}
	

	void OnClick () {
		SoundOn = !SoundOn;
		ToggleSound();
	}

	void ToggleSound () {
		// Writes the preference on every call, including the one from Start.
		PlayerPrefsX.SetBool(SoundOnPref,SoundOn);
		// The sprite names run opposite to the state: sound on shows "sound_off".
		if(SoundOn){
			SoundIcon.spriteName = "sound_off";
			GameObject.Find("MainCamera").GetComponent<AudioSource>().Play();
		}else{
			SoundIcon.spriteName = "sound_on";
			GameObject.Find("MainCamera").GetComponent<AudioSource>().Stop();
		}
	}
}
