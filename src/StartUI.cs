/*
 * Drives the pre-game menu, in which the player moves from a start panel through choosing a pet,
 * then a place, then an accessory, and then launches the chosen place's level. Each step shows one
 * item from the Pets, Places or Accessories arrays, tracked by its own index, and stores that
 * item's store id in currentItemId. The choose and start buttons go on only when that id is
 * unlocked; otherwise they open a purchase overlay, where a rewarded video or a bundle purchase
 * can unlock it. Items change by sliding along local x, and off-stage items are parked at x = 10.
 * Before a level loads, players with no purchases may see a video ad, limited by a static
 * timestamp.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using UnityEngine.Advertisements;

public class StartUI : MonoBehaviour
{
	
	/// <summary>
	/// Scene objects are wired in the inspector; every method below dereferences them without null
	/// checks.
	/// </summary>
	[Header("UI")]
	public GameObject PetChoosePanel;
	public GameObject StartPanel;
	public GameObject PlaceChoosePanel;
	public GameObject AccChoosePanel;
	public GameObject PhotoPanel;

	public UILabel PetNameLabel;
	public UILabel PlaceNameLabel;
	public UILabel AccNameLabel;
	public UIPanel IAPPUnlockPanel;
	public GameObject DownloadOBBPanel;
	public UIPanel IAPBuyPanel;
	public UIPanel BlackOutPanel;
	public UILabel UnlockItemNameLabel;
	public GameObject FacebookPhotoButton;
	public GameObject TwitterPhotoButton;
	public GameObject LevelProgressWindow;
	public GameObject PhotoSavedLabel;
	public UILabel LoadLevelLabel;
	public UILabel PetNameTitleLabel;
	public GameObject PlacesChooseButton;

    /// <summary>
    /// Format strings that take the selected item's name, for example "Choose {0}" with a pet named
    /// Husky gives "Choose Husky".
    /// </summary>
    public string PlaceNameTitle = "Choose{0}";
	public string PetNameTitle = "Choose {0}";
    /// <summary>
    /// Store id of the item on screen, built from a store prefix plus the lowercased item name; the
    /// unlock checks in the choose and start buttons test this value.
    /// </summary>
    string currentItemId = string.Empty;
	
	[Header("Places")]
	public GameObject[] Places;
	[Header("Pets")]
	public GameObject[] Pets;
	[Header("Accessories")]
	public GameObject[] Accessories;	
	/// <summary>
	/// Indexes into Pets, Places and Accessories; they wrap at both ends in SelectNextItem and
	/// SelectPrevItem.
	/// </summary>
	private int currentPetIndex;
	private int currentPlaceIndex;
	private int currentAccIndex;
	private string unityAdId = "YOUR_UNITY_ADS_GAME_ID";
	/// <summary>
	/// 600000 ms is ten minutes, the gap StartGame needs since the last video or share before it
	/// tries another non-rewarded ad.
	/// </summary>
	private float minMSecBeforeNextAdvert = 600000f;
	/// <summary>
	/// Local y and z used whenever the pet is placed at centre stage (x = 0) or beside the start
	/// panel (x = 5).
	/// </summary>
	private float petY = -0.299f;
	private float petZ = -1.211f;
	/// <summary>
	/// Slide time in seconds for places, much shorter than the 0.5 s used for pets; it also sets
	/// the delay before the pet is moved to its seat.
	/// </summary>
	private float placeMoveSpeed = 0.01f;
    private IAPStoreManager IAPStoreManagerInstance;
	private string currentItemName;

    /// <summary>
    /// Attachment helper of the chosen pet; it is assigned only in ChoosePlaceStart, and
    /// ShowAccessory relies on that having happened first.
    /// </summary>
    private WearItems wearItems;
    /// <summary>
    /// Static, so the value outlives this component when a level loads and the menu scene is built
    /// again; sharing and every ad set it.
    /// </summary>
    private static DateTime? TimeLastVideoShown = null;
	private string photoFilename;
	private string mainPath;
	private string patchPath;

    /// <summary>
    /// Set in Awake so the static HandlePurchaseComplete can reach the live menu.
    /// </summary>
    private static StartUI instance;

    /// <summary>
    /// Sets up the ad service early, so that by the time StartGame runs an ad may already be cached
    /// and ready.
    /// </summary>
    void Awake(){

        unityAdId = "YOUR_ANDROID_UNITY_ADS_GAME_ID";
        if (Advertisement.isSupported) {
			Advertisement.allowPrecache = true;
			Advertisement.Initialize(unityAdId, false);   
		}
		else {
			Debug.Log("Platform not supported");
		}
	
		instance = this;
	}

    void Start()
    {
        // LoadGameLevel sets the time scale to 0, so it is set back to 1 whenever the menu starts.
        Time.timeScale = 1.0f;
		IAPStoreManagerInstance = GetComponent<IAPStoreManager>();

		ShowStartPanel();
		
		BlackOutPanel.gameObject.SetActive(false);
		IAPBuyPanel.gameObject.SetActive(false);

		Debug.Log("Expansion main : " + GooglePlayDownloader.GetMainOBBPath(GooglePlayDownloader.GetExpansionFilePath()));
		Debug.Log("Expansion patch : " + GooglePlayDownloader.GetPatchOBBPath(GooglePlayDownloader.GetExpansionFilePath()));
	}

    void Update()
    {
        // Polled every frame, so the download panel hides as soon as the main expansion file
        // appears.
        CheckForOBBDownload();
	}

    void CheckForOBBDownload()
    {
        string obbPath = GooglePlayDownloader.GetExpansionFilePath();

        // Paths are looked up only while still unknown; once found they are cached and not queried
        // again.
        if (mainPath == null)
        {
            mainPath = GooglePlayDownloader.GetMainOBBPath(obbPath);
        }

        if (patchPath == null)
        {
            patchPath = GooglePlayDownloader.GetPatchOBBPath(obbPath);
        }

        // Only the main file decides the panel; a missing patch file does not show it.
        if (mainPath == null)
        {
            DownloadOBBPanel.SetActive(true);
        }
        else
        {
            DownloadOBBPanel.SetActive(false);
        }
    }
	
	public void StartObbDownload()
	{
		GooglePlayDownloader.FetchOBB();
	}
					
	/// <summary>
	/// Returns to the first screen: the pet is shown beside the panel at x = 5, the unlock hint is
	/// hidden and all other panels are closed.
	/// </summary>
	private void ShowStartPanel()
	{
		Pets[currentPetIndex].transform.localPosition = new Vector3(5, petY, petZ);
		
		IAPPUnlockPanel.enabled = false;
		
		StartPanel.SetActive(true);
		PetChoosePanel.SetActive(false);
		AccChoosePanel.SetActive(false);
		PlaceChoosePanel.SetActive(false);
		PhotoPanel.SetActive(false);
		
		// On the first visit no item has been chosen yet, so the first pet becomes the current
		// store item, matching currentPetIndex's starting value of 0.
		if (string.IsNullOrEmpty(currentItemId))
		{
			currentItemId = GetPetIAPItemId(Pets[0].name);
			currentItemName = Pets[0].name;
		}
	}
	
    /// <summary>
    /// Shows the pet picker: the pet moves to centre, the place is parked at x = 10, and the
    /// current item becomes the shown pet.
    /// </summary>
    private void ShowPetPanel()
	{
        // move pet
        Pets[currentPetIndex].transform.localPosition = new Vector3(0, petY, petZ);
        // Only x changes; the place keeps its own y and z.
        Places[currentPlaceIndex].transform.localPosition = new Vector3(10f, Places[currentPlaceIndex].transform.localPosition.y, Places[currentPlaceIndex].transform.localPosition.z);

        // title
        PetNameLabel.text = string.Format(PetNameTitle, Pets[currentPetIndex].name);
        // get id of iap item
        currentItemId = GetPetIAPItemId(Pets[currentPetIndex].name);
        currentItemName = Pets[currentPetIndex].name;
        // show pet tab
        StartPanel.SetActive(false);
        PetChoosePanel.SetActive(true);
        AccChoosePanel.SetActive(false);
        PlaceChoosePanel.SetActive(false);
        // reset iap text
        IAPPUnlockPanel.transform.FindChildByName("TitleLabel").GetComponent<UILabel>().text = "UNLOCK FOR FREE";
        IAPBuyPanel.transform.FindChildByName("UnlockAllLabel").GetComponent<UILabel>().text = "UNLOCK ALL PETS";
        // check whether to show 'unlock pets' iap button
        CheckShowIAP();
	}
	
	/// <summary>
	/// Shows the place picker: the place moves to centre, the pet and accessory are parked, and the
	/// current item becomes the shown place.
	/// </summary>
	private void ShowPlacePanel()
	{
        // move place
        Places[currentPlaceIndex].transform.localPosition = new Vector3(0, Places[currentPlaceIndex].transform.localPosition.y, Places[currentPlaceIndex].transform.localPosition.z);
		
        // Move pet
        Pets[currentPetIndex].transform.localPosition = new Vector3(10f, Pets[currentPetIndex].transform.localPosition.y, Pets[currentPetIndex].transform.localPosition.z);
        // move accessory
        Accessories[currentAccIndex].transform.localPosition = new Vector3(10f, Accessories[currentAccIndex].transform.localPosition.y, Accessories[currentAccIndex].transform.localPosition.z);
		
		// title
		PlaceNameLabel.text = string.Format(PlaceNameTitle, Places[currentPlaceIndex].name);
		// get id of item
		currentItemId = GetPlaceIAPItemId(Places[currentPlaceIndex].name);
		currentItemName = Places[currentPlaceIndex].name;
		// show panel
		StartPanel.SetActive(false);
		PetChoosePanel.SetActive(false);
		AccChoosePanel.SetActive(false);
		PlaceChoosePanel.SetActive(true);

        // reset iap text
        IAPPUnlockPanel.transform.FindChildByName("TitleLabel").GetComponent<UILabel>().text = "COMPLETE THE PREVIOUS LEVEL OR CLICK TO UNLOCK FOR FREE.";
        IAPBuyPanel.transform.FindChildByName("UnlockAllLabel").GetComponent<UILabel>().text = "UNLOCK ALL PLACES";

        
        // The trigger switches the pet's animation to its place pose; the next line then moves the
        // pet in world space onto the place's PetSitPoint, overriding the parked x set above.
        Pets[currentPetIndex].GetComponentInChildren<Animator>().SetTrigger("trigger_place");
        Pets[currentPetIndex].transform.position = Places[currentPlaceIndex].transform.FindChildByName("PetSitPoint").position;
        // check whether to show iap
        CheckShowIAP();
		
			
		CheckShowLevelProgress();

        // switch on place props
        if (Places[currentPlaceIndex].GetComponent<EnableProps>() != null)
        {
            // Turns on the place's optional props; PlaceSelectNext and PlaceSelectPrev turn them
            // off again before switching.
            Places[currentPlaceIndex].GetComponent<EnableProps>().ActivateProps();
        }
	}
	
	/// <summary>
	/// Shows the accessory picker with pet, accessory and place set for dressing up; the current
	/// item becomes the shown accessory.
	/// </summary>
	private void ShowAccessoriesPanel()
	{
		// move pet
		Pets[currentPetIndex].transform.localPosition = new Vector3(0, petY, petZ);
		// move accessory
		Accessories[currentAccIndex].transform.localPosition = new Vector3(0, Accessories[currentAccIndex].transform.localPosition.y, Accessories[currentAccIndex].transform.localPosition.z);
		// move place
		Places[currentPlaceIndex].transform.localPosition = new Vector3(10f, Places[currentPlaceIndex].transform.localPosition.y, Places[currentPlaceIndex].transform.localPosition.z);
		// move pet
		Pets[currentPetIndex].transform.localPosition = new Vector3(0, Pets[currentPetIndex].transform.localPosition.y, Pets[currentPetIndex].transform.localPosition.z);
		
		// title
		AccNameLabel.text = Accessories[currentAccIndex].name.SpaceBeforeCapitals();
		// get id of iap item
		currentItemId = GetAccsIAPItemId(Accessories[currentAccIndex].name);
		currentItemName = Accessories[currentAccIndex].name;
		// show panel
		StartPanel.SetActive(false);
		PetChoosePanel.SetActive(false);
		AccChoosePanel.SetActive(true);
		PlaceChoosePanel.SetActive(false);

		// reset iap text
		IAPPUnlockPanel.transform.FindChildByName("TitleLabel").GetComponent<UILabel>().text = "UNLOCK FOR FREE.";
		IAPBuyPanel.transform.FindChildByName("UnlockAllLabel").GetComponent<UILabel>().text = "UNLOCK ALL ACCESSORIES";

		// check whether to show iap
		CheckShowIAP();
		// show selected accessory
		ShowAccessory();
    }
	
	private void ShowAccessory()
	{
        // Puts the selected accessory on the pet through the WearItems helper, which
        // ChoosePlaceStart wired to the pet's hat, glasses and moustache points.
        wearItems.StartMenuWearItem(Accessories[currentAccIndex]);
	}
	
	/// <summary>
	/// The capture runs as a coroutine, so it finishes at the end of the current frame, after this
	/// method has returned.
	/// </summary>
	public void TakePhoto()
	{
        StartCoroutine(saveScreenshotToSDCard());
        FacebookPhotoButton.SetActive(true);
		TwitterPhotoButton.SetActive(true);
	}
	

	private IEnumerator saveScreenshotToSDCard() {
		// ReadPixels needs the frame fully rendered, so the capture waits for the end of the
		// frame.
		yield return new WaitForEndOfFrame();

		// Copies the whole screen into a temporary RGB texture, encodes it as PNG and destroys the
		// texture at once so it is not kept in memory.
		Texture2D tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, false);
		byte[] bytes = tex.EncodeToPNG();
		Destroy(tex);
		
		// Only one photo is kept: the previous file, if any, is deleted before a new one is
		// written.
		if (!string.IsNullOrEmpty(photoFilename))
		{
			if (File.Exists(Path.Combine(Application.persistentDataPath, photoFilename)))
			{
				Debug.Log ("Delete file " + Path.Combine(Application.persistentDataPath, photoFilename));
				File.Delete(Path.Combine(Application.persistentDataPath, photoFilename));
			}
		}

		// The integer Range excludes its upper bound, so names run from 1_photo.png to
		// 99_photo.png; the chosen name is kept for the share methods.
		photoFilename = UnityEngine.Random.Range(1, 100) + "_photo.png";
		string path = Path.Combine(Application.persistentDataPath, photoFilename);
		File.WriteAllBytes(path, bytes);
	}

    #region Sharing
    /// <summary>
    /// Shares the last saved photo with fixed text through the native share sheet.
    /// </summary>
    public void SharePhotoFacebook()
	{
        string textToShare = "I'm playing Pet Simulator. It's super fun! https://play.google.com/store/apps/details?id=com.torrador.petsimulator&hl=en";
        EtceteraAndroid.shareWithNativeShareIntent(textToShare, textToShare ,  textToShare, Path.Combine(Application.persistentDataPath, photoFilename));

        // Sharing counts as a video shown, so StartGame waits another ten minutes before the next
        // non-rewarded ad.
        TimeLastVideoShown = System.DateTime.Now;
	}
	
	public void SharePhotoTwitter()
	{
        string textToShare = "I'm playing Pet Simulator. It's super fun! #petsimulator https://play.google.com/store/apps/details?id=com.torrador.petsimulator&hl=en";
        EtceteraAndroid.shareWithNativeShareIntent(textToShare, textToShare, textToShare, Path.Combine(Application.persistentDataPath, photoFilename));

        TimeLastVideoShown = System.DateTime.Now;
	}
	
    
	#endregion
	
	/// <summary>
	/// Returns null when the file does not exist; otherwise the 2x2 placeholder is resized by
	/// LoadImage to the image's own size.
	/// </summary>
	public static Texture2D LoadPNG(string filePath) {
		
		Texture2D tex = null;
		if (File.Exists(filePath))     {
			byte[] fileData = File.ReadAllBytes(filePath);
			tex = new Texture2D(2, 2);
			tex.LoadImage(fileData); //..this will auto-resize the texture dimensions.
		}
		return tex;
	}

	private void HidePhotoSavedLabel()
	{
		PhotoSavedLabel.SetActive(false);
	}

	/// <summary>
	/// Opens the photo screen over the accessory picker; the share buttons stay hidden until
	/// TakePhoto has been pressed.
	/// </summary>
	public void ShowPhotoPanel()
	{
		FacebookPhotoButton.SetActive(false);
		TwitterPhotoButton.SetActive(false);
		PhotoSavedLabel.SetActive(false);
		PetNameTitleLabel.text = Pets[currentPetIndex].name;
		
		AccChoosePanel.SetActive(false);
		PhotoPanel.SetActive(true);
	}
	
	public void ShowTwitter()
	{
        Application.OpenURL("https://twitter.com/PetSimulator");
    }
    
    public void ShowFacebook()
	{
        string fbid="782603681789350";
        Application.OpenURL("fb://page/" + fbid);
	}

	/// <summary>
	/// Goes back from the photo screen to the accessory picker.
	/// </summary>
	public void ClosePhoto()
	{
		AccChoosePanel.SetActive(true);
		PhotoPanel.SetActive(false);
	}
	
	#region Auxiliary Panel Buttons
	/// <summary>
	/// Both Play Games screens open only for a signed-in player; otherwise the press is just
	/// logged.
	/// </summary>
	public void ShowLeaderboards()
	{

			if(PlayGameServices.isSignedIn())
	        {
				Debug.Log("PlayGameServices.showLeaderboards");
				PlayGameServices.showLeaderboards();
	        }        
	        else{
	            Debug.Log("PlayGameServices.isSignedIn: not signed in");
			}

	}
	
	public void ShowAchievements()
	{

	        if(PlayGameServices.isSignedIn())
	        {
				Debug.Log("PlayGameServices.showAchievements");
				PlayGameServices.showAchievements();
	        }        
	        else{
	            Debug.Log("PlayGameServices.isSignedIn: not signed in");
				
	        }
			        
	}
	
	
	public void ShowLike()
	{
		UniRate.Instance.OpenRatePage();
	}
	
	/// <summary>
	/// Shares text alone, with no image path.
	/// </summary>
	public void ShowShare()
	{
        string textToShare = "It's super fun! You should play too! #petsimulator https://play.google.com/store/apps/details?id=com.torrador.petsimulator&hl=en";
        EtceteraAndroid.shareWithNativeShareIntent(textToShare, "I'm playing Pet Simulator", "I'm playing Pet Simulator", null );

	}
	#endregion
		
	public void BackToStart()
	{
		ShowStartPanel();
	}
	
	public void BackToPetStart()
	{    
		ShowPetPanel();
	}
	
	public void BackToPlaceStart()
	{        
		ShowPlacePanel();
	}
	
	/// <summary>
	/// Here currentItemId is the shown pet. When it is unlocked, the pet's WearItems helper is
	/// found and given the pet's attachment points before the place picker opens.
	/// </summary>
	public void ChoosePlaceStart()
	{
        if (IAPStoreManager.CheckUnlocked(currentItemId))
        {
			wearItems = Pets[currentPetIndex].transform.FindChildByName("WearItems").GetComponent<WearItems>();
			wearItems.WearHatPoint = Pets[currentPetIndex].transform.FindChildByName("HatPoint").gameObject;
			wearItems.WearGlassesPoint = Pets[currentPetIndex].transform.FindChildByName("GlassesPoint").gameObject;
			wearItems.WearMoustachePoint = Pets[currentPetIndex].transform.FindChildByName("MoustachePoint").gameObject;
			ShowPlacePanel();
		}
		else
		{
			ShowIAPPanel();
		}
	}
	
	/// <summary>
	/// Here currentItemId is the shown place, set by ShowPlacePanel or the place selectors.
	/// </summary>
	public void ChooseAccessoriesStart()
	{

        if (IAPStoreManager.CheckUnlocked(currentItemId))
		{
			ShowAccessoriesPanel();
		}
		else
		{
			ShowIAPPanel();
		}

	}
	
	/// <summary>
	/// Here currentItemId is the shown accessory. The accessory name is saved before the unlock
	/// check, so it is set even when the overlay opens instead.
	/// </summary>
	public void StartGame()
	{
		Game.CurrentAccessory = Accessories[currentAccIndex].name;
        
		if (IAPStoreManager.CheckUnlocked(currentItemId))
        {
            Game.PetName = Pets[currentPetIndex].name;
            
			// set dog or cat 
            switch (Pets[currentPetIndex].transform.parent.name)
            {
                // Only pets under a parent named Cats count as cats; every other parent gives
                // NotCat.
                case "Cats":
                    Game.CurrentPetType = Game.PetType.Cat;
                    break;
                default:
                    Game.CurrentPetType = Game.PetType.NotCat;
                    break;
            }
            Debug.Log("Game.CurrentPetType " + Game.CurrentPetType);
            
			// if show video
			double mSecSinceLastVideo;
			// A null timestamp gives 0, which the test below treats as due. For example, 300000 ms
			// since the last video is below 600000, so no ad is shown and the level loads at once.
			if (TimeLastVideoShown == null)
			{
				mSecSinceLastVideo = 0;
			}
			else
			{
				TimeSpan span = System.DateTime.Now - (DateTime)TimeLastVideoShown;
				mSecSinceLastVideo = span.TotalMilliseconds;
			}
			Debug.Log ("mSecSinceLastVideo : " + mSecSinceLastVideo);
			Debug.Log ("IAP HasBoughtAnyItems : " + IAPStoreManager.HasBoughtAnyItems());
			
			// Ads are tried only for players with no purchases at all.
			if (mSecSinceLastVideo == 0 || mSecSinceLastVideo > minMSecBeforeNextAdvert)
			{
				if (!IAPStoreManager.HasBoughtAnyItems())
				{
                    Debug.Log("Attempt to show non rewarded");
					if (Advertisement.isReady())
					{

						// The ad's own time is stored before it plays, starting the next
						// ten-minute wait.
						TimeLastVideoShown = System.DateTime.Now;
						
						Advertisement.Show("defaultVideoAndPictureZone", new ShowOptions
				        {
				            pause = true,
				            resultCallback = result => {
				                // Start your game again;
								Debug.Log(result);
								// The level loads from the ad callback whatever the result, so a
								// skipped or failed ad still starts the game.
								LoadGameLevel();
				            }
				        });
					}
					else
					{
						Debug.Log("Advertisment not ready");
						LoadGameLevel();
					}
					// Returning here stops the level from loading twice; the ad path loads it in
					// its callback or in the not-ready branch.
					return;
				}
			}

			Debug.Log("Don't show video");
			LoadGameLevel();
		}
		else
		{
			ShowIAPPanel();
		}
    }

    /// <summary>
    /// The time scale is set to 0 after the load starts; the loading coroutine still advances each
    /// frame because it waits with null rather than for scaled time.
    /// </summary>
    private void LoadGameLevel()
	{
		StartCoroutine(LoadGameLevelAsync());
		Time.timeScale = 0;
	}

    IEnumerator LoadGameLevelAsync(){

        // Game.LevelDict maps the place's GameObject name to the level to load.
        AsyncOperation async = Application.LoadLevelAsync(Game.LevelDict[Places[currentPlaceIndex].name]);
        while (!async.isDone)
        {
			LoadLevelLabel.enabled = true;
			// Progress goes from 0 to 1; for example 0.45 shows "Loading 45%".
			LoadLevelLabel.text = string.Format("Loading {0}%", (int)(async.progress * 100));
			yield return null;
        }
    
    }
	
    
	/// <summary>
	/// The unlock hint is a panel whose enabled flag is toggled, not its GameObject; it shows only
	/// while the current item is locked.
	/// </summary>
	private void CheckShowIAP()
	{
		Debug.Log (string.Format("CheckShowIAP {0}", currentItemId));
        // show iap if not unlocked
        IAPPUnlockPanel.enabled = !IAPStoreManager.CheckUnlocked(currentItemId);
	}
	
	/// <summary>
	/// Opens the purchase overlay, hiding the pet, place and accessory objects until HideIAPPanel
	/// activates them again.
	/// </summary>
	public void ShowIAPPanel()
	{
		BlackOutPanel.gameObject.SetActive(true);
		IAPBuyPanel.gameObject.SetActive(true);
		
		Pets[currentPetIndex].SetActive(false);
		Places[currentPlaceIndex].SetActive(false);
		Accessories[currentAccIndex].SetActive(false);
		
		UnlockItemNameLabel.text = string.Format("UNLOCK {0}", currentItemName);
	}
	
	/// <summary>
	/// Rewards only a fully watched video; skipped or failed results give nothing.
	/// </summary>
	public void ShowRewardedVideo()
	{
		TimeLastVideoShown = System.DateTime.Now;
		if (Advertisement.isReady())
		{
			TimeLastVideoShown = System.DateTime.Now;
			
			Advertisement.Show("rewardedVideoZone", new ShowOptions
			{
				pause = true,
				resultCallback = result => {
					Debug.Log(result);
					if (result == ShowResult.Finished)
					{
						GiveReward();
					}
				}
			});
		}
		else
		{
			Debug.Log("Advertisment not ready");
		}
	}
	
	/// <summary>
	/// Static hook for completed purchases; it uses the instance stored in Awake to close the
	/// overlay and refresh the unlock hint.
	/// </summary>
	public static void HandlePurchaseComplete()
	{
		instance.HideIAPPanel ();
		instance.CheckShowIAP();
	}
	
	/// <summary>
	/// Unlocks only currentItemId, the single item on screen, then closes the overlay and refreshes
	/// the hint.
	/// </summary>
	public void GiveReward()
	{
		Debug.Log("GiveReward");

		IAPStoreManager.SaveUnlocked(currentItemId, true);
        
        HideIAPPanel();
		CheckShowIAP();
    }
	
	/// <summary>
	/// The bundle to buy is chosen by the prefix of currentItemId; an id with none of the three
	/// prefixes starts no purchase.
	/// </summary>
	public void UnlockAll()
	{
		// On purchase success, GiveReward unlocks the item on screen.
		IAPStoreManagerInstance.OnPurchaseSuccessful += () => {
			GiveReward();
		};
		
		if (currentItemId.StartsWith(IAPStoreManager.PetPrefix))
		{   
            IAPStoreManager.HandlePurchase (IAPStoreManager.PetsUnlockId);
		}
		else if (currentItemId.StartsWith(IAPStoreManager.PlacePrefix))
		{   
			IAPStoreManager.HandlePurchase (IAPStoreManager.PlacesUnlockId);
		}
		else if (currentItemId.StartsWith(IAPStoreManager.AccsPrefix))
		{   
			IAPStoreManager.HandlePurchase (IAPStoreManager.AccUnlockId);
		}
	}
	
	public void HideIAPPanel()
	{
		BlackOutPanel.gameObject.SetActive(false);
		IAPBuyPanel.gameObject.SetActive(false);
		
		Pets[currentPetIndex].SetActive(true);
		Places[currentPlaceIndex].SetActive(true);
		Accessories[currentAccIndex].SetActive(true);
	}
	
	/// <summary>
	/// For example the pet Husky gives PetPrefix followed by husky, so ids do not depend on letter
	/// case in GameObject names.
	/// </summary>
	string GetPetIAPItemId(string itemId)
	{
		return IAPStoreManager.PetPrefix + itemId.ToLower();
	}
	
	string GetPlaceIAPItemId(string itemId)
	{
		return IAPStoreManager.PlacePrefix + itemId.ToLower();
	}
	
	string GetAccsIAPItemId(string itemId)
	{
		return IAPStoreManager.AccsPrefix + itemId.ToLower();
	}

	public void AccSelectNext()
	{
        // Accessories slide in 0.01 s and keep the plain name as their title.
        SelectNextItem(Accessories, ref currentAccIndex, AccNameLabel, "{0}", 0.01f, -10f);

        // unlock/iap check for this item
        currentItemId = GetAccsIAPItemId(Accessories[currentAccIndex].name);
        currentItemName = Accessories[currentAccIndex].name;
        CheckShowIAP();
		ShowAccessory();
	}
	
	public void AccSelectPrev()
	{
        SelectPrevItem(Accessories, ref currentAccIndex, AccNameLabel, "{0}", 0.01f, -10f);

        // unlock/iap check for this item
        currentItemId = GetAccsIAPItemId(Accessories[currentAccIndex].name);
        currentItemName = Accessories[currentAccIndex].name;
        CheckShowIAP();
		ShowAccessory();
	} 
	
	public void PetSelectNext()
	{
		// Pets slide out over 0.5 s, and their title uses PetNameTitle.
		SelectNextItem(Pets, ref currentPetIndex, PetNameLabel, PetNameTitle, 0.5f, -10f);
		
		// unlock/iap check for this item
		currentItemId = GetPetIAPItemId(Pets[currentPetIndex].name);
		currentItemName = Pets[currentPetIndex].name;
		
		CheckShowIAP();
	}
	
	public void PetSelectPrev()
	{
		SelectPrevItem(Pets, ref currentPetIndex, PetNameLabel, PetNameTitle, 0.5f, -10f);
		
		// unlock/iap check for this item
		currentItemId = GetPetIAPItemId(Pets[currentPetIndex].name);
		currentItemName = Pets[currentPetIndex].name;
		
		CheckShowIAP();
	}
	
	/// <summary>
	/// Switches place and then refreshes the store id, unlock hint, progress window, props and
	/// choose button for the newly shown place.
	/// </summary>
	public void PlaceSelectNext()
	{

        // Props of the place being left are switched off before it slides away.
        if (Places[currentPlaceIndex].GetComponent<EnableProps>() != null)
        {
            Places[currentPlaceIndex].GetComponent<EnableProps>().DoEnable = false;
        }

        SelectNextItem(Places, ref currentPlaceIndex, PlaceNameLabel, PlaceNameTitle, placeMoveSpeed, -10f);
        currentItemId = GetPlaceIAPItemId(Places[currentPlaceIndex].name);
		currentItemName = Places[currentPlaceIndex].name;
		
		CheckShowIAP();
		CheckShowLevelProgress();
        // Waits 0.11 s with the default speed, longer than the 0.01 s snap plus the 0.01 s slide,
        // so the pet is seated only once the new place is in position.
        Invoke("MovePetToSitPosition", placeMoveSpeed + 0.1f);
        if (Places[currentPlaceIndex].GetComponent<EnableProps>() != null)
        {
            Places[currentPlaceIndex].GetComponent<EnableProps>().ActivateProps();
        }

        PlacesChooseButton.SetActive(true);
        // A place named comingsoon (in any case) cannot be chosen, so its choose button is hidden.
        if (Places[currentPlaceIndex].name.ToLower() == "comingsoon")
        {
            PlacesChooseButton.SetActive(false);
        }
    }
	
	/// <summary>
	/// Mirrors PlaceSelectNext, stepping backwards through Places.
	/// </summary>
	public void PlaceSelectPrev()
	{
		if (Places[currentPlaceIndex].GetComponent<EnableProps>() != null)
		{
			Places[currentPlaceIndex].GetComponent<EnableProps>().DoEnable = false;
		}
		
		SelectPrevItem(Places, ref currentPlaceIndex, PlaceNameLabel, PlaceNameTitle, placeMoveSpeed, -10f);
		currentItemId = GetPlaceIAPItemId(Places[currentPlaceIndex].name);
		currentItemName = Places[currentPlaceIndex].name;
		
		CheckShowIAP();
		CheckShowLevelProgress();
        Invoke("MovePetToSitPosition", placeMoveSpeed + 0.1f);
        if (Places[currentPlaceIndex].GetComponent<EnableProps>() != null)
        {
            Places[currentPlaceIndex].GetComponent<EnableProps>().ActivateProps();
        }

        PlacesChooseButton.SetActive(true);
        if (Places[currentPlaceIndex].name.ToLower() == "comingsoon")
        {
            PlacesChooseButton.SetActive(false);
        }
    }

    /// <summary>
    /// Does nothing when the current place has no PetSitPoint child.
    /// </summary>
    void MovePetToSitPosition()
    {
        // Called by name through Invoke from the place selectors.
        if (Places[currentPlaceIndex].transform.FindChildByName("PetSitPoint") != null)
		{
			Pets[currentPetIndex].transform.position = Places[currentPlaceIndex].transform.FindChildByName("PetSitPoint").position;
		}
	}

    void CheckShowLevelProgress()
	{
		// A comingsoon place has no level, so it has no saved progress to show.
		if (Places[currentPlaceIndex].name.ToLower() == "comingsoon")
		{
			LevelProgressWindow.SetActive(false);
			return;
		}

		// Progress is read from PlayerPrefs under the level prefix plus the level value; when
		// nothing is saved the default of 0 hides the window.
		var levelProgress = PlayerPrefs.GetFloat(Game.LevelProgressSavePrefix + Game.LevelDict[Places[currentPlaceIndex].name], 0);
		// For example a saved 0.6 shows the window with the bar filled to 0.6.
		if (levelProgress > 0)
		{
			LevelProgressWindow.SetActive(true);
			LevelProgressWindow.GetComponentInChildren<UIProgressBar>().value = levelProgress;
		}
		else
		{
			LevelProgressWindow.SetActive(false);
		}
    }

    /// <summary>
    /// Slides the current item out to moveToX, wraps the index forward and brings the next item in
    /// from the opposite side.
    /// </summary>
    private void SelectNextItem(GameObject[] itemsToMove, ref int currentIndex, UILabel titleLabel, string titleFormat, float moveTime = 0.5f, float moveToX = -10)
    {
        LeanTween.moveLocal(itemsToMove[currentIndex], new Vector3(moveToX, itemsToMove[currentIndex].transform.localPosition.y, itemsToMove[currentIndex].transform.localPosition.z), moveTime);
		
        // Wraps past the end; for example with 3 items, index 2 goes to 0.
        currentIndex = itemsToMove.Length > currentIndex + 1 ? currentIndex + 1 : 0;
        itemsToMove[currentIndex].SetActive(true);

        // A lambda cannot capture a ref parameter, so the new index is copied into a local for the
        // completion callback.
        int tempCurrentIndex = currentIndex;
        // The new item first jumps to the far side (+10 with the default -10) in 0.01 s, then its
        // completion slides it to centre over moveTime.
        LeanTween.moveLocal(itemsToMove[currentIndex], new Vector3(-moveToX, itemsToMove[currentIndex].transform.localPosition.y, itemsToMove[currentIndex].transform.localPosition.z), .01f).setOnComplete(() => { 
            LeanTween.moveLocal(itemsToMove[tempCurrentIndex], new Vector3(0, itemsToMove[tempCurrentIndex].transform.localPosition.y, itemsToMove[tempCurrentIndex].transform.localPosition.z), moveTime);
        }
       );
        titleLabel.text = string.Format(titleFormat, itemsToMove[currentIndex].name.SpaceBeforeCapitals());
    }

    /// <summary>
    /// Mirror of SelectNextItem: the current item leaves to the right and the previous one comes in
    /// from the left.
    /// </summary>
    private void SelectPrevItem(GameObject[] itemsToMove, ref int currentIndex, UILabel titleLabel, string titleFormat, float moveTime = 0.5f, float moveToX = -10)
    {
        LeanTween.moveLocal(itemsToMove[currentIndex], new Vector3(-moveToX, itemsToMove[currentIndex].transform.localPosition.y, itemsToMove[currentIndex].transform.localPosition.z), moveTime);

        // Wraps below zero; for example with 3 items, index 0 goes to 2.
        currentIndex = currentIndex == 0 ? itemsToMove.Length - 1 : currentIndex - 1;
        itemsToMove[currentIndex].SetActive(true);

        int tempCurrentIndex = currentIndex;
        LeanTween.moveLocal(itemsToMove[currentIndex], new Vector3(moveToX, itemsToMove[currentIndex].transform.localPosition.y, itemsToMove[currentIndex].transform.localPosition.z), .01f).setOnComplete(() => { 
            LeanTween.moveLocal(itemsToMove[tempCurrentIndex], new Vector3(0, itemsToMove[tempCurrentIndex].transform.localPosition.y, itemsToMove[tempCurrentIndex].transform.localPosition.z), moveTime);
        }
       );

        titleLabel.text = string.Format(titleFormat, itemsToMove[currentIndex].name.SpaceBeforeCapitals());
    }
}
