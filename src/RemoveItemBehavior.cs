/*
 * On interaction, counts the interaction and deactivates the one assigned item.
 */
using UnityEngine;

public class RemoveItemBehavior : PeopleBehavior {

	public GameObject ItemToRemove;

	

	public override void HandleInteraction()
	{
		CountBehaviourInteraction ();
        Debug.Log("RemoveItemInteraction HandleInteraction");
		ItemToRemove.SetActive(false);

	}

}
