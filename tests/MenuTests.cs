/*
 * Drives the pet menu scenes the way the host would: it sends the StartUI object the messages its
 * buttons send, or clicks menu objects, and steps the engine a tenth of a second after each one.
 * Assertions then read scene state, saved prefs and the shared log. Scene state covers active
 * objects, label text and whether a panel is enabled. Logged counts log lines by prefix. The setup
 * before each test resets the world and some private statics by reflection. Paid fakes a completed
 * store purchase by raising the billing success event itself.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Prime31;
using UnityEngine;
using Xunit;

// The menu through the example's scenes, as the host sends them.
public class MenuTests
{
    /// <summary>
    /// Non-public static members, used to reach the store's and StartUI's private statics and the
    /// billing success event.
    /// </summary>
    const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Static;

    /// <summary>
    /// xUnit builds a new instance for each test, but static fields keep their values. So the
    /// store's initiated flag and StartUI's last-video time are reset here, along with the world.
    /// </summary>
    public MenuTests()
    {
        World.Reset();
        typeof(IAPStoreManager).GetField("initiated", Hidden).SetValue(null, false);
        typeof(StartUI).GetField("TimeLastVideoShown", Hidden).SetValue(null, null);
    }

    /// <summary>
    /// Each message goes to StartUI in the given order and is followed by a 0.1 s step. That lets
    /// one message's panel changes finish before the next arrives. A sequence such as PetSelectNext
    /// then ChoosePlaceStart depends on that order.
    /// </summary>
    static void Send(params string[] methods)
    {
        foreach (string m in methods)
        {
            World.Find("StartUI").SendMessage(m);
            Engine.Step(0.1f);
        }
    }

    /// <summary>
    /// Same pattern for a button object: the OnClick message the UI would send, then a 0.1 s step.
    /// </summary>
    static void Click(string path)
    {
        World.Find(path).SendMessage("OnClick");
        Engine.Step(0.1f);
    }

    /// <summary>
    /// GameObject.Find returns only active objects, so this is false both for an inactive object
    /// and for one that does not exist.
    /// </summary>
    static bool Active(string path) { return GameObject.Find(path) != null; }
    static string Text(string path) { return World.Find(path).GetComponent<UILabel>().text; }
    /// <summary>
    /// Lock state is read from the enabled flag of the unlock overlay's UIPanel, not from whether
    /// its object is active.
    /// </summary>
    static bool Locked { get { return World.Find("UIRoot/IAPPUnlockPanel").GetComponent<UIPanel>().enabled; } }
    /// <summary>
    /// Counts log lines that begin with the text, so a short prefix such as "Advertisement.Show"
    /// matches a show line for any zone.
    /// </summary>
    static int Logged(string text) { return World.Log.ToString().Split('\n').Count(l => l.StartsWith(text)); }
    static AudioSource Music { get { return World.Find("MainCamera").GetComponent<AudioSource>(); } }

    /// <summary>
    /// An item is offered for sale when both the buy panel and the black-out behind it are active.
    /// The label reads "UNLOCK " plus the given name, for example "UNLOCK Flossie".
    /// </summary>
    static void AssertBuyPanel(string name)
    {
        Assert.True(Active("UIRoot/IAPBuyPanel") && Active("UIRoot/BlackOutPanel"));
        Assert.Equal("UNLOCK " + name, Text("UIRoot/IAPBuyPanel/UnlockItemNameLabel"));
    }

    /// <summary>
    /// Builds a purchase through its non-public one-argument constructor and invokes the static
    /// success delegate, as a completed buy would. Invoking it throws if nothing has subscribed, so
    /// the menu must already be loaded.
    /// </summary>
    static void Paid(string productId)
    {
        GooglePurchase purchase = (GooglePurchase)Activator.CreateInstance(typeof(GooglePurchase), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { productId }, null);
        ((Action<GooglePurchase>)typeof(GoogleIABManager).GetField("purchaseSucceededEvent", Hidden).GetValue(null))(purchase);
    }

    [Fact]
    public void LaunchLoadsTheMenuWithSavedAndFreeItemsAndQueriesBillingOnce()
    {
        // Only pet_rex is saved as bought, so the other unlocked items checked below must come
        // from the free defaults.
        PlayerPrefsX.SetStringArray(IAPStoreManager.ItemsPurchasedPrefs, new[] { "pet_rex" });
        Engine.LoadScene("Splash");
        // Two frames into the splash the loader reports 25%. The half-second step then finishes
        // loading the menu scene.
        Engine.Frame();
        Engine.Frame();
        Assert.Equal("Loading 25%", Text("UIRoot/LoadLevelLabel"));
        Engine.Step(0.5f);

        Assert.Equal("PetStart", Application.loadedLevelName);
        Assert.True(Active("UIRoot/StartPanel") && !Active("UIRoot/PetChoosePanel"));
        Assert.False(Active("UIRoot/IAPBuyPanel") || Active("UIRoot/BlackOutPanel"));
        Assert.True(IAPStoreManager.CheckUnlocked("pet_rex") && IAPStoreManager.CheckUnlocked("pet_sammy"));
        Assert.True(IAPStoreManager.CheckUnlocked("place_house") && IAPStoreManager.CheckUnlocked("accs_none"));
        Assert.False(IAPStoreManager.CheckUnlocked("pet_flossie"));
        // Reloading the menu must not query billing again, so the count stays at one.
        World.Load("PetStart");
        Assert.Equal(1, Logged("GoogleIAB.queryInventory:"));
    }

    [Fact]
    public void ExpansionPanelShowsUntilTheMainFileIsFetched()
    {
        World.Load("PetStart");
        Assert.True(Active("UIRoot/DownloadOBBPanel"));

        // Fetching the main expansion file hides the download panel and gives a non-null main file
        // path.
        Send("StartObbDownload");

        Assert.False(Active("UIRoot/DownloadOBBPanel"));
        Assert.NotNull(GooglePlayDownloader.GetMainOBBPath(GooglePlayDownloader.GetExpansionFilePath()));
    }

    [Fact]
    public void PetsCycleWithTitleAndLockAndALockedPetOpensTheBuyPanel()
    {
        World.Load("PetStart");
        // BackToPetStart opens pet choice on Sammy, a free pet.
        Send("BackToPetStart");
        Assert.Equal("Choose Sammy", Text("UIRoot/PetChoosePanel/PetNameLabel"));
        Assert.False(Locked);

        // Flossie is locked, so asking to move on to places opens her buy panel instead of the
        // place panel.
        Send("PetSelectNext", "ChoosePlaceStart");
        Assert.Equal("Choose Flossie", Text("UIRoot/PetChoosePanel/PetNameLabel"));
        Assert.True(Locked);
        AssertBuyPanel("Flossie");
        Assert.False(Active("UIRoot/PlaceChoosePanel"));

        // Two steps back from Flossie pass Sammy and land on Buster, another locked pet.
        Send("HideIAPPanel", "PetSelectPrev", "PetSelectPrev");
        Assert.Equal("Choose Buster", Text("UIRoot/PetChoosePanel/PetNameLabel"));
        Assert.True(Locked);
    }

    [Fact]
    public void PlacesSeatThePetShowPropsProgressAndComingSoon()
    {
        // Progress is stored under the shared prefix plus the level name. Garden1 gets 0.4 here,
        // to be read back on the next place's bar.
        PlayerPrefs.SetFloat(Game.LevelProgressSavePrefix + "Garden1", 0.4f);
        World.Load("PetStart");
        Send("BackToPetStart", "ChoosePlaceStart");

        // Place labels join "Choose" and the name with no space, unlike the pet label. The chosen
        // pet is moved onto the place's sit point and its place trigger is set.
        Assert.Equal("ChooseHouse", Text("UIRoot/PlaceChoosePanel/PlaceNameLabel"));
        Transform sammy = World.Find("Cats/Sammy").transform;
        Assert.True(sammy.position == World.Find("Places/House/PetSitPoint").transform.position);
        Assert.True(sammy.GetComponentInChildren<Animator>().GetBool("trigger_place"));
        Assert.True(Active("Places/House/Ball"));
        // The free House shows no progress window.
        Assert.False(Active("UIRoot/PlaceChoosePanel/LevelProgressWindow"));

        Send("PlaceSelectNext");
        // The next place is locked, yet its bar still shows the 0.4 saved for Garden1.
        Assert.True(Locked);
        Assert.Equal(0.4f, World.Find("UIRoot/PlaceChoosePanel/LevelProgressWindow/ProgressBar").GetComponent<UIProgressBar>().value);

        // Two steps back from the locked place reach the Coming Soon slot, which hides both the
        // choose button and the progress window.
        Send("PlaceSelectPrev", "PlaceSelectPrev");
        Assert.Equal("ChooseComing Soon", Text("UIRoot/PlaceChoosePanel/PlaceNameLabel"));
        Assert.False(Active("UIRoot/PlaceChoosePanel/PlacesChooseButton") || Active("UIRoot/PlaceChoosePanel/LevelProgressWindow"));
    }

    [Fact]
    public void AccessoriesAreWornAtTheirPointsAndALockedPlaceOpensTheBuyPanel()
    {
        World.Load("PetStart");
        // A locked place blocks moving on to accessories with its own buy panel, named Garden.
        Send("BackToPetStart", "ChoosePlaceStart", "PlaceSelectNext", "ChooseAccessoriesStart");
        AssertBuyPanel("Garden");

        Send("HideIAPPanel", "PlaceSelectPrev", "ChooseAccessoriesStart");
        Assert.Equal("None", Text("UIRoot/AccChoosePanel/AccNameLabel"));
        Assert.False(Locked);

        // Locked accessories are still previewed on the pet: Top Hat under HatPoint, then Nerd
        // Glasses under GlassesPoint.
        Send("AccSelectNext");
        Assert.Equal("Top Hat", Text("UIRoot/AccChoosePanel/AccNameLabel"));
        Assert.True(Locked);
        Assert.True(Active("Cats/Sammy/Model/HatPoint/TopHat"));

        Send("AccSelectNext");
        Assert.Equal("Nerd Glasses", Text("UIRoot/AccChoosePanel/AccNameLabel"));
        Assert.True(Active("Cats/Sammy/Model/GlassesPoint/NerdGlasses"));
    }

    [Fact]
    public void StartGameShowsTheAdThenLoadsThePlaceAndALockedAccessoryOpensTheBuyPanel()
    {
        World.Load("PetStart");
        // Starting with the locked TopHat opens its buy panel and leaves the menu scene loaded.
        Send("BackToPetStart", "ChoosePlaceStart", "ChooseAccessoriesStart", "AccSelectNext", "StartGame");
        AssertBuyPanel("TopHat");
        Assert.Equal("PetStart", Application.loadedLevelName);

        Send("HideIAPPanel", "AccSelectPrev");
        // Sent without a step, so the state right after StartGame can be read before the Game
        // scene loads. At that point the advert has been shown once, loading reads 0%, and the
        // pet, its type and the accessory are already in Game's statics.
        World.Find("StartUI").SendMessage("StartGame");

        Assert.Equal(1, Logged("Advertisement.Show defaultVideoAndPictureZone"));
        Assert.Equal("Loading 0%", Text("UIRoot/LoadLevelLabel"));
        Assert.Equal("Sammy", Game.PetName);
        Assert.Equal(Game.PetType.Cat, Game.CurrentPetType);
        Assert.Equal("None", Game.CurrentAccessory);
        Engine.Step(0.2f);
        Assert.Equal("Game", Application.loadedLevelName);
    }

    [Fact]
    public void RewardedVideoUnlocksAndSavesTheCurrentItem()
    {
        World.Load("PetStart");
        Send("BackToPetStart", "PetSelectNext", "ChoosePlaceStart");
        AssertBuyPanel("Flossie");

        // The rewarded video unlocks the item on offer, saves its ID in the purchased list and
        // closes the panel, so choosing places now goes ahead.
        Send("ShowRewardedVideo");

        Assert.False(Active("UIRoot/IAPBuyPanel") || Locked);
        Assert.Contains("pet_flossie", PlayerPrefsX.GetStringArray(IAPStoreManager.ItemsPurchasedPrefs));
        Send("ChoosePlaceStart");
        Assert.True(Active("UIRoot/PlaceChoosePanel"));
    }

    [Fact]
    public void UnpaidUnlockAllClosesThePanelAndTheItemStaysLocked()
    {
        World.Load("PetStart");
        // UnlockAll asks the store for the pets bundle. With no payment, the failure event closes
        // the panel and nothing is unlocked.
        Send("BackToPetStart", "PetSelectNext", "ChoosePlaceStart", "UnlockAll");

        Assert.Equal(1, Logged("buy petsim_pets_unlock_all"));
        Assert.Equal(1, Logged("purchaseFailedEvent"));
        Assert.False(Active("UIRoot/IAPBuyPanel"));
        Assert.True(Locked);
        Assert.False(IAPStoreManager.CheckUnlocked("pet_flossie"));

        // The menu's pets button asks for a different product ID.
        Click("UIRoot/Menu/UnlockPetsButton");
        Assert.Equal(1, Logged("buy cats_unlock_all"));
        // HideIAPPanel closes the buy panel that the still-locked pet opens again.
        Send("ChoosePlaceStart", "HideIAPPanel");
        Assert.False(Active("UIRoot/IAPBuyPanel"));
    }

    [Fact]
    public void PhotoIsSavedReplacedSharedAndReadBack()
    {
        World.Load("PetStart");
        // The photo panel is titled with the pet name and hides its share buttons until a photo
        // exists.
        Send("BackToPetStart", "ChoosePlaceStart", "ChooseAccessoriesStart", "ShowPhotoPanel");
        Assert.Equal("Sammy", Text("UIRoot/PhotoPanel/PetNameTitleLabel"));
        Assert.False(Active("UIRoot/PhotoPanel/FacebookPhotoButton"));

        // Two photos leave a single matching file, so the second replaces the first. Sharing then
        // logs that file's path.
        Send("TakePhoto", "TakePhoto", "SharePhotoTwitter");

        string photo = Assert.Single(Directory.GetFiles(Application.persistentDataPath, "*_photo.png"));
        Assert.True(Active("UIRoot/PhotoPanel/FacebookPhotoButton") && Active("UIRoot/PhotoPanel/TwitterPhotoButton"));
        Assert.Contains("image: " + photo, World.Log.ToString());
        // LoadPNG reads the file back at screen size and returns null for a path with no file.
        Texture2D read = StartUI.LoadPNG(photo);
        Assert.Equal(Screen.width, read.width);
        Assert.Equal(Screen.height, read.height);
        Assert.Null(StartUI.LoadPNG(photo + ".missing"));
        // Closing the photo returns to the accessory panel.
        Send("ClosePhoto");
        Assert.True(Active("UIRoot/AccChoosePanel") && !Active("UIRoot/PhotoPanel"));
    }

    [Fact]
    public void ShareFollowAndRateReachTheirTargets()
    {
        World.Load("PetStart");
        // Four messages plus four clicks. Each share and follow target is logged once, and one
        // store address appears twice across the eight actions.
        Send("ShowShare", "ShowTwitter", "ShowFacebook", "ShowLike");
        foreach (string b in new[] { "ShareButton", "FacebookButton", "AdButton", "RateButton" }) Click("UIRoot/Menu/" + b);

        Assert.Equal(1, Logged("Share: It's super fun! You should play too!"));
        Assert.Equal(1, Logged("Share: You should play too!"));
        Assert.Equal(1, Logged("OpenURL https://twitter.com/PetSimulator"));
        Assert.Equal(1, Logged("OpenURL fb://page/782603681789350"));
        Assert.Equal(1, Logged("OpenURL fb://page/DOG_FACEBOOK_PAGE_ID"));
        Assert.Equal(1, Logged("OpenURL https://play.google.com/store/apps/details?id=com.example.doggame"));
        Assert.Equal(2, Logged("OpenURL https://itunes.apple.com/app/id0"));
    }

    [Fact]
    public void ScreensLogNotSignedInUntilSignInThenShow()
    {
        LeaderboardServices.AttemptedSignOn = true;
        World.Load("PetStart");
        Send("ShowLeaderboards", "ShowAchievements");
        Click("UIRoot/Menu/LeaderboardButton");
        Click("UIRoot/Menu/AchivementButton");
        // Four requests while signed out produce two not-signed-in lines and no leaderboard
        // screen.
        Assert.Equal(2, Logged("PlayGameServices.isSignedIn: not signed in"));
        Assert.Equal(0, Logged("Leaderboards ("));

        // After authenticate, one leaderboard screen and one achievements screen are logged.
        PlayGameServices.authenticate();
        Send("ShowLeaderboards");
        Click("UIRoot/Menu/AchivementButton");
        Assert.Equal(1, Logged("Leaderboards ("));
        Assert.Equal(1, Logged("Achievements unlocked ("));
    }

    [Fact]
    public void SoundOffIsSavedAndStopsTheMenuMusic()
    {
        World.Load("PetStart");
        Assert.True(Music.isPlaying);

        // The sound button stops the menu music and shows the sound_on sprite while sound is off.
        // It also saves false, so the next load of the menu starts silent.
        Click("UIRoot/SoundButton");

        Assert.False(Music.isPlaying);
        Assert.Equal("sound_on", World.Find("UIRoot/SoundButton").GetComponent<UISprite>().spriteName);
        Assert.False(PlayerPrefsX.GetBool(SoundManager.SoundOnPref, true));
        World.Load("PetStart");
        Assert.False(Music.isPlaying);
    }

    [Fact]
    public void EscapeQuitsRestoreHidesAnalyticsStartsAndGameTypeLoadsGame()
    {
        World.Load("PetStart");
        // The restore button stays hidden, and analytics starts once for the menu load.
        Assert.False(Active("UIRoot/RestorePurchasesButton"));
        Assert.Equal(1, Logged("UnityAnalytics.StartSDK"));

        // Escape on the menu requests quitting after one frame.
        Engine.PressKey("escape");
        Engine.Frame();
        Assert.True(Engine.QuitRequested);

        // GameType is set to 1 first. The game-type button sets it to Normal and loads the Game
        // scene.
        Game.GameType = (Game.GameTypeEnum)1;
        Click("UIRoot/Menu/GameTypeButton");
        Assert.Equal(Game.GameTypeEnum.Normal, Game.GameType);
        Assert.Equal("Game", Application.loadedLevelName);
    }

    [Fact]
    public void ChoosingNoneAfterAHatStartsUndressedAndTheAdWaitsTenMinutes()
    {
        // The hat is saved as bought so the first start uses it without a buy panel.
        IAPStoreManager.SaveUnlocked("accs_tophat");
        World.Load("PetStart");
        Send("BackToPetStart", "ChoosePlaceStart", "ChooseAccessoriesStart", "AccSelectNext", "StartGame");
        // The hat is cloned onto the controlled pet's HatPoint.
        Engine.Step(0.5f);
        Assert.True(Active("CharController/Sammy/Model/HatPoint/TopHat(Clone)"));

        // HomeButton returns to the menu. Choosing None this time must leave HatPoint empty, so
        // the earlier hat is not carried over.
        Click("HomeButton");
        Engine.Step(1);
        Send("BackToPetStart", "ChoosePlaceStart", "ChooseAccessoriesStart", "StartGame");
        Engine.Step(0.5f);

        Assert.Equal("Game", Application.loadedLevelName);
        Assert.Equal("None", Game.CurrentAccessory);
        Assert.Empty(World.Find("CharController/Sammy/Model/HatPoint").transform.Cast<Transform>());
        // Both starts happen within seconds of each other, and only the first shows an advert.
        Assert.Equal(1, Logged("Advertisement.Show defaultVideoAndPictureZone"));
    }

    [Fact]
    public void PaidUnlockAllOpensOnlyItsKindAndStopsTheInterstitial()
    {
        World.Load("PetStart");
        // Buying the pets bundle on Flossie's panel unlocks her and the next pet, Rex. The Garden
        // place stays locked, and StartGame afterwards logs no advert at all.
        Send("BackToPetStart", "PetSelectNext", "ChoosePlaceStart", "UnlockAll");
        Paid(IAPStoreManager.PetsUnlockId);
        Engine.Step(0.1f);

        Assert.False(Active("UIRoot/IAPBuyPanel") || Locked);
        Send("PetSelectNext");
        Assert.False(Locked);
        Send("ChoosePlaceStart", "PlaceSelectNext");
        Assert.True(Locked);
        Send("PlaceSelectPrev", "ChooseAccessoriesStart", "StartGame");
        Assert.Equal(0, Logged("Advertisement.Show"));
        Assert.Equal("Rex", Game.PetName);
        Assert.Equal(Game.PetType.NotCat, Game.CurrentPetType);
    }
}
