/*
 * Awards ItemName's score once, fires any AchievementHandler on the same object and registers the
 * interaction with Game; later calls do nothing.
 */
using UnityEngine;

public class ItemInteract : MonoBehaviour {

	public string ItemName;
	public int CollisionScore;
	public string InteractionGroup;
	private bool Interacted;

	public void HandleInteractionScore()
	{
		if(!Interacted)
		{
			Game.ShowScore(ItemName, CollisionScore);
			Interacted = true;
			if(GetComponent<AchievementHandler>() != null)
			{
				GetComponent<AchievementHandler>().HandleAchivement();
			}
			Game.GameInstance.CountItemInteraction(this);
			
		}
	}
}
