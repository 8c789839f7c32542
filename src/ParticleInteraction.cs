/*
 * Turns the Particles object on or off as TurnOn says, plays audio and runs the follow-on
 * interaction.
 */
using UnityEngine;

public class ParticleInteraction : Interaction
{	
    public GameObject Particles;
    public bool TurnOn  = true;

    public override void HandleInteraction(){
        Debug.Log("ParticleInteraction HandleInteraction");
        Particles.SetActive(TurnOn);
        StartAudio();
        HandleFollowOnInteraction();
    }
}
