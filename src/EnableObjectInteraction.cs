/*
 * Switches Object on or off as Enable says. Start first makes it active unless DisableOnStart is
 * set.
 */
using UnityEngine;

public class EnableObjectInteraction : Interaction
{	
	public bool Enable = true;
	public GameObject Object;
	public bool DisableOnStart;

	// Use this for initialization
	void Start () {
		Object.SetActive(!DisableOnStart);
	}

    public override void HandleInteraction(){
        Object.SetActive(Enable);
    }
}
