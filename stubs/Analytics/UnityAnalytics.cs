// Stand-in for Unity Cloud Analytics: the SDK start and custom events, logged.
using System.Collections.Generic;

namespace UnityEngine.Cloud.Analytics
{
    public static class UnityAnalytics
    {
        public static void StartSDK(string appId)
        {
            // Only logs the app id; the real SDK starts sending the game's analytics to Unity's
            // service.
            Debug.Log("UnityAnalytics.StartSDK " + appId);
        }

        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            System.Text.StringBuilder text = new System.Text.StringBuilder("UnityAnalytics.CustomEvent " + customEventName);
            if (eventData != null)
            {
                foreach (KeyValuePair<string, object> entry in eventData)
                {
                    text.Append(" ").Append(entry.Key).Append("=").Append(entry.Value);
                }
            }
            Debug.Log(text.ToString());
        }
    }
}
