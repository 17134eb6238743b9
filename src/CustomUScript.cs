using UnityEngine;

/// <summary>
/// uScript MonoBehaviour subclass with extra fields for custom script trigger.
/// </summary>
public class CustomUScript : MonoBehaviour
{
	public bool started;
	public string script_name;

	/// <summary>
	/// For "Intro" this builds a GameObject "_uS: Intro" and adds a component named
	/// "Intro_Component".
	/// </summary>
	public static CustomUScript Create( string script_name ) {
		GameObject go = new GameObject("_uS: " + script_name);
		CustomUScript csc = go.AddComponent<CustomUScript>();
		csc.script_name = script_name;

		// Add uScript;
		go.AddComponent(script_name + "_Component");

		// If you want to tell the Start node not to fire on the first frame (when you want to
		// manually fire it before the first call to update, then set the "started" field here.
		csc.started = true;

		return csc;
	}
	
	public void TerminateMe() {
		enabled = false;
		NGUITools.Destroy(gameObject);
		GameScriptStatic.OnuScriptStopped(script_name);
	}
	
	public void ForceStart()
	{
		started = true;
	}
}
