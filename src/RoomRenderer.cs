/*
 * Shows only the room whose floor this object last touched and hides the other listed rooms. Start
 * gathers door-text objects, and one second later it hides every room except InitialRoom. Floor
 * collisions are ignored until that has run. Hallway floors turn the door texts on and leave the
 * rooms as they are.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class RoomRenderer : MonoBehaviour 
{
	public GameObject InitialRoom;
	public List<GameObject> Rooms;
	public List<GameObject> Floors;

	private List<string> RoomNames = new List<string>();
	public bool UseRoomRenderer = true;
	public bool HideRoomsNamesOnStart = true;
	private string CurrentRoom;
	GameObject[] DoorTexts;

	bool Loaded = false;

	void Start()
	{
		if(UseRoomRenderer)
		{
			DoorTexts = GameObject.FindGameObjectsWithTag("DoorText");
			if(Rooms!=null && Rooms.Count>0)
				Rooms.ForEach (r => RoomNames.Add(r.name));
			
			Invoke("HideAllRooms", 1f);
			
			if(HideRoomsNamesOnStart)
				DoorTexts.ToList().ForEach(d => d.SetActive(false));
		}
	}

	private void HideAllRooms()
	{
		foreach(GameObject go in Rooms)
		{
			if(InitialRoom != go)
				go.SetActive(false);
		}
		
		Loaded = true;
	}

	void OnCollisionEnter(Collision collision) 
	{
		// The CurrentRoom check skips a floor that is already current, so touching it again does
		// nothing.
		if(collision.gameObject.tag == "Floor" && Loaded && CurrentRoom != collision.gameObject.name)
		{
			CurrentRoom = collision.gameObject.name;
			
			// For example, a floor named "KitchenFloor" maps to the room "Kitchen". Every "Floor"
			// in the name is removed.
			string shortName = CurrentRoom.Replace("Floor", string.Empty);
			
			if(shortName == "Hallway" || shortName == "HallwayRun")
			{
				DoorTexts.ToList().ForEach(d => d.SetActive(true));
			}
			else
			{
				// Only a room whose name matches the short name exactly is shown. If no room
				// matches, every room is hidden.
				foreach(GameObject go in Rooms)
				{
					if(go.name == shortName)
					{
						go.SetActive(true);
					}
					else
					{
						go.SetActive(false);
					}
				}
				
				DoorTexts.ToList().ForEach(d => d.SetActive(false));
			}
		}
	}

	private void LoadAllRooms()
	{
		Rooms.ForEach(r => r.SetActive(true));
	}
}
