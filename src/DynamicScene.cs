using UnityEngine;

/// <summary>
/// The loaded scene's object.
/// </summary>
public class DynamicScene : MonoBehaviour
{
	public static DynamicScene me;

	/// <summary>
	/// Fired once when the next scene wakes (in its Start, the frame after it is loaded), then
	/// cleared.
	/// </summary>
	public static GJCommons.VoidDelegate on_awaken;

	public void Awake()
	{
		me = this;
	}

	public void Start()
	{
		// Cleared before firing, so callbacks added while firing wait for the next scene.
		GJCommons.VoidDelegate cb = on_awaken;
		on_awaken = null;
		if (cb != null)
			cb();
	}
}
