/*
 * Drives the Game scene the way a player would. Helpers find objects by path and send them the
 * click, trigger and collision messages that taps and physics would send. Other helpers read back
 * the level bar, the saved progress, the log and the last sound played. Play loads the scene and
 * dismisses the tutorial so that time runs. The constructor resets the world, so every test loads
 * its own scene.
 */
using UnityEngine;
using Xunit;

// Playing a level in the example's level scene, then the rules it rests on.
public class LevelTests
{
    public LevelTests() { World.Reset(); }

    static GameObject Go(string path) { return World.Find(path); }
    static void Click(string path) { Go(path).SendMessage("OnClick"); }
    static void Enter(string target, string other) { Go(target).SendMessage("OnTriggerEnter", Go(other).GetComponent<Collider>()); }
    static void Hit(string target, string other) { Go(target).SendMessage("OnCollisionEnter", new Collision(Go(other))); }
    /// <summary>
    /// Entering the item's trigger offers the action button; clicking it performs the action.
    /// </summary>
    static void Act(string item) { Enter("CharController", item); Click("ActionButton"); }
    static float Bar { get { return Go("LevelCompleteBar").GetComponent<UISlider>().value; } }
    /// <summary>
    /// The saved progress is kept per level name, and the tests compare it with the bar.
    /// </summary>
    static float Saved { get { return PlayerPrefs.GetFloat("level_progress_Game", 0); } }
    static string Log { get { return World.Log.ToString(); } }
    static AudioClip LastSound(string path) { return Go(path).GetComponent<AudioSource>().lastOneShot; }

    static void Play()
    {
        World.Load("Game");
        // The tutorial holds timeScale at 0 until this click sets it to 1.
        Click("TutorialPanel/TutorialStartButton");
    }

    static void ScoreAll()
    {
        foreach (ItemInteract item in Object.FindObjectsOfType<ItemInteract>()) item.HandleInteractionScore();
    }

    [Fact]
    public void LevelShowsTheChosenPetDressedAndTheTutorialOnce()
    {
        Game.PetName = "sammy";
        Game.CurrentAccessory = "TopHat";
        Game.CurrentPetType = Game.PetType.NotCat;
        World.Load("Game");

        Assert.Null(GameObject.Find("Flossie"));
        Go("Sammy/Model/HatPoint/TopHat(Clone)");
        // With a non-cat pet the scratch post is untagged, so it offers no action.
        Assert.Equal("Untagged", Go("ScratchPost").tag);
        Assert.True(Go("GameMusic").GetComponent<AudioSource>().isPlaying);
        Assert.Equal(0, Time.timeScale);
        Click("TutorialPanel/TutorialStartButton");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find("TutorialPanel"));

