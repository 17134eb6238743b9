using UnityEngine;

/// <summary>
/// A hashtag that Twitch viewers vote with.
/// </summary>
public class TwitchHashTag : MonoBehaviour
{
	/// <summary>
	/// The tag without its leading "#".
	/// </summary>
	public string htag;
}
