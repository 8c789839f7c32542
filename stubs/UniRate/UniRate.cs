// Stand-in for UniRate: opens the app's store page so the player can rate it.
using UnityEngine;

public class UniRate : MonoBehaviour
{
    static UniRate instance;

    public int appStoreID;

    public static UniRate Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject("UniRate").AddComponent<UniRate>();
            }
            return instance;
        }
    }

    void Awake()
    {
        instance = this;
    }

    public void OpenRatePage()
    {
        Application.OpenURL("https://itunes.apple.com/app/id" + appStoreID);
    }
}
