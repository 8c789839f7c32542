/*
 * Knocks over DominoObjects one after another in a coroutine. Each domino tips by Angle around
 * local axis (-10, 0, 0) over TimePerFall seconds, and the next starts when the previous finishes.
 * The joystick and jump button stay hidden for the whole run. Complete then restores them, runs
 * the follow-on interaction and removes this component.
 */
using UnityEngine;
using System.Collections;

public class DominoObjectInteraction : Interaction
{
    public GameObject[] DominoObjects;
    public float TimePerFall = 0.5f;
    public float Angle = 25f;
    public GameObject JoyStick,JumpButton;
	// Use this for initialization
	void Start ()
    {
    }

    /// <summary>
    /// Waiting TimePerFall after each tween keeps the falls in sequence. With an empty array,
    /// Complete runs at once.
    /// </summary>
    IEnumerator KnockOverDominos() {
        JoyStick.SetActive(false);
        JumpButton.SetActive(false);
        for (int i = 0; i < DominoObjects.Length; i++)
        {
            Debug.Log("rotate");
            GameObject domino = DominoObjects[i];
            LeanTween.rotateAroundLocal(domino, new Vector3(-10, 0, 0), Angle, TimePerFall);
            yield return new WaitForSeconds(TimePerFall);
        }
        Complete();
    }

    public override void HandleInteraction()
    {
        Debug.Log("DominoObjectInteraction HandleInteraction");
        StartCoroutine(KnockOverDominos());
    }

    void Complete() {
        JoyStick.SetActive(true);
        JumpButton.SetActive(true);
        HandleFollowOnInteraction();
        // Removing the component means the chain can run only once.
        Destroy(this);
    }
}
