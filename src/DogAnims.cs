/*
 * Plays a fixed scripted dog animation sequence once at startup by queueing clips on the object's
 * Animation component, then leaves it in a looping-named idle pose.
 */
using UnityEngine;

public class DogAnims : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Two identical passes each queue thirteen clips, so twenty-six cross-fades run back to
		// back, each starting after the previous finishes.
		for(int i=0;i<2;i++){
			GetComponent<Animation>().CrossFadeQueued("A_idle_no_loop");
			GetComponent<Animation>().CrossFadeQueued("A_cry");
			GetComponent<Animation>().CrossFadeQueued("A_cry");
			GetComponent<Animation>().CrossFadeQueued("A_cry");
			GetComponent<Animation>().CrossFadeQueued("A_cry");

			GetComponent<Animation>().CrossFadeQueued("A_idle_no_loop");
			GetComponent<Animation>().CrossFadeQueued("A_play");
			GetComponent<Animation>().CrossFadeQueued("A_idle_no_loop");
			GetComponent<Animation>().CrossFadeQueued("AtoB");

			GetComponent<Animation>().CrossFadeQueued("B_paw");
			GetComponent<Animation>().CrossFadeQueued("B_paw");
			GetComponent<Animation>().CrossFadeQueued("B_idle_no_loop");
			GetComponent<Animation>().CrossFadeQueued("B_sit_high_no_loop");
			GetComponent<Animation>().CrossFadeQueued("B_idle_no_loop");
		}
		// Queued last, this clip takes over once all twenty-six earlier ones have played.
		GetComponent<Animation>().CrossFadeQueued("B_idle");
	}
}
