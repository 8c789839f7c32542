/*
 * Picks one of two activities at random on each enable, shows that activity's props and fires its
 * animator trigger. HandleInteraction then hides the prop of whichever activity was picked.
 * currentActivity links the two methods, so an interaction only undoes the activity chosen by the
 * latest OnEnable.
 */
using UnityEngine;

public class BoyBehavior : PeopleBehavior {

	public GameObject RemoteControl;
	public GameObject Book;
	public GameObject Tank;
	public Transform Chair;
	public Vector3 ChairPosition;
	public Vector3 ChainAngles;

	BoyActivity currentActivity;

	enum BoyActivity { RemoteControlTank, ReadingBook }

	void OnEnable()
	{
		var values = System.Enum.GetValues (typeof(BoyActivity));
		// The integer Random.Range excludes its upper bound, so with two enum values the index is
		// 0 or 1.
		currentActivity = (BoyActivity)values.GetValue(Random.Range(0,values.Length));

		Debug.Log(currentActivity);

		if(currentActivity == BoyActivity.RemoteControlTank)
		{
			
			RemoteControl.SetActive(true);
			Tank.SetActive(true);
			Book.SetActive(false);

			GetComponent<Animator>().SetTrigger("rc_trigger");
			Tank.GetComponent<SplineAnimator>().enabled = true;
		}
		else if(currentActivity == BoyActivity.ReadingBook)
		{
			Tank.SetActive(false);
			Book.SetActive(true);
			RemoteControl.SetActive(false);

			Chair.localPosition = ChairPosition;
			Chair.eulerAngles = ChainAngles;

			GetComponent<Animator>().SetTrigger("read_trigger");
		}
	}
	
	public override void HandleInteraction()
	{
		CountBehaviourInteraction ();
        Debug.Log("BoyBehavior HandleInteraction");
		if(currentActivity == BoyActivity.RemoteControlTank)
		{
			RemoteControl.SetActive(false);

			Tank.GetComponent<SplineAnimator>().enabled = false;
		}
		else if(currentActivity == BoyActivity.ReadingBook)
		{
			Book.SetActive(false);
		}


	}
}
