/*
 * Makes the player jump, using the RigidbodyFPSController found on CharController at Start, then
 * plays audio.
 */
using UnityEngine;

public class JumpInteraction : Interaction
{	
	private RigidbodyFPSController controller;
	// Use this for initialization
	void Start () {
		controller = GameObject.Find("CharController").GetComponent<RigidbodyFPSController>();
	}

    public override void HandleInteraction(){
        Debug.Log("JumpInteraction HandleInteraction");
        controller.Jump();
        StartAudio();
    }
}
