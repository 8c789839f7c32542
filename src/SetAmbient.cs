/*
 * Brightens the scene's ambient light to 1.5 times its current value, once at start.
 */
using UnityEngine;

[AddComponentMenu("Tests/SetAmbient")]
public class SetAmbient : MonoBehaviour {
	public Color ambient;

	protected void Start()
	{
		RenderSettings.ambientLight *= 1.5f;
	}
}
