/*
 * Clicking opens the URL stored in AndroidLink with Application.OpenURL.
 */
using UnityEngine;

public class AdButton : MonoBehaviour 
{
	public string iOSLink;
	public string AndroidLink;
	public string WPLink;
	public string Win8Link;
	
	void Start () 
	{
	}
	
	void OnClick()
	{
		Application.OpenURL (AndroidLink);
	}
}
