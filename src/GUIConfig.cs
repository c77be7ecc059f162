using UnityEngine;

/// <summary>
/// The screen's scale against the 800x1280 layout the screens are drawn for.
/// </summary>
public class GUIConfig
{
	public static float scalingX = (float)Screen.width / 800;
	public static float scalingY = (float)Screen.height / 1280;

	public static void GetGUIConfig()
	{
		scalingX = (float)Screen.width / 800;
		scalingY = (float)Screen.height / 1280;
	}
}
