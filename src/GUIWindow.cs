using UnityEngine;

/// <summary>
/// A window of the GUI: shown while its object is active.
/// </summary>
public class GUIWindow : MonoBehaviour
{
	public bool IsShown()
	{
		return gameObject.activeSelf;
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
