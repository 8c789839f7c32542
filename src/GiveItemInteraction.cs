/*
 * Reveals the hidden Item, shows a message bubble, runs the follow-on interaction and plays audio.
 * Five seconds later the bubble hides. If RemoveAfterShow is set, the component is also removed
 * and the object untagged.
 */
using UnityEngine;

public class GiveItemInteraction : Interaction
{	
    public GameObject Item;
    [TextArea(3, 10)]
	public string MessageText;
	public UILabel SpeedBubbleLabel;
	
	public bool RemoveAfterShow;

	// Use this for initialization
	void Start () {
		// The item stays hidden until the interaction.
		Item.SetActive(false);
	}

    public override void HandleInteraction(){
        Debug.Log("GiveItemInteraction HandleInteraction");

        Item.SetActive(true);
        
        if(SpeedBubbleLabel!=null&& !string.IsNullOrEmpty(MessageText)){
            SpeedBubbleLabel.enabled = true;
            SpeedBubbleLabel.text = MessageText;
        }

        HandleFollowOnInteraction();
		
		StartAudio();
		Invoke("HideBubble",5);
    }

    void HideBubble(){
		if(SpeedBubbleLabel!=null) SpeedBubbleLabel.enabled = false;
		if(RemoveAfterShow){
			// Destroy takes effect at the end of the frame, so the tag change below still runs.
			Destroy(this);
			gameObject.tag = "Untagged";
		}
	}

}
