/*
 * Runs a repeating putting loop. Each pass resets the dad's position, spawns a ball under the room
 * and links it back to this script. It then waits, plays the putt, pushes the ball, waits again
 * and starts a new pass. golfRoutine holds the latest pass so HandleInteraction and OnDisable can
 * stop it. An interaction also sets StopPutting, hides the club and removes this component. A ball
 * that reaches the cup calls HandleGoodPutt.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DadBehavior : PeopleBehavior {

	public GameObject GolfBallPrefab;
	public GameObject RoomObject;
	public GameObject GolfClub;
	public GameObject BallStartPoint;

	DadActivity currentActivity;
	GameObject currentGolfBall;
	bool  StopPutting;
	IEnumerator golfRoutine;

	enum DadActivity { Putting }

	float timeToNextPut = 10.0f;
	float puttStrength = 2000;

	Vector3 startPos;

	void Start()
	{
	}

	void OnEnable()
	{
		GolfClub.SetActive(true);

		var values = System.Enum.GetValues (typeof(DadActivity));
		currentActivity = (DadActivity)values.GetValue(Random.Range(0,values.Length));

		// startPos is recorded only while it is still zero, so a later enable keeps the first
		// position.
		if (startPos == Vector3.zero) 
		{
			startPos = transform.localPosition;
		}

		if(currentActivity == DadActivity.Putting)
		{
		  StartCoroutine(golfRoutine = HandleGolf());
		}
	}

	IEnumerator HandleGolf()
	{
		if(currentActivity == DadActivity.Putting)
		{
 			transform.localPosition = startPos;

            currentGolfBall = Instantiate(GolfBallPrefab);
			currentGolfBall.transform.parent = RoomObject.transform;
            currentGolfBall.transform.position = BallStartPoint.transform.position;
            currentGolfBall.GetComponent<GolfBall>().DadBehavior = this;
            currentGolfBall.GetComponent<EmotionTrigger>().CharactersToEmote[0] = this.gameObject;

			yield return new WaitForSeconds(1.0f);
			GetComponent<Animator>().SetTrigger("putter_trigger");
            yield return new WaitForSeconds(1.0f);

            // About one putt in four goes straight left. The rest get a random sideways part of up
            // to 0.1 before being scaled by puttStrength.
            if (Random.Range(0.0f,1.0f) > 0.75f)
			{
                if(currentGolfBall != null)
                currentGolfBall.GetComponent<Rigidbody>().AddForce(Vector3.left * puttStrength);
            }
			else
            {

                 if(currentGolfBall != null)
                currentGolfBall.GetComponent<Rigidbody>().AddForce((Vector3.left + new Vector3(0, 0,Random.Range(-0.1f, 0.1f))) * puttStrength);
            }
            yield return new WaitForSeconds(timeToNextPut);

            // Each pass starts a new coroutine and stores it in golfRoutine, so stopping
            // golfRoutine stops only the newest pass.
            if (!StopPutting)
            {
                StartCoroutine(golfRoutine = HandleGolf());
            }
        }
	}

     public void HandleGoodPutt()
    {
        Debug.Log("HandleGoodPutt");
        this.GetComponent<Animator>().SetTrigger("cheer_trigger");
    }

	public override void HandleInteraction()
	{
		CountBehaviourInteraction ();
		 Debug.Log("DadBehavior HandleInteraction");
		if(currentActivity == DadActivity.Putting)
		{
			StopPutting = true;
			GolfClub.SetActive(false);
		}
        StopCoroutine(golfRoutine);
        Destroy(this); // remove script 
	}

	void OnDisable()
	{
		StopCoroutine(golfRoutine);
	}
}
