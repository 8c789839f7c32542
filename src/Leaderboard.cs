/*
 * Reads the stored leaderboard user name, logs it, and asks LeaderboardServices to submit a score
 * for the loaded scene.
 */
using UnityEngine;

public class Leaderboard : MonoBehaviour {
	private string userName;
	private GameObject ScorePanel;

	// Use this for initialization
	void Start () 
	{

	}

	public void SaveScore()
	{
		userName = PlayerPrefs.GetString("LeaderboardUserName");
		Debug.Log("Save score for " + userName);
		LeaderboardServices.Instance.SaveScore(Application.loadedLevelName);
	}
}