        // A second load skips the tutorial and does not pause time, so the tutorial shows only
        // once.
        World.Load("Game");
        Assert.Null(GameObject.Find("TutorialPanel"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void StickMovesAndIdlesAndJumpsOnlyWhenAllowed()
    {
        Play();
        Animator animator = Go("Flossie").GetComponentInChildren<Animator>();
        Rigidbody body = Go("CharController").GetComponent<Rigidbody>();
        Engine.SetAxis("Vertical", 0.5f);
        // Half stick forward for 0.2 s sets move_speed to 0.5 and moves the pet along +z; letting
        // go gives 0 and the idle trigger.
        Engine.Step(0.2f);
        Assert.Equal(0.5f, animator.GetFloat("move_speed"));
        Assert.True(Go("CharController").transform.position.z > 0);
        Engine.SetAxis("Vertical", 0);
        Engine.Frame();
        Assert.Equal(0, animator.GetFloat("move_speed"));
        Assert.True(animator.GetBool("trigger_idle"));

        Click("JumpButton");
        // The jump sets vertical speed to sqrt(40), about 6.325.
        Assert.Equal(Mathf.Sqrt(40), body.velocity.y, 3);
        Assert.True(animator.GetBool("jumping"));
        Engine.Frame();
        // A second click in the air does not jump again: the speed is just 0.2 lower after the
        // frame.
        Click("JumpButton");
        Assert.Equal(Mathf.Sqrt(40) - 0.2f, body.velocity.y, 3);

        Go("CharController").SendMessage("OnCollisionStay");
        Engine.PressKey("space");
        Engine.Frame();
        Assert.Equal(Mathf.Sqrt(40) - 0.2f, body.velocity.y, 3);
        Assert.True(animator.GetBool("jumping"));

        // At half speed only every other frame has a physics step: a press on the frame between
        // still jumps at the next step.
        Time.timeScale = 0.5f;
        Engine.PressKey("space");
        Engine.Frame();
        Go("CharController").SendMessage("OnCollisionStay");
        Engine.Frame();
        Assert.Equal(Mathf.Sqrt(40) - 0.2f, body.velocity.y, 3);
    }

    [Fact]
    public void ActionScoresAnimatesAndLocksTheControlsForTheTagTime()
    {
        Play();
        EasyJoystick stick = Go("Move_Turn_Joystick").GetComponent<EasyJoystick>();
        Enter("CharController", "ScratchPost");
        Assert.True(Go("ActionButton").activeSelf);
        Click("ActionButton");
        // A stay message during the action does not bring the action button back.
        Go("CharController").SendMessage("OnTriggerStay", Go("ScratchPost").GetComponent<Collider>());
        Assert.Null(GameObject.Find("ActionButton"));
        Assert.Equal(10, Game.TotalScore);
        Assert.True(Go("Flossie").GetComponentInChildren<Animator>().GetBool("trigger_scratch"));
        Assert.NotNull(LastSound("CharController"));
        Assert.True(stick.enable);

        // After 0.12 s the controls are locked: the joystick is off, the jump button is hidden,
        // and entering the bed offers no action.
        Engine.Step(0.12f);
        Assert.False(stick.enable);
        Assert.Null(GameObject.Find("JumpButton"));
        Enter("CharController", "Bed");
        Assert.Null(GameObject.Find("ActionButton"));
        // The lock still holds at 3.96 s and is off by 4.02 s after the action.
        Engine.Step(3.84f);
        Assert.False(stick.enable);
        Engine.Step(0.06f);
        Assert.True(stick.enable);
        // Once unlocked, staying in the bed's trigger shows the action and jump buttons again.
        Go("CharController").SendMessage("OnTriggerStay", Go("Bed").GetComponent<Collider>());
        Go("ActionButton");
        Go("JumpButton");
    }

    [Fact]
    public void TouchScoresWithARisingFadingLabelAndSavesProgress()
    {
        Play();
        // The pet touching the mouse scores 10. A score label appears under GamePanel, and the bar
        // rises and is saved at once.
        Enter("Mouse", "CharController");
        UILabel label = Go("GamePanel/ScoreLabel(Clone)").GetComponent<UILabel>();
        Assert.Equal("Mouse 10", label.text);
        Assert.Equal("10", Go("TotalScoreLabel").GetComponent<UILabel>().text);
        Assert.True(Bar > 0);
        Assert.Equal(Bar, Saved);
        // The label rises to y 200 by 0.52 s, is partly faded at 0.82 s and is hidden by 1.22 s.
        Engine.Step(0.52f);
        Assert.Equal(200, label.transform.localPosition.y, 2);
        Engine.Step(0.3f);
        Assert.InRange(label.alpha, 0.01f, 0.99f);
        Engine.Step(0.4f);
        Assert.False(label.gameObject.activeSelf);

        Hit("Vase", "CharController");
        Hit("Vase", "CharController");
        // After two vase hits the total is 25. A hit by the pet plays the clink, and a hit by the
        // floor plays the break, both on Game's AudioSource.
        Assert.Equal(25, Game.TotalScore);
        Assert.Equal("CeramicGlassClink", LastSound("Game").name);
        Hit("Vase", "Floor");
        Assert.Equal("GlassBreak", LastSound("Game").name);
    }

    [Fact]
    public void KnockOver10ReportsOnTheTenthAndThePuppyWakesAndReports()
    {
        Play();
        Assert.True(LeaderboardServices.AttemptedSignOn && PlayGameServices.isSignedIn());
        GameObject[] more = new GameObject[9];
        // Nine copies plus the original make ten pumpkins.
        for (int i = 0; i < more.Length; i++) more[i] = Object.Instantiate(Go("Pumpkin"));
        Hit("Pumpkin", "CharController");
        // The original is hit twice but counts once: the achievement is reported only when the
        // last copy, the tenth distinct pumpkin, is hit.
        Hit("Pumpkin", "CharController");
        float bar = Bar;
        Assert.True(bar > 0);
        foreach (GameObject pumpkin in more)
        {
            Assert.DoesNotContain("ReportAchievement achievementKnockOver10Pumpkins", Log);
            pumpkin.SendMessage("OnCollisionEnter", new Collision(Go("CharController")));
        }
        Assert.Contains("ReportAchievement achievementKnockOver10Pumpkins", Log);
        // The copies' hits leave the bar where the original's first hit left it.
        Assert.Equal(bar, Bar);

        Enter("Puppy", "CharController");
        GameObject puppy = Go("Puppy");
        Assert.False(puppy.GetComponent<Animator>().GetBool("IsSleeping"));
        Assert.True(puppy.GetComponent<AudioSource>().isPlaying);
        Vector3 toPlayer = (Go("CharController").transform.position - puppy.transform.position).normalized;
        // The puppy wakes, plays its sound and turns to face the pet.
        Assert.True(Vector3.Dot(puppy.transform.forward, toPlayer) > 0.99f);
        PlayGameServices.showAchievements();
        Assert.Contains("YOUR_ACHIEVEMENT_ID_15", Log);
        Assert.Contains("YOUR_ACHIEVEMENT_ID_19", Log);
    }

    [Fact]
    public void NameSaveAndEscapeSubmitTheScoreAndLoadHome()
    {
        World.Load("Game");
        Game.TotalScore = 10;
        // Saving with the default name stores Player and submits the current score.
        Click("NamePanel/NameSaveButton");
        Assert.Equal("Player", PlayerPrefs.GetString("LeaderboardUserName"));
        Assert.Null(GameObject.Find("NamePanel"));
        Assert.Contains("Save score for Player", Log);

        Game.TotalScore = 30;
        // Escape unpauses, submits the new score of 30 and starts loading PetStart. The loop runs
        // up to 60 frames, recording the loading label's percent text until the level changes.
        Engine.PressKey("escape");
        Engine.Frame();
        Assert.Equal(1, Time.timeScale);
        PlayGameServices.showLeaderboards();
        Assert.Contains("YOUR_LEADERBOARD_ID_01: 30", Log);
        string seen = null;
        for (int i = 0; i < 60 && Application.loadedLevelName == "Game"; i++)
        {
            Engine.Frame();
            GameObject loading = GameObject.Find("LoadingLabel");
            if (loading != null) seen = loading.GetComponent<UILabel>().text;
        }
        Assert.Matches(@"^Loading \d+%$", seen);
        Assert.Equal("PetStart", Application.loadedLevelName);
    }

    [Fact]
    public void LevelMaximumCountsEachGroupOnceForItemsAndAchievements()
    {
        Engine.LoadScene("Game");
        // The scene's own items and achievements are removed, so the maximum comes only from what
        // is added below.
        foreach (ItemInteract c in Object.FindObjectsOfType<ItemInteract>()) Object.Destroy(c);
        foreach (AchievementHandler c in Object.FindObjectsOfType<AchievementHandler>()) Object.Destroy(c);
        ItemInteract[] items = new ItemInteract[5];
        for (int i = 0; i < items.Length; i++)
        {
            items[i] = World.Add<ItemInteract>("Item" + i);
            // Items 0 to 2 have no group, while items 3 and 4 share group A with the achievement,
            // giving four parts: three single items and group A.
            items[i].InteractionGroup = i >= 3 ? "A" : null;
        }
        AchievementHandler achievement = World.Add<AchievementHandler>("Achievement");
        achievement.AchievementGroup = "A";
        Engine.Frame();

        items[0].HandleInteractionScore();
        // One part of four is 0.25.
        Assert.Equal(0.25f, Bar);
        items[3].HandleInteractionScore();
        items[4].HandleInteractionScore();
        achievement.HandleAchivement();
        // Items 3 and 4 and the achievement fill only the single group A part, so the bar reaches
        // 2 of 4, which is 0.5.
        Assert.Equal(0.5f, Bar);
    }

    [Fact]
    public void LevelUnlockIsAnnouncedOnceAndNotOnALaterLoad()
    {
        World.Add<IAPStoreManager>("Store");
        Play();
        // Scoring every item fills the level, which unlocks the garden and shows the panel.
        ScoreAll();
        Assert.Equal("GARDEN UNLOCKED!", Go("LevelUnlockedPanel/LevelUnlockLabel").GetComponent<UILabel>().text);
        Assert.True(IAPStoreManager.CheckUnlocked("place_garden"));
        Engine.Step(5.1f);
        Assert.Null(GameObject.Find("LevelUnlockedPanel"));

        World.Load("Game");
        Object.FindObjectsOfType<ItemInteract>()[0].HandleInteractionScore();
        // After the reload, one more score leaves the saved progress at 1 rather than lowering it
        // to the new run's bar.
        Assert.Equal(1f, Saved);
        ScoreAll();
        Assert.Equal(1f, Bar);
        // Filling the level again shows no panel, so the unlock is announced only once.
        Assert.Null(GameObject.Find("LevelUnlockedPanel"));
    }

    [Fact]
    public void ActingAgainOnAScoredItemScoresNothing()
    {
        Play();
        Act("FoodBowl");
        float bar = Bar;
        // Waiting 4.1 s lets the action's lock and score label pass. The second act then adds no
        // score, no bar and no new label.
        Engine.Step(4.1f);
        Act("FoodBowl");
        Assert.Equal(10, Game.TotalScore);
        Assert.Equal(bar, Bar);
        Assert.Null(GameObject.Find("GamePanel/ScoreLabel(Clone)"));
    }
}
