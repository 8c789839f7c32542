using UnityEngine;

/// <summary>
/// Sits on the character. Plays one of the cat noises through the character's own AudioSource,
/// so the mute that Game sets with sound off applies to it too.
/// </summary>
public class CatSoundEffects : MonoBehaviour
{
    public AudioClip[] CatNoises;

    public void PlayCatNoiseOnce()
    {
        AudioSource audioSource = GetComponent<AudioSource>();
        if (audioSource != null && CatNoises != null && CatNoises.Length > 0)
        {
            audioSource.PlayOneShot(CatNoises[Random.Range(0, CatNoises.Length)]);
        }
    }
}
