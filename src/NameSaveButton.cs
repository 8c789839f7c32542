/*
 * Stores the typed name, hides the name panel and submits the score.
 */
using UnityEngine;

public class NameSaveButton : MonoBehaviour {
	void OnClick()
	{
		// The name is saved before SaveScore runs because Leaderboard reads it back from
		// PlayerPrefs.
		PlayerPrefs.SetString("LeaderboardUserName", GameObject.Find("NameInput").GetComponentInChildren<UILabel>().text);
		PlayerPrefs.Save();
		GameObject.Find ("NamePanel").SetActive(false);
		GameObject.Find("UIRoot").GetComponent<Leaderboard>().SaveScore();
	}
}
