using UnityEngine;

/// <summary>
/// Shows the leaderboards on click, doing nothing unless the player is signed in.
/// </summary>
public class LeaderboardButton : MonoBehaviour 
{
    void OnClick()
    {
        if (PlayGameServices.isSignedIn())
        {
            PlayGameServices.showLeaderboards();
        }
    }
}
