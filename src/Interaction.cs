/*
 * Base class for every interaction. Subclasses implement HandleInteraction and call the shared
 * helpers to play an optional clip, stop it and chain to a follow-on interaction.
 */
using UnityEngine;

public abstract class Interaction : MonoBehaviour
{	
	
	
	public abstract void HandleInteraction();

	public float AudioVolume = 0.3f;
    public AudioClip InteractionAudio;
    public bool LoopAudio;
    public Interaction FollowOnInteraction;
    /// <summary>
    /// Set only by StartAudio, so EndAudio does nothing unless StartAudio ran with a clip.
    /// </summary>
    AudioSource audioSource;

    public void StartAudio(){
        if(InteractionAudio!=null){
            Debug.Log("Interaction StartAudio");
            
            // Reuses an AudioSource already on the object, otherwise adds one. A later clip
            // therefore replaces the earlier one on the same source.
            if (GetComponent<AudioSource>() == null)
            {
                audioSource = gameObject.AddComponent<AudioSource>();
            }
            else
            {
                audioSource = GetComponent<AudioSource>();
            }
            audioSource.loop = LoopAudio;
            audioSource.clip = InteractionAudio;
            audioSource.volume = AudioVolume;
            audioSource.Play();
        } 
    }

    public void EndAudio(){
        Debug.Log("Interaction EndAudio");
        if(audioSource!=null){
            audioSource.Stop();
            // delete
            Destroy(audioSource);
        }

    }

    /// <summary>
    /// Lets one interaction start another; each subclass decides at which point it calls this.
    /// </summary>
    public void HandleFollowOnInteraction(){
        if(FollowOnInteraction != null){
            FollowOnInteraction.HandleInteraction();
        }
    }

}
