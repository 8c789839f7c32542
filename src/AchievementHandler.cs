/*
 * Forwards a non-empty AchievementName to LeaderboardServices, then reports this handler to Game's
 * achievement interaction count whether or not a name was set.
 */
using UnityEngine;

public class AchievementHandler : MonoBehaviour {
	public string AchivementName;
	public string AchievementGroup;

	public void HandleAchivement()
	{
		if(!string.IsNullOrEmpty(AchivementName))
		{
			Debug.Log("AchievementHandler HandleAchivement " + AchivementName);
			Debug.Log("LeaderboardServices.Instance " + LeaderboardServices.Instance);
			LeaderboardServices.Instance.HandleAchievement(AchivementName);
		}
		Game.GameInstance.CountAchievementInteraction(this);
	}
}
