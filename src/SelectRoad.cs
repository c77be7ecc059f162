using UnityEngine;

/// <summary>
/// Road selection screen.
/// </summary>
public class SelectRoad : MonoBehaviour
{
	/// <summary>
	/// The scores that open roads 1 to 3.
	/// </summary>
	public static float[] highScore = Common.scoreLevel;
}
