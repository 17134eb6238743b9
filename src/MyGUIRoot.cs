/*
 * Static access to the screen's width and height in pixels.
 */
using UnityEngine;

public class MyGUIRoot
{
	public static int GetScreenW()
	{
		return Screen.width;
	}

	public static int GetScreenH()
	{
		return Screen.height;
	}
}
