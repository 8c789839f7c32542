/*
 * Tests the store manager's static unlock checks. Adding the component to the world gives the free
 * starter items, and an unlock-all id opens only the items that share its prefix. SaveUnlocked
 * lower-cases what it stores and persists it, so that a later store in the world sees it again.
 */
using UnityEngine;
using Xunit;

public class IAPStoreManagerTests
{
    /// <summary>
    /// The store is queried through static calls, so each test starts from a reset world rather
    /// than from the last test's unlocks.
    /// </summary>
    public IAPStoreManagerTests() { World.Reset(); }

    [Fact]
    public void AwakeUnlocksOnlyTheFreeItems()
    {
        World.Add<IAPStoreManager>("Store");

        Assert.True(IAPStoreManager.CheckUnlocked("pet_sammy"));
        Assert.True(IAPStoreManager.CheckUnlocked("place_house"));
        Assert.True(IAPStoreManager.CheckUnlocked("accs_none"));
        Assert.False(IAPStoreManager.CheckUnlocked("pet_flossie"));
        Assert.False(IAPStoreManager.HasBoughtAnyItems());
    }

    [Fact]
    public void UnlockAllIdOpensEveryItemWithItsPrefixOnly()
    {
        World.Add<IAPStoreManager>("Store");
        // Per the asserts, the pets id opens pet_ items only, and it counts as a purchase for
        // HasBoughtAnyItems.
        IAPStoreManager.SaveUnlocked(IAPStoreManager.PetsUnlockId);

        Assert.True(IAPStoreManager.CheckUnlocked("pet_flossie"));
        Assert.False(IAPStoreManager.CheckUnlocked("place_garden"));
        Assert.False(IAPStoreManager.CheckUnlocked("accs_tophat"));
        Assert.True(IAPStoreManager.HasBoughtAnyItems());
    }

    [Fact]
    public void SaveUnlockedLowerCasesAndPersistsForTheNextAwake()
    {
        World.Add<IAPStoreManager>("Store");
        IAPStoreManager.SaveUnlocked("place_Garden");
        Engine.SetDataPath(Application.persistentDataPath);

        World.Add<IAPStoreManager>("Store again");

        // The id was stored as place_garden, and the lookup does not fold case, so the mixed-case
        // query fails.
        Assert.True(IAPStoreManager.CheckUnlocked("place_garden"));
        Assert.False(IAPStoreManager.CheckUnlocked("place_Garden"));
    }
}
