/*
 * Shows MessageText in the speech bubble and plays audio. After five seconds the bubble hides and,
 * if DestroyAfter is set, this component is removed.
 */
using UnityEngine;

public class SpeechInteraction : Interaction
{	
    [TextArea(3, 10)]
    public string MessageText;
    public UILabel SpeedBubbleLabel;
    public bool DestroyAfter;

    public override void HandleInteraction(){
        Debug.Log("SpeechInteraction HandleInteraction");

        if(SpeedBubbleLabel!=null&& !string.IsNullOrEmpty(MessageText)){
            SpeedBubbleLabel.enabled = true;
            SpeedBubbleLabel.text = MessageText;
        }
        // The hide timer runs even when no text was shown.
        Invoke("HideBubble",5);

        StartAudio();
    }

    void HideBubble(){
        if(SpeedBubbleLabel!=null) SpeedBubbleLabel.enabled = false;
        if(DestroyAfter){
            Destroy(this);
        }
    }

}
