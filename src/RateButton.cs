/*
 * Opens the rating page through the shared UniRate instance when clicked.
 */
using UnityEngine;

public class RateButton : MonoBehaviour 
{
    void OnClick()
    {
        UniRate.Instance.OpenRatePage();
    }
}
