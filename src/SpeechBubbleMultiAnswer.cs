using UnityEngine;

/// <summary>
/// The bubble offering the player several answers.
/// </summary>
public class SpeechBubbleMultiAnswer : MonoBehaviour
{
	/// <summary>
	/// True while the bubble is shown.
	/// </summary>
	public static bool visible = false;
}
