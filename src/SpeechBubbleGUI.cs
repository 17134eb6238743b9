using UnityEngine;

/// <summary>
/// A bubble with a character's line. It goes away after a time that grows with the text.
/// </summary>
public class SpeechBubbleGUI : MonoBehaviour
{
	public enum Type
	{
		Speak,
		Think
	}

	private const float MIN_TIME = 2f;
	private const float TIME_PER_CHAR = 0.05f;

	public string text = string.Empty;
	public Type type;

	private float _age;

	public void Update()
	{
		_age += Time.deltaTime;
		if (_age >= MIN_TIME + TIME_PER_CHAR * text.Length)
			Destroy(gameObject);
	}

	/// <summary>
	/// Destroys every shown bubble at once.
	/// </summary>
	public static void DestroyAllImmidiate()
	{
		foreach (SpeechBubbleGUI b in FindObjectsOfType<SpeechBubbleGUI>())
			DestroyImmediate(b.gameObject);
	}
}
