/*
 * On interaction, counts it, stops the spline movement, and after three seconds fires the
 * animator's stand trigger.
 */
using UnityEngine;

public class SkateGirlBehavior : PeopleBehavior {

	public override void HandleInteraction()
	{
		CountBehaviourInteraction ();

		Debug.Log ("SkateGirlBehavior HandleInteraction");

		this.GetComponent<SplineAnimator> ().enabled = false;
		
		// The delay is in seconds, and StandUp runs once.
		Invoke ("StandUp", 3);
	}

	private void StandUp()
	{
		this.GetComponent<Animator> ().SetTrigger ("trigger_stand");	
	}
}
