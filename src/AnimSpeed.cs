/*
 * Sets one idle animation clip to a random playback speed at start, drawn separately for each
 * instance.
 */
using UnityEngine;

public class AnimSpeed : MonoBehaviour {

    void Start()
    {
        // Scenes whose name contains "Dog" use the "B_idle" clip, and all other scenes use
        // "B_idle_loop".
        if (Application.loadedLevelName.Contains("Dog"))
        {
            GetComponent<Animation>()["B_idle"].speed = Random.Range(0.5f, 1.2f);
        }
        else
        {
            GetComponent<Animation>()["B_idle_loop"].speed = Random.Range(0.5f, 1.2f);
        }
    }

   
}
