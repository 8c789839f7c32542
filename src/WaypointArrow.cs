/*
 * Turns this object toward Waypoint on every physics step while a waypoint is set. SetActive shows
 * or hides the whole object.
 */
using UnityEngine;

public class WaypointArrow : MonoBehaviour {

	public Transform Waypoint;
	public float MinDistanceArrow = 20;

	void Start () {
		
	}
	void FixedUpdate () 
	{

		if(Waypoint != null)
		{
			transform.LookAt(Waypoint);
		}

	}

	public void SetActive(bool active )
	{
		this.gameObject.SetActive (active);
	}
}
