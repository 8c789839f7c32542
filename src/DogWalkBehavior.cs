/*
 * On interaction, stops the walk spline, hides the lead, and sets the dog running to its point
 * with the runaway animation.
 */
using UnityEngine;

public class DogWalkBehavior : PeopleBehavior {

	public GameObject DogLead;
	public SplineAnimator WalkSpline;
	public GameObject Dog;

	void Start()
	{

	}

	public override void HandleInteraction()
	{
		CountBehaviourInteraction ();
        Debug.Log("DogWalkBehavior HandleInteraction");
		WalkSpline.enabled = false;
		DogLead.SetActive(false);
		Dog.GetComponent<Animator>().SetTrigger("trigger_runaway");
		Dog.GetComponent<MoveToPointInteraction>().HandleInteraction();
		this.gameObject.tag = "Untagged"; // remove walk trigger tag
	}
}
