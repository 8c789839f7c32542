/*
 * Loads the PetStart scene in the background while showing its progress as a percentage.
 */
using UnityEngine;
using System.Collections;

public class SceneLoader : MonoBehaviour {
	public UILabel LoadLevelLabel;
	
	// Use this for initialization
	void Start () {
		StartCoroutine(LoadGameLevelAsync());
	}
	
	private IEnumerator LoadGameLevelAsync()
	{
		AsyncOperation async = Application.LoadLevelAsync("PetStart");

		// Runs once per frame until loading finishes; progress 0.45 displays "Loading 45%".
		while(!async.isDone)
		{
			LoadLevelLabel.enabled=true;
			LoadLevelLabel.text = string.Format("Loading {0}%", (int)(async.progress * 100));
			yield return null;
		}
	}
}
