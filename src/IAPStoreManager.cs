using UnityEngine;
using System.Collections.Generic;
using Prime31;

public class IAPStoreManager : MonoBehaviour
{
    public delegate void PurchaseFailed();
    public delegate void PurchaseSuccessful();

    public event PurchaseSuccessful OnPurchaseSuccessful;
    public event PurchaseSuccessful OnPurchaseFailed;

    public static string PetsPurchasedPrefs = "PetsPurchasedPrefs";
    public static string ItemsPurchasedPrefs = "ItemsPurchasedPrefs";
    

    //Ids based in the kit list IAP
    public static string PetsUnlockId = "petsim_pets_unlock_all";
    public static string PlacesUnlockId = "petsim_places_unlock_all";
    public static string AccUnlockId = "petsim_accs_unlock_all";
    public static string CatsUnlockId = "cats_unlock_all";

    //Prefix Id based in the kit items
    public static string PetPrefix = "pet_";
    public static string PlacePrefix = "place_";
    public static string AccsPrefix = "accs_";

    static List<string> BoughtItems = new List<string>();
    static bool initiated = false;

    void Awake()
    {
        BoughtItems = new List<string>(PlayerPrefsX.GetStringArray(ItemsPurchasedPrefs));

        //In case we don't have any items in the list add the free items only
        //Free unlocked items is Sammy the preview pet
        if (!BoughtItems.Contains("pet_sammy"))
        {
            BoughtItems.Add("pet_sammy");
        }
        //Free grooming place is the house
        if (!BoughtItems.Contains("place_house"))
        {
            BoughtItems.Add("place_house");
        }
        //Free acc is no accessory
        if (!BoughtItems.Contains("accs_none"))
        {
            BoughtItems.Add("accs_none");
        }

        DumpBoughtItems();
    }

    public static void DumpBoughtItems()
    {
        Debug.Log("-----DumpBoughtItems-----");
        foreach (string uns in BoughtItems)
        {
            Debug.Log(uns);
        }
        Debug.Log("-----DumpBoughtItems-----");
    }

    // Check the item to see if it is avaliable
    /// <summary>
    /// check if an item is unlocked or avaliable it might be unlcoked as an IAP or just checking one of
    /// the General IAP's
    /// </summary>
    /// <param name="itemName">Item name.</param>
    public static bool CheckUnlocked(string itemName)
    {
        Debug.Log("CheckUnlocked "+itemName);
        if (itemName.Contains(PetPrefix) && BoughtItems.Contains(PetsUnlockId))
        {
            return true;
        }

        if (itemName.Contains(PlacePrefix) && BoughtItems.Contains(PlacesUnlockId))
        {
            return true;
        }

        if (itemName.Contains(AccsPrefix) && BoughtItems.Contains(AccUnlockId))
        {
            return true;
        }

        if (BoughtItems.Contains(itemName))
        {
            return true;
        }

        return false;
    }
    
    /// <summary>
    /// Save the item in the unlocked list
    /// </summary>
    /// <param name="itemName">item name</param>
    public static void SaveUnlocked(string itemName, bool autoSave = true)
    {
        Debug.Log("SaveBought "+itemName);

        //Make sure we have lower cases as ids
        itemName = itemName.ToLower();

        if (!BoughtItems.Contains(itemName))
        {
            BoughtItems.Add(itemName);
        }

        //This is for PlayerPrefsX that helps with arrays
        PlayerPrefsX.SetStringArray(ItemsPurchasedPrefs, BoughtItems.ToArray());

        if (autoSave)
        {
            //Save prefs
            PlayerPrefs.Save();
        }
        DumpBoughtItems();
    }

    /// <summary>
    /// Have bought any items?
    /// </summary>
    public static bool HasBoughtAnyItems()
    {
        if (BoughtItems.Contains(PetsUnlockId) || 
            BoughtItems.Contains(PlacesUnlockId) ||
            BoughtItems.Contains(AccUnlockId))
        {
            return true;
        }
        return false;
    }

    string androidPublicKey;

    void Start()
    {
        //Public key from IAB
        androidPublicKey = "YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY";

        GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
        GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;

        //Init IAB
        if (!initiated)
        {
            GoogleIAB.init(androidPublicKey);
            Debug.Log("GoogleIAB.init");

            //To init this we need to call this as the game will need to know if the user already bought a top item
            GoogleIAB.queryInventory(new string[] { PetsUnlockId, CatsUnlockId });
            Debug.Log("GoogleIAB.queryInventory");
        }
    }


    void OnDisable()
    {
        GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
        GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
    }

    public static void HandlePurchase(string purchaseId)
    {
        Debug.Log(string.Format("buy {0}", purchaseId));
        GoogleIAB.purchaseProduct(purchaseId);
    }


#region IAP

    void purchaseSucceededEvent(GooglePurchase purchase)
    {
        Debug.Log("purchaseSucceededEvent: " + purchase);

        //Consume
        GoogleIAB.consumeProduct(purchase.productId);

        //Save on our Shop DB
        SaveUnlocked(purchase.productId);
        StartUI.HandlePurchaseComplete();

        if (OnPurchaseSuccessful != null)
        {
            OnPurchaseSuccessful();
        }
    }

    void purchaseFailedEvent(string error, int response)
    {
        Debug.Log("purchaseFailedEvent: " + error + ", response: " + response);
        
        if (OnPurchaseFailed != null)
        {
            OnPurchaseFailed();
        }

        StartUI.HandlePurchaseComplete();
    }

    void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        foreach (GooglePurchase purch in purchases)
        {
            Debug.Log("queryInventorySucceededEvent unlocked : " + purch.productId);
            SaveUnlocked(purch.productId);
        }

        initiated = true;
        Debug.Log(string.Format("queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count));
        Prime31.Utils.logObject(purchases);
        Prime31.Utils.logObject(skus);
    }

    void queryInventoryFailedEvent(string reason)
    {
        Debug.Log(string.Format("queryInventoryFailedEvent : {0}", reason));
    }

#endregion
}
