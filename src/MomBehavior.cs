/*
 * Picks phone or iPad at random on each enable. For the phone, the prop is shown and the phone
 * animation plays. For the iPad, the prop is hidden, the mom turns to yaw 180 with pitch and roll
 * kept, and typing plays. An interaction hides the phone only if it was the chosen activity.
 */
using UnityEngine;

public class MomBehavior : PeopleBehavior {

	public GameObject MobilePhone;

	MomActivity currentActivity;

	enum MomActivity { MobilePhone, iPad }

	void OnEnable()
	{
		var values = System.Enum.GetValues (typeof(MomActivity));
		currentActivity = (MomActivity)values.GetValue(Random.Range(0,values.Length));

 		if(currentActivity == MomActivity.MobilePhone)
		{
			MobilePhone.SetActive(true);
			GetComponent<Animator>().SetTrigger("phone_trigger");
		}

		if(currentActivity == MomActivity.iPad)
		{
			MobilePhone.SetActive(false);
			transform.eulerAngles = new Vector3(transform.eulerAngles.x, 180, transform.eulerAngles.z);
			GetComponent<Animator>().SetTrigger("typing_trigger");
		}
	}
	
	public override void HandleInteraction()
	{
		CountBehaviourInteraction ();
        Debug.Log("MomBehavior HandleInteraction");
		if(currentActivity == MomActivity.MobilePhone)
		{
			MobilePhone.SetActive(false);
		}
	}
}
