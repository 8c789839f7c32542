using UnityEngine;

public class AchivementButton : MonoBehaviour 
{
    void OnClick()
    {
        if (PlayGameServices.isSignedIn())
        {
            PlayGameServices.showAchievements();
        }
        else Debug.Log("PlayGameServices.isSignedIn: not signed in");
    }
}
