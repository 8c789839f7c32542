/*
 * Records the gardener's starting local position and rotation at Start. Twenty seconds after an
 * interaction it restores both and plays the wood-cutting animation, wherever the character has
 * moved in the meantime.
 */
using UnityEngine;

public class GardenerBehavior : PeopleBehavior {

    Vector3 initialPosition;
    Vector3 initialRotation;

    void Start()
    {
        initialPosition = transform.localPosition;
        initialRotation = transform.eulerAngles;
    }

	void OnEnable()
	{
    }

	public override void HandleInteraction()
	{
		CountBehaviourInteraction ();
        Debug.Log("GardenerBehavior HandleInteraction");
        Invoke("StartChopping", 20.0f);
	}

	void StartChopping ()
	{
        transform.localPosition = initialPosition;
        transform.eulerAngles = initialRotation;
        GetComponent<Animator>().SetTrigger("cutwood_trigger");
	}

}
