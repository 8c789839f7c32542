/*
 * Base class for character reactions. Subclasses report each interaction to the game instance
 * through CountBehaviourInteraction.
 */
using UnityEngine;

public abstract class PeopleBehavior : MonoBehaviour {

	public abstract void HandleInteraction();

	protected void CountBehaviourInteraction()
	{
		Game.GameInstance.CountBehaviourInteraction (this);
	}
}
