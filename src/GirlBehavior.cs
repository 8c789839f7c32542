/*
 * Chooses dancing or guitar at random on each enable, shows the guitar only for the guitar
 * activity, and fires the matching trigger. An interaction hides the guitar if it was in use; a
 * dancing girl is only counted.
 */
using UnityEngine;

public class GirlBehavior : PeopleBehavior {

	public GameObject Guitar;

	GirlActivity currentActivity;

	enum GirlActivity { Dance, Guitar }

	void OnEnable()
	{
		var values = System.Enum.GetValues (typeof(GirlActivity));
		currentActivity = (GirlActivity)values.GetValue(Random.Range(0,values.Length));

		if(currentActivity == GirlActivity.Dance)
		{
			Guitar.SetActive(false);

			GetComponent<Animator>().SetTrigger("dance_trigger");
		}
		else if(currentActivity == GirlActivity.Guitar)
		{
			Guitar.SetActive(true);
			GetComponent<Animator>().SetTrigger("guitar_trigger");
		}
	}
	
	public override void HandleInteraction()
	{
		CountBehaviourInteraction ();
        Debug.Log("GirlBehavior HandleInteraction");
		if(currentActivity == GirlActivity.Guitar)
		{
			Guitar.SetActive(false);
		}

	}
}
