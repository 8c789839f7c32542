/*
 * On interaction, counts the interaction and drops the character to height zero, keeping its x and
 * z.
 */
using UnityEngine;

public class BoyClassroomBehavior : PeopleBehavior {

	public override void HandleInteraction()
	{
		CountBehaviourInteraction ();
        Debug.Log("BoyClassroomBehavior HandleInteraction");

        transform.position = new Vector3 (transform.position.x, 0, transform.position.z);
	}
}
