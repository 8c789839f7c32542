/*
 * Register gives Engine.RegisterScene one builder for each scene name, and all five LevelScenes
 * share BuildLevel. It also registers the three real accessories as resources under
 * "Accessories/". Each builder creates objects with Make and adds components, then sets their
 * public fields directly to link them together. Cats are always created before dogs, so pet
 * indices match in PetStart and in the levels.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the scenes the scripts load, in code, from plain GameObjects with the components and
/// public fields the inspector would set. Blank placeholders: no scene files, no art.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Cats come first when pets are built, so in both scenes pet index 0 is Sammy, 1 Flossie, 2
    /// Rex and 3 Buster.
    /// </summary>
    public static readonly string[] CatNames = { "Sammy", "Flossie" };
    public static readonly string[] DogNames = { "Rex", "Buster" };
    /// <summary>
    /// There are six place names, and BuildPetStart makes one place object per entry in this order,
    /// so index 0 is House.
    /// </summary>
    public static readonly string[] PlaceNames = { "House", "Garden", "School", "Farm", "Playground", "ComingSoon" };
    public static readonly string[] LevelScenes = { "Game", "Garden1", "Classroom", "Farm", "Playground" };

    // Accessory name and tag; "None" wears nothing.
    static readonly string[,] accessories =
    {
        { "None", "Untagged" },
        { "TopHat", "WearItemHat" },
        { "NerdGlasses", "WearItemGlasses" },
        { "Moustache", "WearItemMoustache" },
    };

    public static void Register()
    {
        Engine.RegisterScene("Splash", BuildSplash);
        Engine.RegisterScene("PetStart", BuildPetStart);
        // Every level scene runs the same builder, so Game, Garden1, Classroom, Farm and
        // Playground differ only in their name.
        foreach (string scene in LevelScenes)
        {
            Engine.RegisterScene(scene, BuildLevel);
        }

        // The loop starts at 1 to skip the "None" row. That registers three resources, for example
        // "Accessories/TopHat" tagged WearItemHat.
        for (int i = 1; i < accessories.GetLength(0); i++)
        {
            GameObject asset = Make(accessories[i, 0]);
            asset.tag = accessories[i, 1];
            Engine.RegisterResource("Accessories/" + asset.name, asset);
        }
    }

    /// <summary>
    /// A null parent leaves the object at the root of the hierarchy. Otherwise the parent is set
    /// through the transforms.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.parent = parent.transform;
        }
        return go;
    }

    static UILabel Label(string name, GameObject parent, string text = "")
    {
        UILabel label = Make(name, parent).AddComponent<UILabel>();
        label.text = text;
        return label;
    }

    static AudioClip Clip(string name)
    {
        AudioClip clip = new AudioClip();
        clip.name = name;
        return clip;
    }

    /// <summary>
    /// Every button gets a UISprite next to its behaviour T. T is returned so the caller can set
    /// its fields in the same line, as with GameTypeButton.
    /// </summary>
    static T Button<T>(string name, GameObject parent) where T : MonoBehaviour
    {
        GameObject go = Make(name, parent);
        go.AddComponent<UISprite>();
        return go.AddComponent<T>();
    }

    // A pet: the model with its Animator and the wear points, and the WearItems helper.
    static GameObject Pet(string name, GameObject parent)
    {
        // This builds pet, then Model (with the Animator and the three wear points), then a
        // WearItems sibling that points at those wear points. All three size ratios are set to 1.
        GameObject pet = Make(name, parent);
        GameObject model = Make("Model", pet);
        model.AddComponent<Animator>();
        WearItems wearItems = Make("WearItems", pet).AddComponent<WearItems>();
        wearItems.WearHatPoint = Make("HatPoint", model);
        wearItems.WearGlassesPoint = Make("GlassesPoint", model);
        wearItems.WearMoustachePoint = Make("MoustachePoint", model);
        wearItems.HatResizeRatio = 1;
        wearItems.GlassesRatio = 1;
        wearItems.MoustacheRatio = 1;
        return pet;
    }

    static void BuildSplash()
    {
        GameObject root = Make("UIRoot");
        UILabel loadLabel = Label("LoadLevelLabel", root);
        // The splash label starts disabled, and SceneLoader receives it through its LoadLevelLabel
        // field.
        loadLabel.enabled = false;
        SceneLoader loader = Make("SceneLoader").AddComponent<SceneLoader>();
        loader.LoadLevelLabel = loadLabel;
    }

    static void BuildPetStart()
    {
        GameObject mainCamera = Make("MainCamera");
        mainCamera.AddComponent<AudioSource>().clip = Clip("MenuMusic");

        // Pets, places and accessories sit in front of the camera and slide in and out.
        GameObject cats = Make("Cats");
        GameObject dogs = Make("Dogs");
        List<GameObject> pets = new List<GameObject>();
        foreach (string name in CatNames)
        {
            pets.Add(Pet(name, cats));
        }
        foreach (string name in DogNames)
        {
            pets.Add(Pet(name, dogs));
        }
        foreach (GameObject pet in pets)
        {
            // All four pets share one local position, with x = 10, each relative to its Cats or
            // Dogs parent.
            pet.transform.localPosition = new Vector3(10, -0.299f, -1.211f);
        }

        GameObject placesRoot = Make("Places");
        GameObject[] places = new GameObject[PlaceNames.Length];
        for (int i = 0; i < places.Length; i++)
        {
            places[i] = Make(PlaceNames[i], placesRoot);
            places[i].transform.localPosition = new Vector3(10, 0, 0);
            // Every place gets a PetSitPoint child at local (0, 0.2, -1).
            Make("PetSitPoint", places[i]).transform.localPosition = new Vector3(0, 0.2f, -1);
        }
        // Only House (places[0]) has EnableProps. It lists a Ball with a gravity-free Rigidbody
        // and a YarnBall.
        EnableProps props = places[0].AddComponent<EnableProps>();
        GameObject ball = Make("Ball", places[0]);
        ball.AddComponent<Rigidbody>().useGravity = false;
        props.Props = new GameObject[] { ball, Make("YarnBall", places[0]) };

        GameObject accessoriesRoot = Make("Accessories");
        // Unlike the registered resources, this array keeps the "None" row. That gives four
        // objects, with index 0 named None and tagged Untagged.
        GameObject[] accs = new GameObject[accessories.GetLength(0)];
        for (int i = 0; i < accs.Length; i++)
        {
            accs[i] = Make(accessories[i, 0], accessoriesRoot);
            accs[i].tag = accessories[i, 1];
            accs[i].transform.localPosition = new Vector3(10, 0, 0);
        }

        // NGUI interface.
        GameObject ui = Make("UIRoot");
        GameObject startPanel = Make("StartPanel", ui);
        GameObject petPanel = Make("PetChoosePanel", ui);
        GameObject placePanel = Make("PlaceChoosePanel", ui);
        GameObject accPanel = Make("AccChoosePanel", ui);
        GameObject photoPanel = Make("PhotoPanel", ui);
        // The progress window sits inside the place panel, and its ProgressBar child carries the
        // UIProgressBar that show reports as "value".
        GameObject progressWindow = Make("LevelProgressWindow", placePanel);
        Make("ProgressBar", progressWindow).AddComponent<UIProgressBar>();
        // The unlock and buy panels are UIPanel components, so show reports them as "panel shown"
        // or "panel hidden". Each has a title label.
        UIPanel unlockPanel = Make("IAPPUnlockPanel", ui).AddComponent<UIPanel>();
        Label("TitleLabel", unlockPanel.gameObject, "UNLOCK FOR FREE");
        UIPanel buyPanel = Make("IAPBuyPanel", ui).AddComponent<UIPanel>();
        Label("UnlockAllLabel", buyPanel.gameObject, "UNLOCK ALL PETS");
        UILabel loadLabel = Label("LoadLevelLabel", ui);
        loadLabel.enabled = false;

        // StartUI receives every panel, label and button through public fields here. The pet,
        // place and accessory arrays keep the creation orders set above.
        GameObject manager = Make("StartUI");
        StartUI startUI = manager.AddComponent<StartUI>();
        startUI.StartPanel = startPanel;
        startUI.PetChoosePanel = petPanel;
        startUI.PlaceChoosePanel = placePanel;
        startUI.AccChoosePanel = accPanel;
        startUI.PhotoPanel = photoPanel;
        startUI.PetNameLabel = Label("PetNameLabel", petPanel);
        startUI.PlaceNameLabel = Label("PlaceNameLabel", placePanel);
        startUI.AccNameLabel = Label("AccNameLabel", accPanel);
        startUI.IAPPUnlockPanel = unlockPanel;
        startUI.IAPBuyPanel = buyPanel;
        startUI.UnlockItemNameLabel = Label("UnlockItemNameLabel", buyPanel.gameObject);
        startUI.BlackOutPanel = Make("BlackOutPanel", ui).AddComponent<UIPanel>();
        startUI.DownloadOBBPanel = Make("DownloadOBBPanel", ui);
        startUI.FacebookPhotoButton = Make("FacebookPhotoButton", photoPanel);
        startUI.TwitterPhotoButton = Make("TwitterPhotoButton", photoPanel);
        startUI.PhotoSavedLabel = Make("PhotoSavedLabel", photoPanel);
        startUI.PetNameTitleLabel = Label("PetNameTitleLabel", photoPanel);
        startUI.LevelProgressWindow = progressWindow;
        startUI.LoadLevelLabel = loadLabel;
        startUI.PlacesChooseButton = Make("PlacesChooseButton", placePanel);
        startUI.Pets = pets.ToArray();
        startUI.Places = places;
        startUI.Accessories = accs;
        // These managers all sit on the StartUI object itself, so any message sent to "StartUI"
        // reaches each of them.
        manager.AddComponent<IAPStoreManager>();
        manager.AddComponent<UniRate>();
        manager.AddComponent<UniRateSetup>();
        manager.AddComponent<UnityAnalyticsIntegration>();
        manager.AddComponent<LeaderboardServices>();
        manager.AddComponent<Quit>();

        // The sound button carries SoundManager plus the UISprite that Button adds.
        Button<SoundManager>("SoundButton", ui);
        Make("RestorePurchasesButton", ui).AddComponent<RestorePurchasesButton>();

        GameObject menu = Make("Menu", ui);
        Button<ShareButton>("ShareButton", menu);
        Button<RateButton>("RateButton", menu);
        Button<FacebookButton>("FacebookButton", menu);
        Button<AdButton>("AdButton", menu).AndroidLink = "https://play.google.com/store/apps/details?id=com.example.doggame";
        Button<LeaderboardButton>("LeaderboardButton", menu);
        Button<AchivementButton>("AchivementButton", menu);
        Button<UnlockPetsButton>("UnlockPetsButton", menu);
        Button<GameTypeButton>("GameTypeButton", menu).GameType = Game.GameTypeEnum.Normal;
    }

    static void BuildLevel()
    {
        GameObject ui = Make("UIRoot");
        // In a level the Leaderboard component sits on UIRoot, and all HUD widgets sit under
        // GamePanel.
        ui.AddComponent<Leaderboard>();
        GameObject gamePanel = Make("GamePanel", ui);
        gamePanel.AddComponent<UIPanel>();
        Label("ScoreLabel", gamePanel).transform.localPosition = new Vector3(0, 100, 0);
        Label("LoadingLabel", gamePanel, "LOADING");
        Label("ComingSoonLabel", gamePanel);
        Label("TotalScoreLabel", gamePanel, "0");
        Label("HomeLabel", gamePanel, "HOME");
        Button<HomeButton>("HomeButton", gamePanel);
        // The level-complete slider always starts empty.
        UISlider levelBar = Make("LevelCompleteBar", gamePanel).AddComponent<UISlider>();
        levelBar.value = 0;
        UISprite scoreSprite = Make("ScoreSprite", gamePanel).AddComponent<UISprite>();
        // The score sprite's Bounce is set to scale 1.2 over 0.2 and does not bounce on start.
        Bounce bounce = scoreSprite.gameObject.AddComponent<Bounce>();
        bounce.Scale = 1.2f;
        bounce.Time = 0.2f;
        bounce.BounceOnStart = false;
        GameObject levelUnlocked = Make("LevelUnlockedPanel", ui);
        Label("LevelUnlockLabel", levelUnlocked, "{0} UNLOCKED!");
        // The panel is built and then deactivated, so Program's Find cannot reach it, or its
        // LevelUnlockLabel, until a script activates it.
        levelUnlocked.SetActive(false);
        GameObject namePanel = Make("NamePanel", ui);
        // The name input is a NameInput object whose child "Label" holds the default text
        // "Player".
        Label("Label", Make("NameInput", namePanel), "Player");
        Button<NameSaveButton>("NameSaveButton", namePanel);

        // The character: physics, controls, sounds and every pet (Game shows the chosen one).
        GameObject character = Make("CharController");
        // The character is tagged Player. It holds the physics, controls and sound components, and
        // all four pets hang directly under it, unlike PetStart.
        character.tag = "Player";
        character.AddComponent<Rigidbody>();
        character.AddComponent<CapsuleCollider>();
        character.AddComponent<AudioSource>();
        character.AddComponent<RigidbodyFPSController>();
        character.AddComponent<JoystickEventMecanim>();
        HandleObjectAction action = character.AddComponent<HandleObjectAction>();
        character.AddComponent<CatSoundEffects>().CatNoises = new AudioClip[] { Clip("Meow"), Clip("Purr") };
        List<GameObject> pets = new List<GameObject>();
        foreach (string name in CatNames)
        {
            pets.Add(Pet(name, character));
        }
        foreach (string name in DogNames)
        {
            pets.Add(Pet(name, character));
        }

        GameObject joystick = Make("Move_Turn_Joystick");
        EasyJoystick easyJoystick = joystick.AddComponent<EasyJoystick>();
        easyJoystick.XAxisTransform = character.transform;
        easyJoystick.YAxisTransform = character.transform;
        // In the EasyJoystick stub, speed.x is degrees per second of turn and speed.y is units per
        // second forward. For example, h = 1 over 0.1 s of deltaTime turns the character 9
        // degrees.
        easyJoystick.speed = new Vector2(90, 3);
        // The jump button is a root object, not under the UI. "click JumpButton" reaches
        // EasyButton.OnClick, which sends "Jump" to the character.
        EasyButton jump = Make("JumpButton").AddComponent<EasyButton>();
        jump.receiverGameObject = character;
        jump.receiverFunctionName = "Jump";
        action.JoyStick = joystick;
        action.JumpButton = jump.gameObject;

        EasyButton actionButton = Make("ActionButton", gamePanel).AddComponent<EasyButton>();
        actionButton.receiverGameObject = character;
        actionButton.receiverFunctionName = "HandleAction";
        // The action button starts inactive, so "click ActionButton" reports no active object
        // until a script shows it.
        actionButton.gameObject.SetActive(false);

        GameObject cameraRig = Make("Multipurpose Camera Rig");
        cameraRig.AddComponent<AutoCam>();
        cameraRig.AddComponent<DragMouseOrbit>();
        Make("GameMusic").AddComponent<AudioSource>().clip = Clip("GameMusic");
        Make("ShadowFollow");
        Make("LeaderboardServices").AddComponent<LeaderboardServices>();

        GameObject gameRoot = Make("Game");
        gameRoot.AddComponent<AudioSource>();
        Game game = gameRoot.AddComponent<Game>();
        game.Pets = pets.ToArray();
        // The starting player pet is pets[1], which is Flossie.
        game.PetPlayer = pets[1];
        game.LevelCompleteBar = levelBar;
        game.ScoreSprite = scoreSprite;
        game.LevelUnlockedPanel = levelUnlocked;
        game.ActionButton = actionButton.gameObject;
        game.Roof = Make("Roof");
        game.GlassBreakAudioClip = Clip("GlassBreak");
        game.CeramicGlassClinkAudioClip = Clip("CeramicGlassClink");
        game.ThudAudioClip = Clip("Thud");
        game.TinAudioClip = Clip("Tin");
        GameObject tutorial = Make("TutorialPanel", ui);
        EasyButton tutorialStart = Make("TutorialStartButton", tutorial).AddComponent<EasyButton>();
        tutorialStart.receiverGameObject = gameRoot;
        // Pressing TutorialStartButton sends StartGameFromTutorial to the Game object. The whole
        // tutorial panel starts inactive.
        tutorialStart.receiverFunctionName = "StartGameFromTutorial";
        tutorial.SetActive(false);
        game.TutorialPanel = tutorial;

        // Things to act on.
        Make("Floor").AddComponent<BoxCollider>();
        Item("ScratchPost", HandleObjectAction.ScratchTag, new Vector3(2, 0, 2)).gameObject.AddComponent<AchievementHandler>().AchivementName = "achievementUseScratchPost";
        Item("FoodBowl", HandleObjectAction.EatDrinkTag, new Vector3(-2, 0, 2));
        Item("Bed", HandleObjectAction.SleepTag, new Vector3(0, 0, 4));
        // The pumpkin also rolls when bumped; its first bump counts towards its KnockOver10 achievement.
        GameObject pumpkin = Item("Pumpkin", HandleObjectAction.HitWithPawTag, new Vector3(3, 0, -2)).gameObject;
        // The pumpkin's handler carries both an achievement name and the group "Pumpkins".
        AchievementHandler pumpkins = pumpkin.AddComponent<AchievementHandler>();
        pumpkins.AchivementName = "achievementKnockOver10Pumpkins";
        pumpkins.AchievementGroup = "Pumpkins";
        pumpkin.AddComponent<Rigidbody>();
        ItemCollision roll = pumpkin.AddComponent<ItemCollision>();
        roll.ItemName = "Pumpkin Roll";
        // The roll score of 5 sits beside the ItemInteract score of 10 that Item gives every item.
        roll.CollisionScore = 5;
        // Found by touching it, no button.
        Item("Mouse", "Untagged", new Vector3(-4, 0, -4)).gameObject.AddComponent<ColliderInteractionTrigger>();
        GameObject puppy = Make("Puppy");
        puppy.transform.localPosition = new Vector3(-4, 0, 4);
        puppy.AddComponent<BoxCollider>();
        puppy.AddComponent<Animator>();
        puppy.AddComponent<AudioSource>().clip = Clip("Bark");
        // The puppy has a collider, an Animator, a Bark clip and PuppyFriend, but no Rigidbody and
        // no tag.
        puppy.AddComponent<PuppyFriend>();
        GameObject vase = Make("Vase");
        vase.transform.localPosition = new Vector3(-3, 1, -2);
        vase.AddComponent<BoxCollider>();
        vase.AddComponent<Rigidbody>();
        ItemCollision collision = vase.AddComponent<ItemCollision>();
        collision.ItemName = "Vase";
        collision.CollisionScore = 15;
        // The vase is flagged as glass or ceramic and scores 15 when it collides.
        collision.IsGlassCeramic = true;
    }

    /// <summary>
    /// Each item gets a tag, a position, a BoxCollider and an ItemInteract worth 10. Its display
    /// name comes from SpaceBeforeCapitals, so "FoodBowl" becomes "Food Bowl". ItemInteract is
    /// returned, so callers reach the object through .gameObject.
    /// </summary>
    static ItemInteract Item(string name, string tag, Vector3 position)
    {
        GameObject item = Make(name);
        item.tag = tag;
        item.transform.localPosition = position;
        item.AddComponent<BoxCollider>();
        ItemInteract interact = item.AddComponent<ItemInteract>();
        interact.ItemName = name.SpaceBeforeCapitals();
        interact.CollisionScore = 10;
        return interact;
    }
}
