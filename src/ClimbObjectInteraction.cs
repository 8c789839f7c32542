/*
 * Moves the character to one randomly chosen MoveToPoints target with a LeanTween move, with
 * optional animator triggers when it leaves and when it arrives. HandleInteraction picks the
 * point, then starts the tween and a timed Arrived call of the same length, so the arrival steps
 * run when the move ends. Arrived resets the character's rotation, runs the follow-on interaction
 * and can remove this component.
 */
using UnityEngine;

public class ClimbObjectInteraction : Interaction {
	public GameObject[] MoveToPoints;
	public string AnimTrigger;
	public string AnimOnArrival;
    public float Speed = 10;
    public bool StopSplineAnimation;
    public bool DestroyAfter;
	/// <summary>
	/// Found by name in Start; HandleInteraction and Arrived need it to be set.
	/// </summary>
	GameObject character;

	void Start()
	{
		character = GameObject.Find("CharController");
	}

    public override void HandleInteraction()
    {
        Debug.Log("MoveToPointInteraction HandleInteraction");
        // With no points nothing happens, and Arrived is never scheduled.
        if (MoveToPoints.Length > 0)
        {
            GameObject moveToPoint = MoveToPoints[Random.Range(0, MoveToPoints.Length)];
            character.transform.LookAt(moveToPoint.transform);
            // The duration is Speed scaled by a random factor from 1 to 1.5. For example, Speed 10
            // and a draw of 0.2 give 12 seconds. The Invoke below uses the same value.
            float time = Speed + Random.Range(0f, 0.5f) * Speed;
            LeanTween.move(character, moveToPoint.transform.position, time);
            if (!string.IsNullOrEmpty(AnimTrigger))
            {
                character.GetComponentInChildren<Animator>().SetTrigger(AnimTrigger);
            }
            // The SplineAnimator on this object is disabled only when StopSplineAnimation is set.
            if (StopSplineAnimation && GetComponent<SplineAnimator>() != null) {
                GetComponent<SplineAnimator>().enabled = false;
            }
            Invoke("Arrived", time);
        }
    }

    void Arrived() {
        if (!string.IsNullOrEmpty(AnimOnArrival))
        {
            character.GetComponentInChildren<Animator>().SetTrigger(AnimOnArrival);
        }
        // Clears the rotation that LookAt set in HandleInteraction.
        character.transform.eulerAngles = Vector3.zero;
        HandleFollowOnInteraction();
        if (DestroyAfter) {
            // Removes only this component and leaves the GameObject, so this interaction cannot
            // run again.
            Destroy(this);
        }
    }
}
