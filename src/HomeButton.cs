/*
 * On a click or Escape, this resets time scale, saves the score under the current scene name and,
 * half a second later, loads PetStart asynchronously while a label shows progress.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HomeButton : MonoBehaviour 
{
    private UILabel LoadLevelLabel;

    private void Awake()
    {
        // Find sees only active objects, so LoadingLabel must be active when Awake runs.
        LoadLevelLabel = GameObject.Find("LoadingLabel").GetComponent<UILabel>();
    }

    void OnClick()
    {
        // Invoke runs on scaled time, so a paused game would never reach LoadHome.
        Time.timeScale = 1;
        LeaderboardServices.Instance.SaveScore(Application.loadedLevelName);
        Invoke("LoadHome", 0.5f);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {

            Time.timeScale = 1;
            LeaderboardServices.Instance.SaveScore(Application.loadedLevelName);
            Invoke("LoadHome", 0.5f);
        }
    }

    private void LoadHome()
    {
        StartCoroutine(LoadGameLevelAsync());
    }

    IEnumerator LoadGameLevelAsync()
    {
        AsyncOperation async = Application.LoadLevelAsync("PetStart");
        while (!async.isDone)
        {
            LoadLevelLabel.gameObject.SetActive(true);
            // A progress of 0.45 shows "Loading 45%".
            LoadLevelLabel.text = string.Format("Loading {0}%", (int)(async.progress*100));
            yield return null;
        }
    }
}
