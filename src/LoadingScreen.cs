using UnityEngine;

public class LoadingScreen
{
	public enum FadeType
	{
		NoFade,
	}

	/// <summary>
	/// Destroys the current scene object and makes the new one, named after the scene, with
	/// DynamicScene and SceneRoot on it. Scenes are not written, so it holds nothing else.
	/// </summary>
	public static void LoadScene(string name, FadeType fade)
	{
		if (DynamicScene.me != null)
			Object.Destroy(DynamicScene.me.gameObject);

		new GameObject(name, typeof(DynamicScene), typeof(SceneRoot));
		MainGame.save.cur_scene = name;
	}
}
