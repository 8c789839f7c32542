/*
 * Deactivates its own game object on Start, which hides the restore button.
 */
using UnityEngine;

public class RestorePurchasesButton : MonoBehaviour 
{
    void Start () 
    {
	    gameObject.SetActive(false);
    }
}
