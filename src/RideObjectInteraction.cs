/*
 * Puts the player on a moving object for InteractTime seconds, then returns them to where they
 * stood. Start caches the SplineAnimator, the character and the shadow, and sets the spline's
 * initial state. HandleInteraction saves the player's pose, parents the player to RideOnPoint's
 * parent with physics off and can aim the camera. It also starts the spline and Animator and can
 * start a fading shake. ReturnToStart, run by Invoke, undoes these steps and runs the follow-on
 * interaction.
 */
using UnityEngine;

public class RideObjectInteraction : Interaction
{	
	public GameObject RideOnPoint;
	public GameObject AutoCamPoint;
	/// <summary>
	/// Seconds from the start of the ride until ReturnToStart.
	/// </summary>
	public float InteractTime = 15;
	public bool StopSplineOnFinish = true;
	public bool AnimateSpline;
	public bool StartWithAnimtedSpline;

	public bool RandomShake;

	/// <summary>
	/// The player's pose before the ride, restored by ReturnToStart.
	/// </summary>
	Vector3 startPoint;
	Vector3 startRotation;
	GameObject charController;
	SplineAnimator splineAnimator;
	public string AnimationTrigger;
	GameObject shadowFollow;

	// Use this for initialization
	void Start () {
		splineAnimator = GetComponent<SplineAnimator>();
		if(splineAnimator != null){
			// The spline moves from the start only if StartWithAnimtedSpline is set.
			splineAnimator.enabled =  StartWithAnimtedSpline;
		}
		charController = GameObject.Find("CharController");
		shadowFollow = GameObject.Find("ShadowFollow");
	}

	public override void HandleInteraction(){

		// Saved before the player is moved onto the ride.
		startPoint = charController.transform.position;
		startRotation = charController.transform.eulerAngles;
		charController.transform.position = RideOnPoint.transform.position;
		charController.transform.eulerAngles = RideOnPoint.transform.eulerAngles;
		
        // attach charController transform to Boat
		charController.transform.parent = RideOnPoint.transform.parent;

        // turn off physics forces
		charController.GetComponent<Rigidbody>().isKinematic = true;

        // set camera
		if(AutoCamPoint != null){
			GameObject.Find("Multipurpose Camera Rig").GetComponent<AutoCam>().SetTarget(AutoCamPoint.transform);
		}

        // start spline animation
        if(AnimateSpline&&splineAnimator!=null){
        	splineAnimator.enabled = true;
        }
        // set to run return animation
		Invoke("ReturnToStart", InteractTime);
		// set shadow to disable
		shadowFollow.SetActive(false);
		
		// play animation
		if(!string.IsNullOrEmpty(AnimationTrigger)){
            GetComponent<Animator>().enabled = true;
			GetComponent<Animator>().SetTrigger(AnimationTrigger);
        }
        if(RandomShake){
			// The noise input is fixed, so the shake size is the same on every ride.
			float randomPerlin = 9.50f;
			float amount = Mathf.PerlinNoise(randomPerlin, 0.0f) * 50.0f;
			// The amount is squared and scaled, and the starting angle is a fifth of it. For
			// example, a noise value of 0.5 gives amount 25, then 187.5, and a start of 37.5.
			amount = amount*amount * 0.3f;
			float start = amount * 0.2f;
			float shakeSpeed = 0.32f;
			float getToZero = 5f;

			// The shake repeats without end. The value tween below shrinks its size from start to
			// 0 over getToZero seconds with ease-out, so the shake fades away.
			LTDescr shakeTween = LeanTween.rotateAroundLocal(gameObject, Vector3.right, start, shakeSpeed).setEase(LeanTweenType.easeShake).setLoopClamp().setRepeat(-1);
			LeanTween.value(gameObject, start, 0, getToZero).
			                           setOnUpdate( (value)=>{ 
			                                    shakeTween.setTo(Vector3.right * value);
			                           }).
			                           setEase(LeanTweenType.easeOutQuad);
		}
	}

	void ReturnToStart(){
		// return char back to position and parent
		charController.transform.position = startPoint;
		charController.transform.eulerAngles = startRotation;

		// reset camera
		if(AutoCamPoint != null){
			GameObject.Find("Multipurpose Camera Rig").GetComponent<AutoCam>().SetTarget(GameObject.Find("CharController").transform);
		}

		// detach charController transform
         charController.transform.parent = null;
		// The player is detached before physics is switched back on.
		charController.GetComponent<Rigidbody>().isKinematic = false;
		
        if(splineAnimator!=null && StopSplineOnFinish){
        	splineAnimator.enabled = false;
        }
        // set joystick back to idle state
		charController.GetComponent<JoystickEventMecanim>().AnimIdle();
        shadowFollow.SetActive(true);
        // turn off animator
        if(!string.IsNullOrEmpty(AnimationTrigger)){
            // The Animator is disabled only in the case where HandleInteraction enabled it.
            GetComponent<Animator>().enabled = false;
        }
        HandleFollowOnInteraction();
	}

}
