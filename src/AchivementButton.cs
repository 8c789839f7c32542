/*
 * Shows the achievements screen on click, doing nothing unless signed in.
 */
using UnityEngine;

public class AchivementButton : MonoBehaviour 
{
    void OnClick()
    {
        if (PlayGameServices.isSignedIn())
        {
            PlayGameServices.showAchievements();
        }
    }
}
