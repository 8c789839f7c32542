/*
 * Makes a character follow the player once interacted with. HandleInteraction finds the player,
 * shows a message, sets following and can switch the camera to FollowCam. Update reads the
 * following flag every frame to steer and animate the character. Following stops when the player
 * gets too far away, when OutOfBounds is called, or when the character enters a trigger tagged
 * PenColliderName. The pen case scores, runs the follow-on interaction and removes this component.
 */
using UnityEngine;

public class FollowYouInteraction : Interaction
{	
    public float SpeechTime = 6;
    [TextArea(3, 10)]
    public string MessageText;
    [TextArea(3, 10)]
    public string DisengageMessage;
    [TextArea(3, 10)]
	public string OutOfBoundsMessage;
	
    public UILabel SpeedBubbleLabel;


	/// <summary>
	/// Distances are measured on the horizontal plane. Beyond FollowDistance the character runs
	/// toward the player; beyond DisengageDistance it stops following.
	/// </summary>
	public float DisengageDistance = 30;
	public float FollowDistance = 10;
	public bool DestroyAfter;
	public float MoveSpeed = 20;
    public float RotationSpeed = 5;
    
	public string AnimSpeedName;
	public string PenColliderName;
	public GameObject FollowCam;


	/// <summary>
	/// Shared by Update, StopFollowing, OutOfBounds and OnTriggerEnter. target is set only in
	/// HandleInteraction, so following is true only after that has run.
	/// </summary>
	bool following;
	GameObject target;

    public override void HandleInteraction(){

        Debug.Log("FollowYouInteraction HandleInteraction");
		target = GameObject.Find("CharController");

		ShowMessage(MessageText);
		following = true;
        
        if(FollowCam != null){
			GameObject.Find("Multipurpose Camera Rig").GetComponent<AutoCam>().SetTarget(FollowCam.transform);
		}
		StartAudio();
    }

    void ShowMessage(string message){
    	if(SpeedBubbleLabel!=null&& !string.IsNullOrEmpty(message)){
            SpeedBubbleLabel.enabled = true;
            SpeedBubbleLabel.text = message;
            // Cancelling the earlier timer gives each new message its own full SpeechTime before
            // it is hidden.
            CancelInvoke("HideBubble");
            Invoke("HideBubble",SpeechTime);
        }
    }

    void HideBubble(){
        SpeedBubbleLabel.enabled = false;
    }

	void Update(){

		if(following){

			// Uses the character's own height, so vertical difference is ignored. For example, the
			// player at (10, 5, 0) and the character at (0, 0, 0) give a distance of 10.
			var loc = new Vector3(target.transform.position.x, transform.position.y,target.transform.position.z);
			
			// No return here: the move check below still runs this frame, and following is false
			// from the next frame.
			if(Vector3.Distance(transform.position, loc)> DisengageDistance){
	    		// exit follow
	      		StopFollowing();
	    	}
	    
			if(Vector3.Distance(transform.position, loc)> FollowDistance){
	    		// run to point
	    		GetComponent<Animator>().SetFloat(AnimSpeedName,1);
				// Turns gradually toward the player at RotationSpeed while moving along its
				// current facing, so the path curves rather than going straight.
				transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(loc - transform.position), RotationSpeed * Time.deltaTime);
				transform.position += transform.forward * MoveSpeed * Time.deltaTime;
	    
			}else{
				// stop in range
				GetComponent<Animator>().SetFloat(AnimSpeedName, 0);
			}
		}else{
			GetComponent<Animator>().SetFloat(AnimSpeedName, 0);
		}	
	   
	}


    void StopFollowing(){
    	Debug.Log("StopFollowing. now follow " + target.transform);
    	following = false;
    	GameObject.Find("Multipurpose Camera Rig").GetComponent<AutoCam>().SetTarget(target.transform);
    	ShowMessage(DisengageMessage);
        EndAudio();
	}

	/// <summary>
	/// Acts only while following, and unlike StopFollowing it leaves the audio playing.
	/// </summary>
	public void OutOfBounds(){
		// called by the interaction on OutOfBounds event

		if(following){
			following = false;
			// reset cam
			GameObject.Find("Multipurpose Camera Rig").GetComponent<AutoCam>().SetTarget(target.transform);
			ShowMessage(OutOfBoundsMessage);
		}
	}
    void OnTriggerEnter(Collider col)
    {
    	// The collider's tag is compared to PenColliderName.
    	if(col.tag == PenColliderName){
    		Debug.Log("FollowYouInteraction OnTriggerEnter " + PenColliderName);
        	following = false;
            if (GetComponent<ItemInteract>() != null)
            {
                GetComponent<ItemInteract>().HandleInteractionScore();
            }
        	
        	GetComponent<Animator>().SetFloat(AnimSpeedName, 0);
			following = false;
			// reset camera
        	GameObject.Find("Multipurpose Camera Rig").GetComponent<AutoCam>().SetTarget(target.transform);

            if(FollowOnInteraction != null){
                FollowOnInteraction.HandleInteraction();
            }

        	// Only this component is removed. The character keeps its Animator with speed left at
        	// 0.
        	Destroy(this);// turn this off.
        }
    }
}
