using UnityEngine;

/// <summary>
/// The game itself, on scene1's main camera. Awake creates the game's parts and joins them; Start
/// tells the preloader and starts the chapter's music.
/// </summary>
public class MainGame : MonoBehaviour {
	public static MainGame me;
	public static GameSave save;
	public static bool interaction_enabled = true;
	public static string single_interaction_zone = null;
	public static bool is_running = true;
	public static bool paused = false;

	public GUIElements gui_elements;
	public UIRoot ui_root;
	public Music music;
	public GameObject highlight_plane;

	public void Awake() {
		me = this;
		save = new GameSave();
		save.ch.char_gfx = CharacterGfx.Create("hero/hero");
		save.ch.perks.InitPerkSystem();

		ui_root = new GameObject("UI Root", typeof(UIRoot)).GetComponent<UIRoot>();
		gui_elements = Instantiate(Resources.Load<GUIElements>("gui")) as GUIElements;
		gui_elements.transform.parent = ui_root.transform;
		music = Instantiate(Resources.Load<Music>("music")) as Music;
		highlight_plane = new GameObject("highlight plane");
		(Instantiate(Resources.Load<ScreenFreeze>("screen_freeze")) as ScreenFreeze).Init();
		new GameObject("Twitch", typeof(TwitchGameEngine)).GetComponent<TwitchGameEngine>().Init();
		if (TwitchMainScript.CHAT_BOT) new GameObject("Twitch chat", typeof(TwitchMainScript));
		Debug.Log("Main game is up");
	}

	public void Start() {
		Preloader.OnMainGameLoaded();
		Sound.UpdateMainMusic();
	}

	public void ExecuteLua(string lua) {
		var script = new GameScript();
		script.FromString(lua);
		script.Execute();
	}

	/// <summary>
	/// Leaves the movie mode: the game runs again with interaction on, in the scene given.
	/// </summary>
	public void ReturnFromMovie(string scene) {
		is_running = true;
		interaction_enabled = true;
		LoadingScreen.LoadScene(scene, LoadingScreen.FadeType.NoFade);
	}
}
