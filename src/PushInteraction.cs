/*
 * Releases this rigidbody and pushes it by PushDirection in local space, then schedules three
 * timed steps. EnableObjectAfterPush is enabled after EnableDelay. All motion is frozen after
 * FreezeAfterSeconds, if that is positive. After 20 seconds the audio stops and the component
 * removes itself.
 */
using UnityEngine;

public class PushInteraction : Interaction
{	
	public GameObject[] EnableObjectAfterPush;
	public float EnableDelay;
	public float FreezeAfterSeconds;

	public Vector3 PushDirection;
	public bool DestoryOnFinish;

	// Use this for initialization
	void Start () {
	
	}

    public override void HandleInteraction(){
        Debug.Log("PushInteraction HandleInteraction");

        GetComponent<Rigidbody>().isKinematic = false;
        // The force is applied once, in local space, right after the body stops being kinematic.
        GetComponent<Rigidbody>().AddRelativeForce(PushDirection);
        
        Invoke("EnableObjects", EnableDelay);

        // Zero or a negative value skips freezing.
        if(FreezeAfterSeconds > 0){
        	Invoke("FreezePositionRotation", FreezeAfterSeconds);
        }
        Invoke("DestroyInteraction", 20);
        StartAudio();

        HandleFollowOnInteraction();
    }

    void FreezePositionRotation(){
    	Debug.Log("FreezePositionRotation");
    	GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
    }
    
    void EnableObjects(){
    	foreach(GameObject obj in EnableObjectAfterPush){
    		obj.SetActive(true);
    	}
    }

    void DestroyInteraction(){
        EndAudio();
		Destroy(this);
    }
}
