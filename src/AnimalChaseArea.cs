/*
 * Turns chasing on for the linked AIFollow while a collider is inside this trigger, and turns it
 * off when a collider leaves. The optional exclamation label is shown or hidden in step with
 * chasing.
 */
using UnityEngine;

public class AnimalChaseArea : MonoBehaviour {

    public GameObject ExclamationLabel;
    public AIFollow FollowingObject;

    void OnTriggerEnter(Collider col)
    {
        FollowingObject.FollowEnabled = true;
        if (ExclamationLabel != null)
        {
            ExclamationLabel.SetActive(true);
        }
    }
    void OnTriggerExit(Collider other)
    {
        FollowingObject.FollowEnabled = false;
        if(ExclamationLabel != null)
        {
            ExclamationLabel.SetActive(false);
        }

    }
    /// <summary>
    /// This runs every physics step, so chasing turns back on when one collider leaves while
    /// another is still inside.
    /// </summary>
    void OnTriggerStay(Collider other)
    {

        FollowingObject.FollowEnabled = true;
        if (ExclamationLabel != null)
        {
            ExclamationLabel.SetActive(true);
        }
    }
}
