/*
 * Destroys its game object SecondsToRemove seconds after Start, and Invoke counts that delay in
 * scaled time.
 */
using UnityEngine;

public class RemoveInSeconds : MonoBehaviour 
{
	public float SecondsToRemove = 3;
	
	void Start () 
	{
		Invoke("Remove", SecondsToRemove);
	}
	
	void Remove()
	{
		Destroy(gameObject);
	}
}
