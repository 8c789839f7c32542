using UnityEngine;

public class GirlBehavior : PeopleBehavior {

	public GameObject Guitar;

	GirlActivitiy currentActivity;

	enum GirlActivitiy { Dance, Guitar }

	void OnEnable()
	{
		var values = System.Enum.GetValues (typeof(GirlActivitiy));
		currentActivity = (GirlActivitiy)values.GetValue(Random.Range(0,values.Length));

		if(currentActivity == GirlActivitiy.Dance)
		{
			Guitar.SetActive(false);

			GetComponent<Animator>().SetTrigger("dance_trigger");
		}
		else if(currentActivity == GirlActivitiy.Guitar)
		{
			Guitar.SetActive(true);
			GetComponent<Animator>().SetTrigger("guitar_trigger");
		}
	}
	
	public override void HandleInteraction()
	{
		CountBehaviourInteraction ();
        Debug.Log("GirlBehavior HandleInteraction");
		if(currentActivity == GirlActivitiy.Guitar)
		{
			Guitar.SetActive(false);
		}

	}
}
