using UnityEngine;

public class ColliderInteractionTrigger : MonoBehaviour {

    /// <summary>
    /// When false, touching still runs the Interaction but gives no points.
    /// </summary>
    public bool GiveScore = true;
    void OnTriggerEnter(Collider col) {

        //Collider only works with character else if we derive a drive point then all objects colliding with the trigger get the score
        if (col.tag == "Player" || col.tag == "DriveToObject" || col.tag == "CollideObject")
        {
            if(GetComponent<ItemInteract>() != null)
            {
                if (GiveScore)
                {
                    GetComponent<ItemInteract>().HandleInteractionScore();
                }
            }
            if(GetComponent<Interaction>() != null) {
                GetComponent<Interaction>().HandleInteraction();
            }
        }
    }
}
