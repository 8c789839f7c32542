/*
 * Scores an item the first time the pet or a driven or colliding object hits it, triggers any
 * EmotionTrigger and AchievementHandler on the same object, and plays one impact sound. Glass or
 * ceramic items also play a break sound whenever they touch an object named with "Floor".
 */
using UnityEngine;

public class ItemCollision : MonoBehaviour {
	public string ItemName;
	public int CollisionScore;
	public bool IsGlassCeramic;
	public bool IsTin;
	private bool Collided;

	// Use this for initialization
	void Start () {
	
	}
	
	void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.name =="CharController" ||
				collision.gameObject.tag == "DriveObject" ||
				collision.gameObject.tag == "DriveToObject" ||
		   		collision.gameObject.tag == "CollideObject")
		{
			// Collided is never cleared, so scoring, emoting, the impact sound and the achievement
			// happen once per item.
			if(!Collided)
			{
				Game.ShowScore(ItemName, CollisionScore);
				if(GetComponent<EmotionTrigger>() != null)
				{
					GetComponent<EmotionTrigger>().Emote();
				}
				Collided = true;
				// IsGlassCeramic wins over IsTin when both are set; with neither set the thud clip
				// plays.
				if(IsGlassCeramic)
				{
					Game.GameInstance.GetComponent<AudioSource>().PlayOneShot(Game.GameInstance.CeramicGlassClinkAudioClip);
				}
				else if(IsTin)
				{
					Game.GameInstance.GetComponent<AudioSource>().PlayOneShot(Game.GameInstance.TinAudioClip);
				}
				else
				{
					Game.GameInstance.GetComponent<AudioSource>().PlayOneShot(Game.GameInstance.ThudAudioClip);
				}
				if(GetComponent<AchievementHandler>() != null)
				{
					GetComponent<AchievementHandler>().HandleAchivement();
				}
			}
		}
		// This check sits outside the Collided guard, so the break sound plays on every floor
		// contact, not just the first.
		if(IsGlassCeramic && collision.gameObject.name.Contains("Floor"))
		{
			Game.GameInstance.GetComponent<AudioSource>().PlayOneShot(Game.GameInstance.GlassBreakAudioClip);
		}
	}
}
