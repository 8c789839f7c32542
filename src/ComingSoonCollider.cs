/*
 * Shows the configured coming-soon message when an object named exactly CharController enters this
 * trigger, and logs every entry.
 */
using UnityEngine;

public class ComingSoonCollider : MonoBehaviour 
{
    public string Message;

    private void OnTriggerEnter(Collider collider)
    {
        Debug.Log("oncollision "+collider.gameObject.name);
        if (collider.gameObject.name == "CharController")
        {
            Game.ShowComingSoonMessage(Message);
        }
    }
}
