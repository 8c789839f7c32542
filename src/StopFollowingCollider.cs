/*
 * When a Player-tagged collider enters this trigger, every FollowYouInteraction in the scene gets
 * OutOfBounds.
 */
using UnityEngine;

public class StopFollowingCollider : MonoBehaviour {
	
	void OnTriggerEnter(Collider col)
	{
		if(col.tag == "Player")
		{
			FollowYouInteraction[] followObjects = FindObjectsOfType<FollowYouInteraction>();
			foreach(var followObject in followObjects)
			{
				followObject.OutOfBounds();
			}
		}	
		
	}

}
