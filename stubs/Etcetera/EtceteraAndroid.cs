// Stand-in for Prime31 Etcetera: the Android share sheet, which only logs what would be shared.
using UnityEngine;

public static class EtceteraAndroid
{
    public static void shareWithNativeShareIntent(string text, string subject, string chooserText, string fullPathToImage)
    {
        Debug.Log("Share: " + text + " | subject: " + subject + " | image: " + (fullPathToImage ?? "none"));
    }
}
