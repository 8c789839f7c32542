using UnityEngine;
using UnityEngine.Cloud.Analytics;

public class UnityAnalyticsIntegration : MonoBehaviour {
	
	void Start () {
		// Initiate the Unity Analytics service with the generated project identifier. 
		UnityAnalytics.StartSDK ("YOUR_UNITY_ANALYTICS_PROJECT_ID");
	}
}
