/*
 * Keeps a dog asleep until an object tagged Player enters its trigger, then wakes it, turns it
 * toward the player, plays its sound and reports an achievement each time the player enters. While
 * the player stays inside, the dog keeps facing them, and leaving puts it back to sleep and stops
 * the sound.
 */
using UnityEngine;

public class PuppyFriend : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GetComponent<Animator>().SetBool("IsSleeping", true);
	}

	void OnTriggerEnter(Collider collision){	
		if(collision.tag == "Player"){
			GetComponent<Animator>().SetBool("IsSleeping", false);
			// The target uses the dog's own height, so it turns only around the vertical axis.
			transform.LookAt(new Vector3(collision.transform.position.x, transform.position.y, collision.transform.position.z));
			GetComponent<AudioSource>().playOnAwake = true;
			GetComponent<AudioSource>().Play();
			LeaderboardServices.Instance.HandleAchievement("achievementAnnoyTheDog");
		}
			
	}

	void OnTriggerStay(Collider collision){
		if(collision.tag == "Player")
		{
			GetComponent<Animator>().SetBool("IsSleeping", false);
			transform.LookAt(new Vector3(collision.transform.position.x, transform.position.y, collision.transform.position.z));
		}
			
	}

	void OnTriggerExit(Collider collision){
		if(collision.tag == "Player")
		{
			GetComponent<Animator>().SetBool("IsSleeping", true);
			GetComponent<Animator>().SetTrigger("trigger_sleep");
			GetComponent<AudioSource>().playOnAwake = false;
			GetComponent<AudioSource>().Stop();
		}
	}
}
