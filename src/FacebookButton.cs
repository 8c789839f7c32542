using UnityEngine;
using System;

public class FacebookButton : MonoBehaviour 
{
	void OnClick()
    {
        string fbPageId;

        // Contains is case-sensitive, so a scene named with lowercase "cat" gets the dog page.
        if (Application.loadedLevelName.Contains("Cat"))
        {
            fbPageId = "CAT_FACEBOOK_PAGE_ID";
        }
        else
        {
            fbPageId = "DOG_FACEBOOK_PAGE_ID";
        }

		Application.OpenURL("fb://page/"+fbPageId);
    }
}
