/*
 * Forwards one Emote call to each listed character that has an EmotionHandler. Characters without
 * one are skipped.
 */
using UnityEngine;

public class EmotionTrigger : MonoBehaviour {

	public GameObject[] CharactersToEmote;

	public void Emote()
	{
        Debug.Log("EmotionTrigger Emote");
        foreach (GameObject character in CharactersToEmote)
		{ 
 			if(character.GetComponent<EmotionHandler>() != null)
			{
				character.GetComponent<EmotionHandler>().Emote();
			}
		}
	}
}
