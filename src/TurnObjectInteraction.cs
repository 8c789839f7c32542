/*
 * Rotates OpenItem when interacted with, plays the base audio, then runs the follow-on interaction
 * after FollowOnWaitTime seconds.
 */
using UnityEngine;

public class TurnObjectInteraction : Interaction {
	public GameObject OpenItem;
	public bool RemoveInteraction;
	public float FollowOnWaitTime = 3;
	public float OpenDoorSpeed = 2;
	public float OpenDoorAngle = 60;
	public Vector3 OpenDoorFromPoint = new Vector3(0,10,0);

	// Use this for initialization
	void Start () {
	
	}
	
	public override void HandleInteraction()
	{
		Debug.Log("OpenDoorInteraction HandleInteraction");

		// Turns OpenItem by OpenDoorAngle degrees about the local axis OpenDoorFromPoint over
		// OpenDoorSpeed seconds.
		LeanTween.rotateAroundLocal(OpenItem, OpenDoorFromPoint, OpenDoorAngle, OpenDoorSpeed);
		Invoke("FollowOnInteraction", FollowOnWaitTime);
		StartAudio();
		if(RemoveInteraction)
		{
			// With RemoveInteraction set, the object loses its tag after the first use.
			gameObject.tag = "Untagged";
		}
		
	}
	
	void FollowOnInteraction()
	{
		HandleFollowOnInteraction();
	}
}
