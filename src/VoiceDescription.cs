using UnityEngine;

/// <summary>
/// Describes voice clips to play for a character
/// </summary>
public class VoiceDescription : ScriptableObject {

	public enum VoiceSaying
	{
		Yes, No, Question, Statement
	}

	// Yes or no
	public AudioClip yes;
	public AudioClip no;

	// Statement or question
	public AudioClip[] question;
	public AudioClip[] statement;

	// default volume of voice
	public float volume = 1.6f;

	/// <summary>
	/// a must be non-empty. NGUITools.RandomRange includes both ends, so every index from 0 to
	/// Length-1 can be picked.
	/// </summary>
	public static AudioClip GetRandomAudio(ref AudioClip[] a)
	{
		return a[NGUITools.RandomRange(0, a.Length-1)];
	}
}
