/*
 * Fires an extinguisher: it turns on the SmokeParticles child, spins and lifts the rigidbody and
 * plays audio. The smoke is switched off again after ten seconds.
 */
using UnityEngine;

public class FireExtinguisherInteraction : Interaction
{	
	GameObject smokeParticles;

	// Use this for initialization
	void Start () {
		// Looked up once at Start and kept hidden until the interaction.
		smokeParticles = transform.FindChildByName("SmokeParticles").gameObject;
		smokeParticles.SetActive(false);
	}

    public override void HandleInteraction(){
        Debug.Log("FireExtinguisherInteraction HandleInteraction");

        smokeParticles.SetActive(true);

		// Torque about the local right axis tips the object over while the upward force lifts it.
		GetComponent<Rigidbody>().AddTorque(transform.right * 1000);
		GetComponent<Rigidbody>().AddForce(transform.up *100);


        Invoke("StopExtinguisher",10);

        StartAudio();
    }

    void StopExtinguisher(){
    	smokeParticles.SetActive(false);
    }
}
