/*
 * When a collider enters this trigger, its object is told to disembark through whichever of the
 * two drive interaction components it has.
 */
using UnityEngine;

public class DisembarkCollider : MonoBehaviour
{
    public GameObject DisembarkObject;    
    void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.GetComponent<DriveObjectInteraction>() != null)
        {
             col.gameObject.GetComponent<DriveObjectInteraction>().Disembark();
        }

        if(col.gameObject.GetComponent<DriveToObjectInteraction>() != null)
        {
             col.gameObject.GetComponent<DriveToObjectInteraction>().Disembark();
        }
    }
}
