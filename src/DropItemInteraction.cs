/*
 * Releases a held item so it falls under physics, then runs the follow-on interaction. If Item is
 * unset, the first entry of Items is taken out of the list. If DeleteOnComplete is set, the
 * component removes itself two seconds later.
 */
using UnityEngine;
using System.Collections.Generic;

public class DropItemInteraction : Interaction
{	
    public GameObject Item;
    public List<GameObject> Items;
    public bool DeleteOnComplete;

	// Use this for initialization
	void Start () {

	}

    public override void HandleInteraction(){
        Debug.Log("DropItemInteraction HandleInteraction");

        // Item is cleared after each drop, so repeated calls work through the list. For example,
        // Items [A, B] drops A, then B, then nothing.
        if(Item == null && Items.Count >0){
            Item = Items[0];
            Items.Remove(Item);
        }


        if(Item!=null){
            Item.SetActive(true);
            Item.transform.parent = null;
            // turn on gravity
            Item.GetComponent<Rigidbody>().useGravity = true;
            Item.GetComponent<Rigidbody>().isKinematic = false;
            Item = null;

            // The follow-on runs only when something was actually dropped, though the audio below
            // always starts.
            HandleFollowOnInteraction();
        }

        StartAudio();

        if(DeleteOnComplete){
            Invoke("Delete",2);
        }
    }

    void Delete(){
        gameObject.tag = "Untagged";
        Destroy(this);
    }
}
