// The short example that plays the engine's part: the preloader scene's object, a frame, scene1's root
// (the main camera with the game on it), then frames. The game's own code does the rest.
using UnityEngine;

public static class Program
{
	public static int Main()
	{
		new GameObject("Preloader", typeof(Preloader));
		PlayerLoop.Step(0.02f);
		Debug.Log("Level loading: " + Application.loadedLevelName);
		new GameObject("Main Camera", typeof(Camera), typeof(MainGame));
		for (int i = 0; i < 50; i++)
			PlayerLoop.Step(0.02f);
		Debug.Log("Music playing: " + (Music.me.music_main.isPlaying ? Music.me.music_main.clip.name : "none"));
		return 0;
	}
}
