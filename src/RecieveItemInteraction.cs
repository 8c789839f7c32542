/*
 * Shows a message bubble and fires GiverStartAnimTrigger on this object's Animator. If DropItem is
 * set, Item is released after DropItemDelay seconds by making it non-kinematic and unparenting it.
 * The bubble hides after five seconds.
 */
using UnityEngine;

public class RecieveItemInteraction : Interaction
{	
    public GameObject Item;
    [TextArea(3, 10)]
	public string MessageText;
	public UILabel SpeedBubbleLabel;
	public bool RemoveAfterShow;
	public bool DropItem;
	public float DropItemDelay;
	public string GiverStartAnimTrigger;

	// Use this for initialization
	void Start () {
	}

    public override void HandleInteraction(){
        Debug.Log("GiveItemInteraction HandleInteraction");
        
        if(SpeedBubbleLabel!=null&& !string.IsNullOrEmpty(MessageText)){
            SpeedBubbleLabel.enabled = true;
            SpeedBubbleLabel.text = MessageText;
        }

        // start the receive animation
        if(!string.IsNullOrEmpty(GiverStartAnimTrigger)){
            GetComponent<Animator>().SetTrigger(GiverStartAnimTrigger);
        }

        // drop
        if(DropItem){
        	// The delay is counted from the interaction itself.
        	Invoke("HandleDropItem",DropItemDelay);
        }

		Invoke("HideBubble",5);
    }

    void HandleDropItem(){
    	// Once non-kinematic and unparented, the item moves under physics from where it was held.
    	Item.GetComponent<Rigidbody>().isKinematic = false;
        Item.transform.parent = null;
    }

    void HideBubble(){
		if(SpeedBubbleLabel!=null) SpeedBubbleLabel.enabled = false;
	}

}
