/*
 * Turns the SplashSound audio source on while a Player-tagged body touches this collider and off
 * when it leaves.
 */
using UnityEngine;

public class WaterSoundEffects : MonoBehaviour 
{
        

    void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.tag == "Player")
        {
            Debug.Log("WaterSoundEffects OnCollisionEnter");
            // SplashSound is looked up by name on each contact, so an active object with that name
            // must exist.
            GameObject.Find("SplashSound").GetComponent<AudioSource>().enabled = true;
        }
    }
    void OnCollisionExit(Collision collisionInfo)
    {
        if (collisionInfo.transform.tag == "Player")
        {
            Debug.Log("WaterSoundEffects OnCollisionExit");
            GameObject.Find("SplashSound").GetComponent<AudioSource>().enabled = false;
        }
    }
}
