/*
 * Plays a character's reaction. Emote acts only while Active is false, and nothing here resets
 * Active, so each handler reacts at most once. After EmotionTriggerDelay, StartEmote shows the
 * label, faces the CharController object, fires the emotion trigger, and calls any PeopleBehavior
 * and AchievementHandler on this object. An optional camera point takes the camera rig for four
 * seconds. An optional later trigger starts the spline walk, and when the walk completes the
 * spline is switched off and an idle trigger plays.
 */
using UnityEngine;

public class EmotionHandler : MonoBehaviour {

	public GameObject ExclamationLabel;
	public string EmotionTriggerName;
	public float EmotionTriggerDelay;
	public string AfterEmotionTriggerName;
	public float AfterEmotionTriggerWaitTime = 15;
	public string AfterEmotionIdleTriggerName;
	public bool UseSplineWalk;

	public GameObject EmotionCameraPoint;

	public AudioClip InteractionAudio;

	Animator animator;
	SplineAnimator splineAnimation;
	GameObject pet;
	bool Active;
	Vector3 StartPosition;
	public float AudioVolume = 0.3f;
	AudioSource audioSource;

	void Start()
	{
		animator = GetComponentInChildren<Animator> ();
		pet = GameObject.Find ("CharController");
		splineAnimation = GetComponent<SplineAnimator> ();
		if(UseSplineWalk)
		{
		  // With UseSplineWalk set, a SplineAnimator must be on this object. OnDestroy removes the
		  // same handler.
		  splineAnimation.OnSplineCompleted += HandleOnSplineCompleted;
		}
		if(UseSplineWalk && splineAnimation != null)
		{
		 splineAnimation.enabled = false;
		}

	}

	void OnDestroy()
	{
		if(UseSplineWalk)
		{
			splineAnimation.OnSplineCompleted -= HandleOnSplineCompleted;
		}
	}
		
	void OnEnable()
	{
		// OnEnable runs before Start, so on the first enable splineAnimation is still null and
		// Start switches the spline off instead. Each later enable moves the character back to the
		// first recorded position.
		if(StartPosition == Vector3.zero)
		{
		 StartPosition = this.transform.localPosition;
		}

		if(UseSplineWalk && splineAnimation != null)
		{
		 splineAnimation.enabled = false;
		}
		this.transform.localPosition = StartPosition;
	}

	public void Emote()
	{
        Debug.Log("Emote");
		if(!Active)
		{
			Active = true;
			Invoke("StartEmote", EmotionTriggerDelay);
			if(EmotionCameraPoint != null)
			{
                GameObject.Find("Multipurpose Camera Rig").GetComponent<AutoCam>().SetTarget( EmotionCameraPoint.transform );
			    Invoke("ReturnCamera", 4.0f );
			}
			StartAudio();
		}

	}

    void ReturnCamera()
    {
        GameObject.Find("Multipurpose Camera Rig").GetComponent<AutoCam>().SetTarget(GameObject.Find("CharController").transform);
    }

	void StartEmote()
	{
        Debug.Log("EmotionTrigger: Emote");
		if(ExclamationLabel != null)
		{
			ExclamationLabel.SetActive(true);
			Invoke("HideExclamation", 5.0f);
		}

		transform.LookAt(pet.transform);
		// Only the yaw from LookAt is kept, so the character stays upright even when the pet is
		// higher or lower.
		transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);

		if(!string.IsNullOrEmpty(EmotionTriggerName))
		{
           animator.SetTrigger(EmotionTriggerName);
		}

		PeopleBehavior peopleBehavior = GetComponent<PeopleBehavior>();

		if(peopleBehavior != null)
		{
			peopleBehavior.HandleInteraction();
		}

		if(!string.IsNullOrEmpty(AfterEmotionTriggerName))
		{
			Invoke("AfterEmotionTrigger", AfterEmotionTriggerWaitTime);
		}

		if( GetComponent<AchievementHandler>() != null)
		{
			GetComponent<AchievementHandler>().HandleAchivement();
		}
	}

	void HideExclamation()
	{
		ExclamationLabel.SetActive(false);
	}

	void AfterEmotionTrigger()
	{
        Debug.Log("AfterEmotionTrigger");
		animator.SetTrigger(AfterEmotionTriggerName);
		if(UseSplineWalk)
		{
			splineAnimation.enabled = true;
		}
	}

	void HandleOnSplineCompleted()
	{
		Debug.Log ("walk complete");
		splineAnimation.enabled = false;
		if(!string.IsNullOrEmpty(AfterEmotionIdleTriggerName))
		{
			animator.SetTrigger(AfterEmotionIdleTriggerName);
		}
	}

    public void StartAudio()
    {
        if (InteractionAudio != null)
        {
            Debug.Log("Interaction StartAudio");

            // Reuses an existing AudioSource or adds one, and keeps the reference so EndAudio can
            // stop it and remove it.
            if (GetComponent<AudioSource>() == null)
            {
                audioSource = gameObject.AddComponent<AudioSource>();
            }
            else
            {
                audioSource = GetComponent<AudioSource>();
            }

            audioSource.clip = InteractionAudio;
            audioSource.Play();
        }
    }
    public void EndAudio()
    {
        Debug.Log("Interaction EndAudio");
        if (audioSource != null)
        {
            audioSource.Stop();
            Destroy(audioSource);
        }
         
    }
}
