/*
 * Keeps a table of hashtags mapped to callbacks, plus helpers that turn a tag or zone name into a
 * simulated click on scene graphics. It also fills the status text in from_game and retitles the
 * game window through Win32 calls. The static helpers reach _htags through me, which Init sets, so
 * Init must run before them.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using UnityEngine;
using System.Runtime.InteropServices;

public class TwitchGameEngine : MonoBehaviour
{
	/// <summary>
	/// Win32 imports, which are available only on Windows.
	/// </summary>
	[DllImport("user32.dll", SetLastError = true)]
	public static extern bool SetWindowText(IntPtr hwnd, string lpString);

	[DllImport("User32.Dll")]
	public static extern IntPtr FindWindow(string className, string windowName);

	public enum GlobalGameState
	{
		NoInteraction,
		VotingForAction,
		VotingForMultiAnswer,
	}

	public enum GlobalEvent
	{
		ScriptStarted,
		ScriptFinished,
		MultiAnswer,
		MultiAnswerClosed,
		SceneLoaded,
		ActionStarted,
		ActionStopped,
		MapOpened,
		MapClosed,
		TravelDialogOpened,
		PictureDialogCanceled,
		BigDialogOpened,
		BigDialogClosed,
		PictureDialogOpened,
		AskSignUpOpened,
	}

    private const float TWITCH_VOTE_ZONE_TIME = 30;
	private const float PREVOTE_TIME = 2;
	private const string SEND_DATA_URL = "";
	private const string VOTE_URL = "";

	private List<TwitchHashTag> _tags = new List<TwitchHashTag>();
	private Dictionary<string, GJCommons.VoidDelegate> _htags = new Dictionary<string, GJCommons.VoidDelegate>();

	public TwitchDataExchangeToGame to_game = new TwitchDataExchangeToGame();
	public TwitchDataExchangeFromGame from_game = new TwitchDataExchangeFromGame();

	private bool _do_deserialize = true;

	[NonSerialized] 
	public GlobalGameState state = GlobalGameState.NoInteraction;
	private bool _show_scene_tags = true;

	public static bool vote_can_start = false;
	private float _t = 0;
	private float _t2 = 0;
	private bool _just_canceled = false;

	private bool _preparing_voting = false;
	private float _prevote_timer = 0;

	public static TwitchGameEngine me = null;

	public void Init()
	{
		me = this;
		RenameWindowTo("Punch Club - Game");
	}

	public static void RenameWindowTo(string name)
	{
		// FindWindow matches the exact fixed title and returns IntPtr.Zero when no window has it.
		// SetWindowText's result is not checked.
		IntPtr hWnd = FindWindow(null, "Punch Club");
		SetWindowText(hWnd, name);
	}

	private static bool IsMultianswer()
	{
		// True when a script is running or a named uscript is set, and the multi-answer bubble is
		// visible.
		return (GameScript.IsAnyScriptRunning() || !string.IsNullOrEmpty(GameScriptStatic.cur_uscript)) && SpeechBubbleMultiAnswer.visible;
	}

	public void Update()
	{
	}

	private static bool TryProcessZone(string ttag)
	{
		Debug.Log("TryProcessZone: " + ttag);
		if (DynamicScene.me == null)
			return false;
		// The true argument includes inactive placeholders.
		TwitchHashTagPlaceholder[] tags = DynamicScene.me.gameObject.GetComponentsInChildren<TwitchHashTagPlaceholder>(true);
		foreach (TwitchHashTagPlaceholder tp in tags)
		{
			if (tp.htag != ttag)
				continue;
			// Looks upward from the placeholder, then directly on its parent. A placeholder with
			// no graphic is skipped and the search goes on.
			GameAnimationGfx zg = tp.gameObject.GetComponentInParent<GameAnimationGfx>();
			if (zg == null && tp.transform.parent != null)
				zg = tp.transform.parent.GetComponent<GameAnimationGfx>();
			Debug.Log("Found " + ttag + ", zg = " + (zg == null ? "NULL" : zg.name), zg);
			
			if (zg == null)
			{
				Debug.Log("ZG is null", tp);
				continue;
			}

			// The first matching placeholder with a graphic gets a simulated click.
			zg.OnMouseDown();
			return true;
		}
		return false;
	}

	private static bool TryProcessZoneByName(string zname)
	{
		SceneZoneGfx[] gs = DynamicScene.me.gameObject.GetComponentsInChildren<SceneZoneGfx>(true);
		foreach (SceneZoneGfx zg in gs)
		{
			// Matches by GameObject name. The first match that carries a GameAnimationGfx is
			// clicked.
			if (zg.name != zname)
				continue;
			GameAnimationGfx gfx = zg.gameObject.GetComponent<GameAnimationGfx>();
			Debug.Log("Found " + gfx);
			if (gfx == null)
				continue;
			gfx.OnMouseDown();
			return true;
		}
		return false;
	}

	private void PrepareTwitchProcessName()
	{
		// Cleared first, so each early return leaves either empty text or the text set just before
		// it.
		from_game.SetCurrentProcess(string.Empty);

		if (MainGame.me == null || MainGame.save == null || MainGame.save.ch == null || MainGame.save.ch.char_gfx == null)
			return;

		// Both an open fight without the prefight screen and a prefight set to auto-start report
		// "Fighting...".
		if (MainGame.me.gui_elements.fight_scene.IsShown() && ! MainGame.me.gui_elements.prefight.IsShown())
		{
			from_game.SetCurrentProcess("Fighting...");
			return;
		}
		if (MainGame.me.gui_elements.prefight.IsShown() && MainGame.me.gui_elements.prefight.twitch_auto_start)
		{
			from_game.SetCurrentProcess("Fighting...");
			return;
		}

        // pic dialog - manual only
        if (MainGame.me.gui_elements.pic_dialog.IsShown() && MainGame.me.gui_elements.pic_dialog.btn_2.gameObject.activeSelf)
        {
            return;
        }

		// Since && binds tighter than ||, this reads: action in progress, or walking, or
		// (interaction disabled and no multi-answer).
		if (MainGame.save.ch.char_gfx.IsActionInProgress() || MainGame.save.ch.char_gfx.IsWalking() || !MainGame.interaction_enabled && ! IsMultianswer())
		{
			from_game.SetCurrentProcess("...");
			return;
		}
		// A running script also shows "..." unless a multi-answer is open. Every other case leaves
		// the text empty.
		if (GameScript.IsAnyScriptRunning() && ! IsMultianswer())
		{
			from_game.SetCurrentProcess("...");
			return;
		}
	}

	public static void ShowHUDTags(bool show)
	{
	}

	private static void ShowGUITagsOfObject(GameObject go, bool show)
	{
		TwitchGUITag[] tags = go.GetComponentsInChildren<TwitchGUITag>(true);
		foreach (TwitchGUITag tag in tags)
		{
			UIButton btn = tag.GetComponentInParent<UIButton>();
			// A tag shows only when requested and when its parent is active in the hierarchy.
			bool tshow = show && tag.transform.parent.gameObject.activeInHierarchy;
			// Disabled buttons hide their tag, except inside the object named "HUD Left".
			if (go.name != "HUD Left" && btn != null && btn.state == UIButtonColor.State.Disabled)
			{
				// hack
				tshow = false;
			}
			tag.GetComponent<UILabel>().enabled = tshow;
			if (!tshow)
				continue;
			// Each htag is registered once, so the first visible tag with a button wins. Its
			// callback runs every onClick delegate of that button.
			if (!me._htags.ContainsKey(tag.htag) && btn != null)
			{
				Log("Add GUI Hashtag #" + tag.htag, tag.gameObject);
				me._htags.Add(tag.htag, delegate() {
					foreach (EventDelegate e in btn.onClick)
						e.Execute();
				});
			}
		}
	}

	private static void SendDataToServer()
	{
	}

	public void EmulateTwitchAction(string act, List<string> tags, List<int> votes)
	{

	}

	public static void OnGlobalEvent(GlobalEvent e)
	{
	}

	public static void AddHtag(string id, GJCommons.VoidDelegate dlg)
	{
		Log("AddHtag " + id);
		// A duplicate id is logged and ignored, and the first callback is kept.
		if (me._htags.ContainsKey(id))
		{
			Debug.LogError("duplicate hashtag = " + id);
			return;
		}
		me._htags.Add(id, dlg);
	}

	public static void ManagerRevote()
	{
		
	}

	private void StartVoting()
	{
		
	}

	private void ReallyStartVote()
	{
	}

	public static void ClearHashTags()
	{
		
	}

	public static void OnHashtagAdded(string tag, GJCommons.VoidDelegate dlg = null)
	{
		
	}

	public static void DisplayHashtag(string tag, Vector3 pos, GJCommons.VoidDelegate dlg = null)
	{
	}

	public static void AddSkillHashtag(string tag, SkillItemGUI si)
	{
		Log("AddSkillHashtag #" + tag);
		// There is no duplicate check here, so Dictionary.Add throws ArgumentException if the tag
		// is already registered.
		me._htags.Add(tag, delegate() {
		});
	}

	public static void Log(string s, GameObject go = null)
	{
		// Passing a GameObject links the log entry to that object in the Unity console.
		if (go != null)
			Debug.Log("<color=cyan>TwitchLog</color> " + s, go);
		else
			Debug.Log("<color=cyan>TwitchLog</color> " + s);
	}

	public static void CancelAnyVoting(bool force_cancel = false)
	{

	}

	public string GetAllHTagsList()
	{
		// Builds a comma-separated key list, such as "a, b". An empty table gives an empty string.
		string s = string.Empty;
		foreach (KeyValuePair<string, GJCommons.VoidDelegate> kvp in _htags)
		{
			if (s.Length > 0)
				s += ", ";
			s += kvp.Key;
		}
		return s;
	}

	private static float _map_opened_time = 0;
	private static bool _map_opened = false;

	public static bool ButtonTimer(float time, SimpleButton btn)
	{
		return false;
	}

	public static void StartPrefightVoting()
	{
	}

	public static void OnSingleInteraction(string zone_name)
	{
		
	}

	public static void DoMultiAnswerVote()
	{
		// Goes through the instance held in me, so Init must have run first.
		me.StartVoting();
	}
}
