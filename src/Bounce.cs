/*
 * Pulses the object's scale up to Scale and then back to one, with each leg taking Time seconds.
 */
using UnityEngine;

public class Bounce : MonoBehaviour 
{
	public float Scale;
	public float Time;
	public bool BounceOnStart = true;
	
	void Start () 
	{
		if (BounceOnStart)
			DoBounce();
	}
	
	public void DoBounce()
	{
		LTDescr descr = LeanTween.scale(gameObject, new Vector3(Scale,Scale,Scale), Time);
		// For example, with Scale 1.2 and Time 0.3, the object grows for 0.3s and then returns to
		// unit scale for another 0.3s.
		descr.setOnComplete(()=>LeanTween.scale(gameObject, new Vector3(1,1,1), Time));
	}
}
