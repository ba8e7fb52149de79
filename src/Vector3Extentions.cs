using UnityEngine;

/// <summary>
/// Corrections for screens whose aspect ratio differs from the reference one, keeping the height
/// fixed.
/// </summary>
public static class Vector3Extentions
{
	/// <summary>
	/// Scales x by the current width/height ratio over refRatio; y and z are kept. On a 768x1024
	/// reference (0.75) a 3:4 screen leaves v unchanged and a wider screen spreads x out.
	/// </summary>
	public static Vector3 CorrectByScreenRatioFixedHeight(Vector3 v, float refRatio)
	{
		float screenRatio = (float)Screen.width / (float)Screen.height;
		return new Vector3(v.x * screenRatio / refRatio, v.y, v.z);
	}

	/// <summary>
	/// Same as above with the reference ratio given as a reference screen size.
	/// </summary>
	public static Vector3 CorrectByScreenRatioFixedHeight(this Vector3 v, Vector2 refScreen)
	{
		return CorrectByScreenRatioFixedHeight(v, refScreen.x / refScreen.y);
	}
}
