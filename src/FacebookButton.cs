using UnityEngine;
using System;

public class FacebookButton : MonoBehaviour 
{
	void OnClick()
    {
        string fbPageId = string.Empty;
        string fullURL = string.Empty;

        if (Application.loadedLevelName.Contains("Cat"))
        {
            fbPageId = "CAT_FACEBOOK_PAGE_ID";
            fullURL = "https://www.facebook.com/pages/Cat-Simulator-Kitten/CAT_FACEBOOK_PAGE_ID";
        }
        else
        {
            fbPageId = "DOG_FACEBOOK_PAGE_ID";
            fullURL = "https://www.facebook.com/pages/Dog-Simulator/DOG_FACEBOOK_PAGE_ID";
        }

		Application.OpenURL("fb://page/"+fbPageId);
    }
}
