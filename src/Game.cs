/*
 * Runs one level scene. It activates the chosen pet and accessory, and works out the level's
 * maximum score from the ItemInteract and AchievementHandler objects present. It then counts
 * scored interactions toward a progress bar whose best value is stored in PlayerPrefs per scene.
 * Progress above MinLevelUnlock unlocks the next level in levelOrder through IAPStoreManager and
 * shows a notice once. GameInstance is set in Awake and the UI labels are looked up in Start, so
 * the static Show helpers depend on Start having run. Static fields such as TotalScore, PetName
 * and CurrentAccessory outlive scene loads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Cloud.Analytics;

public class Game : MonoBehaviour
{
    public enum GameTypeEnum
    {
        Normal = 0,

    }
    /// <summary>
    /// Only the cat versus non-cat split is used here: UpdatePetSpecificTags strips scratch tags
    /// for any non-cat pet.
    /// </summary>
    public enum PetType
    { 
        Cat,
        NotCat
    }

    /// <summary>
    /// Set in Awake; the static helpers below reach scene objects through it.
    /// </summary>
    public static Game GameInstance;

    /// <summary>
    /// Maps display names to scene names. CheckLevelUnlock looks keys up by scene name, so scene
    /// "Garden1" gives "Garden".
    /// </summary>
    public static Dictionary<string, string> LevelDict = new Dictionary<string, string>()
    {
        {"House","Game"},{"Garden","Garden1"},{"School","Classroom"},{"Farm","Farm"},{"Playground","Playground"}
    };
    /// <summary>
    /// Joined with the loaded scene name to form the PlayerPrefs key for that scene's best
    /// progress, for example "level_progress_Farm".
    /// </summary>
    public static string LevelProgressSavePrefix = "level_progress_";
    public static PetType CurrentPetType;

    public static string CurrentAccessory;

    public AudioClip GlassBreakAudioClip,CeramicGlassClinkAudioClip,ThudAudioClip,TinAudioClip;
    public GameObject ActionButton, TutorialPanel, Roof;
    /// <summary>
    /// Static, so the running total survives scene loads; only UpdateTotalScore adds to it.
    /// </summary>
    public static int TotalScore;
    public static string PetName;
    public static GameTypeEnum GameType;
    public static bool GooglePlayInited = false;
    public GameObject[] Pets;
    public GameObject PetPlayer;
    public UISlider LevelCompleteBar;
    public UISprite ScoreSprite;
    /// <summary>
    /// Progress fraction that must be strictly exceeded before the next level unlocks.
    /// </summary>
    public float MinLevelUnlock = 0.5f;
    public GameObject LevelUnlockedPanel;
    UIPanel GamePanel;
    bool LevelUnlockShown = false;
    UILabel ScoreLabel;
    UILabel LoadingLabel,ComingSoonLabel;
    UILabel TotalScoreLabel;
    GameObject HomeLabel;
    /// <summary>
    /// Order of the LevelDict keys; the entry after the current level is the one unlocked.
    /// </summary>
    string[] levelOrder = { "House", "Garden", "School", "Farm", "Playground" };


    /// <summary>
    /// Points per item or achievement. The same amounts size levelMaxScore, so scoring and the
    /// maximum stay in step.
    /// </summary>
    int itemInteractScoreAmt = 10;
    int achievementScoreAmt = 10;

    /// <summary>
    /// CalculateLevelPoints fills this once in Start; it is the divisor for progress.
    /// </summary>
    int levelMaxScore = 0;
    int levelCurrentScore = 0;
    /// <summary>
    /// Groups already scored this visit. Items and achievements share the list, so a group pays
    /// only once.
    /// </summary>
    List<string> usedItemInteractionGroups = new List<string>();
    List<string> useAchievementGroups = new List<string>();

    string NextLevelName;
    /// <summary>
    /// Best saved progress for this scene; only a higher value replaces it.
    /// </summary>
    float currentProgress = 0;

    void Awake()
    {
        Debug.Log("Pet Name : " + PetName);
        GameInstance = GetComponent<Game>();
        Debug.Log("Game Awake");
        // LoadPet may replace PetPlayer with the pet that matches PetName, so activation happens
        // after it.
        LoadPet();
        PetPlayer.SetActive(true);
        Track("level_load", Application.loadedLevelName);

    }
    void Start()
    {
        // Time scale is global and persists across scene loads, so any earlier pause is cleared
        // here. CheckShowTutorial may set it back to 0 at the end of Start.
        Time.timeScale = 1;
        if (Roof != null)
        {
            Roof.SetActive(true);
        }

        GameObject.Find("Multipurpose Camera Rig").GetComponent<AutoCam>().SetTarget(GameObject.Find("CharController").transform);
        ScoreLabel = GameObject.Find("ScoreLabel").GetComponent<UILabel>();
        LoadingLabel = GameObject.Find("LoadingLabel").GetComponent<UILabel>();
        ComingSoonLabel = GameObject.Find("ComingSoonLabel").GetComponent<UILabel>();
        TotalScoreLabel = GameObject.Find("TotalScoreLabel").GetComponent<UILabel>();
        HomeLabel = GameObject.Find("HomeLabel");
        if (HomeLabel != null)
        {
            HomeLabel.SetActive(false);
        }

        GamePanel = GameObject.Find("GamePanel").GetComponent<UIPanel>();
        LoadingLabel.gameObject.SetActive(false);
        ToggleSound();
        GameInstance.TotalScoreLabel.text = string.Format("{0}", TotalScore);
        // Must run after the scene's objects exist and before any counting, because
        // UpdateLevelProgress divides by the resulting total.
        CalculateLevelPoints();
        currentProgress = PlayerPrefs.GetFloat((LevelProgressSavePrefix + Application.loadedLevelName), 0);
        UpdatePetSpecificTags();
        CheckShowTutorial();
    }


    void CheckShowTutorial() {
        // On the first run only, the flag is saved at once and the game freezes until
        // StartGameFromTutorial restores the time scale.
        if (!PlayerPrefsX.GetBool("Tutorial", false))
        {
            PlayerPrefsX.SetBool("Tutorial", true);
            PlayerPrefs.Save();
            Time.timeScale = 0;
            TutorialPanel.SetActive(true);
        }
    }

    void UpdatePetSpecificTags() { 
        // HandleObjectAction matches on tags, so untagging scratch posts stops it from offering
        // the scratch action to non-cat pets.
        if(CurrentPetType != PetType.Cat)
        {
            GameObject[] scratchPosts = GameObject.FindGameObjectsWithTag("ScratchObject");
            foreach (GameObject scratchPost in scratchPosts)
            {
                scratchPost.tag = "Untagged";
            }
        }

    }

    /// <summary>
    /// Sums the reachable points. Each ungrouped item or achievement is worth its amount, and each
    /// distinct group name counts once across both kinds. For example, items with groups "",
    /// "cups", "cups" and an achievement in "cups" give 10 + 10 = 20.
    /// </summary>
    void CalculateLevelPoints()
    {
        List<string> itemInteractionGroups = new List<string>();

        ItemInteract[] itemsInteract = FindObjectsOfType<ItemInteract>();
        foreach (ItemInteract item in itemsInteract)
        {
            if (string.IsNullOrEmpty(item.InteractionGroup))
            {
                levelMaxScore += itemInteractScoreAmt;
            }
            else if (!string.IsNullOrEmpty(item.InteractionGroup) && !itemInteractionGroups.Contains(item.InteractionGroup))
            {
                levelMaxScore += itemInteractScoreAmt;
                itemInteractionGroups.Add(item.InteractionGroup);
            }
        }

        AchievementHandler[] achievements = FindObjectsOfType<AchievementHandler>();
        foreach (AchievementHandler achievement in achievements)
        {
            if (string.IsNullOrEmpty(achievement.AchievementGroup))
            {
                levelMaxScore += achievementScoreAmt;
            }
            else if (!string.IsNullOrEmpty(achievement.AchievementGroup) && !itemInteractionGroups.Contains(achievement.AchievementGroup))
            {
                levelMaxScore += achievementScoreAmt;
                itemInteractionGroups.Add(achievement.AchievementGroup);
            }
        }
    }
    public void StartGameFromTutorial()
    {
        TutorialPanel.SetActive(false);
        Time.timeScale = 1;
    }
    /// <summary>
    /// Uses the same rule as CalculateLevelPoints. Ungrouped items score on every call, and grouped
    /// ones score only on the first use of their group. Progress is recalculated even when nothing
    /// is added.
    /// </summary>
    public void CountItemInteraction(ItemInteract itemInteract)
    {

        if (string.IsNullOrEmpty(itemInteract.InteractionGroup))
        {
            levelCurrentScore += itemInteractScoreAmt;
            Track("interaction", itemInteract.ItemName);
        }
        else if (!string.IsNullOrEmpty(itemInteract.InteractionGroup) && !usedItemInteractionGroups.Contains(itemInteract.InteractionGroup))
        {
            levelCurrentScore += itemInteractScoreAmt;
            usedItemInteractionGroups.Add(itemInteract.InteractionGroup);
            Track("interaction", itemInteract.ItemName);
        }


        UpdateLevelProgress();
    }
    void Track(string type, string name)
    {

        Debug.Log(string.Format("Track {0} : {1}", type, name));
        // Sends a Unity Analytics custom event named by type, with a single "name" parameter.
        UnityAnalytics.CustomEvent(type, new Dictionary<string, object>
            {
                { "name", name }
            });
    }

    /// <summary>
    /// Same rule as CountItemInteraction, and it shares that method's used-group list.
    /// </summary>
    public void CountAchievementInteraction(AchievementHandler achievement)
    {
        if (string.IsNullOrEmpty(achievement.AchievementGroup))
        {
            levelCurrentScore += achievementScoreAmt;
            Track("achievement", achievement.AchivementName);
        }
        else if (!string.IsNullOrEmpty(achievement.AchievementGroup) && !usedItemInteractionGroups.Contains(achievement.AchievementGroup))
        {
            levelCurrentScore += achievementScoreAmt;
            usedItemInteractionGroups.Add(achievement.AchievementGroup);
            Track("achievement", achievement.AchivementName);
        }

        UpdateLevelProgress();
    }

    /// <summary>
    /// Only reports the behaviour's runtime type name; the score does not change.
    /// </summary>
    public void CountBehaviourInteraction(PeopleBehavior behavior)
    {
        Track("behavior",behavior.GetType().Name);
    }
    /// <summary>
    /// Progress is current score over maximum score; for example, 40 of 60 gives about 0.67. The
    /// bar always shows the new value, but the stored best is overwritten only when the new value
    /// beats it.
    /// </summary>
    void UpdateLevelProgress()
    {
        Debug.Log("levelCurrentScore" + levelCurrentScore);
        Debug.Log("levelMaxScore" + levelMaxScore);
        Debug.Log("(float)levelCurrentScore / (float)levelMaxScore" + ((float)levelCurrentScore / levelMaxScore));

        float newProgress = (float)levelCurrentScore / levelMaxScore;
        
        LevelCompleteBar.value = newProgress;
        Debug.Log(string.Format("LevelCompleteBar.value {0}", newProgress));
        ScoreSprite.GetComponent<Bounce>().DoBounce();
        if (newProgress > currentProgress)
        {
            Debug.Log(string.Format("Saving progress {0} : {1}", (LevelProgressSavePrefix + Application.loadedLevelName), newProgress));
            PlayerPrefs.SetFloat((LevelProgressSavePrefix + Application.loadedLevelName), newProgress);

            currentProgress = newProgress;
        }

        CheckLevelUnlock();
    }

    /// <summary>
    /// Finds the current level by reverse lookup of the scene name. For example, "Classroom" gives
    /// "School" at index 2, so "Farm" is next. On the last level nothing follows and nothing
    /// unlocks. A scene not listed gives a null key and index -1, which makes "House" next.
    /// </summary>
    void CheckLevelUnlock()
    {
        string currentLevelName = LevelDict.FirstOrDefault(x => x.Value == Application.loadedLevelName).Key;
        string nextLevelName = string.Empty;
        int currentIndex = Array.IndexOf(levelOrder, currentLevelName);
        if ((currentIndex + 1) < levelOrder.Length)
        {
            nextLevelName = levelOrder[currentIndex + 1];
        }
        Debug.Log("current level name " + currentLevelName);
        Debug.Log("nextLevelName level name " + nextLevelName);
        // Fires at most once per scene load, only above the threshold, and only when the next
        // place is not already unlocked.
        if (LevelCompleteBar.value > MinLevelUnlock && !LevelUnlockShown && !string.IsNullOrEmpty(nextLevelName) && !IAPStoreManager.CheckUnlocked((IAPStoreManager.PlacePrefix + nextLevelName).ToLower()))
        {
            LevelUnlockedPanel.SetActive(true);
            UILabel unlockLabel = LevelUnlockedPanel.transform.FindChildByName("LevelUnlockLabel").GetComponent<UILabel>();
            // The label's own text is the format string and receives the level name in its {0}
            // slot. LevelUnlockShown stops it from being formatted twice.
            unlockLabel.text = string.Format(unlockLabel.text, nextLevelName.ToUpper());
            LevelUnlockShown = true;
            Invoke("HideLevelUnlockPanel", 5);
            IAPStoreManager.SaveUnlocked(IAPStoreManager.PlacePrefix + nextLevelName, false);
        }
    }

    void HideLevelUnlockPanel()
    {
        LevelUnlockedPanel.SetActive(false);
    }
    /// <summary>
    /// Activates only the pet whose GameObject name equals PetName ignoring case, and deactivates
    /// the others; PetName defaults to "Flossie". If no pet matches, PetPlayer keeps its Inspector
    /// value.
    /// </summary>
    void LoadPet()
    {

        if (PetName == null)
        {
            PetName = "Flossie"; //default
        }


        foreach (GameObject pet in Pets)
        {
            if (PetName.ToLower() != pet.name.ToLower())
            {
                pet.SetActive(false);
            }
            else
            {

                pet.SetActive(true);
                PetPlayer = pet;
            }
        }

        // An accessory named "none" in any case means nothing to wear. The attach points are
        // assigned before StartMenuWearItem, and the prefab loads from the Resources path
        // Accessories/<name>.
        if (!string.IsNullOrEmpty(CurrentAccessory) && CurrentAccessory.ToLower() != "none")
        {
            Debug.Log("CurrentAccessory : " + CurrentAccessory);
            WearItems wearItems = PetPlayer.transform.FindChildByName("WearItems").GetComponent<WearItems>();
            wearItems.WearHatPoint = PetPlayer.transform.FindChildByName("HatPoint").gameObject;
            wearItems.WearGlassesPoint = PetPlayer.transform.FindChildByName("GlassesPoint").gameObject;
            wearItems.WearMoustachePoint = PetPlayer.transform.FindChildByName("MoustachePoint").gameObject;
            GameObject accessoryItem = Instantiate(Resources.Load(string.Format("{0}/{1}", "Accessories", CurrentAccessory),typeof(GameObject))) as GameObject;
            wearItems.StartMenuWearItem(accessoryItem);
        }
    }

    void SetupTimedGame()
    {
        GameObject.Find("OutsideEntranceStar").SetActive(false);
        GameObject.Find("OutsideCollider").SetActive(false);

    }


    /// <summary>
    /// Reads the saved sound flag, which defaults to on. On starts the GameMusic source; off leaves
    /// the music stopped and sets the character's volume to zero.
    /// </summary>
    void ToggleSound()
    {
        bool soundOn = PlayerPrefsX.GetBool(SoundManager.SoundOnPref, true);
        if (soundOn)
        {
            GameObject.Find("GameMusic").GetComponent<AudioSource>().Play();
        }
        else
        {
            GameObject.Find("CharController").GetComponent<AudioSource>().volume = 0;
        }
    }

    /// <summary>
    /// Floats a copy of ScoreLabel 100 units up over 0.5 s, fades it over 0.6 s, then deactivates
    /// and destroys it. The total score rises at once.
    /// </summary>
    public static void ShowScore(string itemName, int itemScore)
    {
        // The copy is parented to GamePanel and starts at the original label's position. In the
        // inner callback, UITweener.current is the finishing alpha tween on the copy, so only the
        // copy is destroyed.
        UILabel currentScoreLabel = NGUITools.AddChild(GameInstance.GamePanel.gameObject, GameInstance.ScoreLabel.gameObject).GetComponent<UILabel>();
        currentScoreLabel.text = string.Format("{0} {1}", itemName, itemScore);

        currentScoreLabel.transform.localPosition = GameInstance.ScoreLabel.gameObject.transform.localPosition;
        TweenPosition.Begin(currentScoreLabel.gameObject, 0.5f, new Vector3(currentScoreLabel.transform.localPosition.x, currentScoreLabel.transform.localPosition.y + 100, currentScoreLabel.transform.localPosition.z))
            .onFinished.Add(new EventDelegate(() =>
            {
                TweenAlpha.Begin(currentScoreLabel.gameObject, 0.6f, 0).onFinished.Add(new EventDelegate(() =>
                {
                    NGUITools.SetActive(UITweener.current.gameObject, false);
                    Destroy(UITweener.current.gameObject);

                }));
            })

            );
        UpdateTotalScore(itemScore);
    }


    /// <summary>
    /// Keeps the static total and its label in step.
    /// </summary>
    static void UpdateTotalScore(int itemScore)
    {

        TotalScore += itemScore;
        GameInstance.TotalScoreLabel.text = string.Format("{0}", TotalScore);
    }

    /// <summary>
    /// Each call schedules its own hide after 2 seconds.
    /// </summary>
    public static void ShowComingSoonMessage(string message)
    {
        GameInstance.ComingSoonLabel.gameObject.SetActive(true);
        GameInstance.ComingSoonLabel.text = message;
        GameInstance.Invoke("HideComingSoon", 2);
    }
    void HideComingSoon()
    {
        GameInstance.ComingSoonLabel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the text and schedules its own hide after 2 seconds.
    /// </summary>
    public static void ShowLoading(string text)
    {
        GameInstance.LoadingLabel.gameObject.SetActive(true);
        GameInstance.LoadingLabel.text = text;
        GameInstance.Invoke("HideLoading", 2);

    }
    public static void ShowLoading()
    {

        ShowLoading("LOADING");
    }

    void HideLoading()
    {
        GameInstance.LoadingLabel.gameObject.SetActive(false);
    }

    /// <summary>
    /// HandleObjectAction calls this as the pet enters, stays in range of, or leaves an actionable
    /// object.
    /// </summary>
    public void ShowHideActionButton(bool show) {
        ActionButton.SetActive(show);
    }
}
