using UnityEngine;

public class GfxCore
{
	/// <summary>
	/// The camera's shift within a pixel: none, the camera stays on whole pixels.
	/// </summary>
	public static float GetSubpixelShift()
	{
		return 0f;
	}
}
