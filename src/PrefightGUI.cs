using UnityEngine;

/// <summary>
/// The window before a fight.
/// </summary>
public class PrefightGUI : GUIWindow
{
	/// <summary>
	/// The fight starts by itself when the Twitch vote ends.
	/// </summary>
	public bool twitch_auto_start;
}
