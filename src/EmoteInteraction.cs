/*
 * After Delay seconds, plays this interaction's audio and the EmotionTrigger emote on the same
 * object.
 */
using UnityEngine;

public class EmoteInteraction : Interaction
{	
	public float Delay;

	// Use this for initialization
	void Start () {

	}

    public override void HandleInteraction(){
        Debug.Log("EmoteInteraction HandleInteraction");
        Invoke("Emote", Delay);
    }


    private void Emote(){
        // The audio plays even when no EmotionTrigger is attached.
        StartAudio();
        // play emotion on character
        if(GetComponent<EmotionTrigger>() != null){
            GetComponent<EmotionTrigger>().Emote();
        }
    }
}
