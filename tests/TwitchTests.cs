/*
 * Covers the Twitch link: actions and votes sent to the game, goal progress sent from it, engine
 * init retitling the window through user32, the hashtag registry, and the GUI tag label. Chat
 * output is read line by line from World.chat. WithEngine sets a new engine up as me and restores
 * the old one afterwards.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using UnityEngine;
using Xunit;
using Vote = TwitchVotingVisualizer.VoteStruct;

[Collection("world")]
public class TwitchTests
{
	/// <summary>
	/// A Windows API call that reads a window's title into the buffer.
	/// </summary>
	[DllImport("user32.dll")]
	static extern int GetWindowText(IntPtr hwnd, StringBuilder buf, int max);

	static string Title()
	{
		// The title is read into a 256-character buffer; a longer title is cut off.
		var sb = new StringBuilder(256);
		GetWindowText(TwitchGameEngine.FindWindow(null, null), sb, sb.Capacity);
		return sb.ToString();
	}

	/// <summary>Runs the body with a fresh engine as me, then restores the world's engine.</summary>
	static void WithEngine(Action<TwitchGameEngine> body)
	{
		var old = TwitchGameEngine.me;
		var go = new GameObject("Twitch test", typeof(TwitchGameEngine));
		try { body(go.GetComponent<TwitchGameEngine>()); }
		finally { TwitchGameEngine.me = old; UnityEngine.Object.DestroyImmediate(go); }
	}

	[Fact]
	public void SendAction_stores_the_action_fills_votes_and_tells_the_chat()
	{
		var ex = new TwitchDataExchangeToGame();
		// Tags and vote counts are copied in list order, and the chat line reports "start fight"
		// for the "prefight" tag.
		ex.SendAction("prefight", new List<Vote> { new Vote { tag = "prefight", votes = 5 }, new Vote { tag = "sleep", votes = 2 } });
		Assert.Equal("prefight", ex.action.tag);
		Assert.Equal(new[] { "prefight", "sleep" }, ex.tags);
		Assert.Equal(new[] { 5, 2 }, ex.votes);
		string line;	// lines of other tests' actions may come first
		// A null line means the chat ran out before the expected result appeared.
		do line = World.chat.ReadLine(); while (line != null && line != "Vote finished. Result: start fight");
		Assert.NotNull(line);

		int id = ex.action.id;
		// An action sent without votes gets a new id and empty tags and votes.
		ex.SendAction("sleep");
		Assert.NotEqual(id, ex.action.id);
		Assert.Empty(ex.tags);
		Assert.Empty(ex.votes);
		Assert.Equal("Vote finished. Result: sleep", World.chat.ReadLine());
	}

	[Fact]
	public void GetAction_hands_out_each_action_once()
	{
		var ex = new TwitchDataExchangeToGame();
		ex.SendAction("gym");
		Assert.Equal("gym", ex.GetAction().tag);
		Assert.Null(ex.GetAction());
		// A second exchange holding the same action object also gets null, so the handed-out mark
		// goes with the action itself.
		Assert.Null(new TwitchDataExchangeToGame { action = ex.action }.GetAction());
		// Sending the same tag again makes a new action that is handed out once more.
		ex.SendAction("gym");
		Assert.Equal("gym", ex.GetAction().tag);
		Assert.Null(ex.GetAction());
	}

	[Fact]
	public void Goal_progress_is_the_furthest_completed_goal()
	{
		var ex = new TwitchDataExchangeFromGame();
		Assert.Equal(0f, ex.GetGoalProgress());
		ex.goals.Add(new GoalState { goal_id = 1, state = GoalState.State.Completed });
		ex.goals.Add(new GoalState { goal_id = 2 });
		// With goal 1 completed and goal 2 not, progress is 0.4; once goal 2 is completed, it is
		// 0.75.
		Assert.Equal(0.4f, ex.GetGoalProgress(), 5);
		ex.goals[1].state = GoalState.State.Completed;
		Assert.Equal(0.75f, ex.GetGoalProgress(), 5);
	}

	[Fact]
	public void Engine_init_retitles_the_window_and_lists_hashtags()
	{
		IntPtr window = TwitchGameEngine.FindWindow(null, null);
		try
		{
			// The title is blanked first so the check sees what Init writes; finally blanks it
			// again.
			TwitchGameEngine.SetWindowText(window, "");
			WithEngine(e =>
			{
				e.Init();
				Assert.Same(e, TwitchGameEngine.me);
				string title = Title();
				Assert.EndsWith(" - Game", title);
				Assert.True(title.Length > " - Game".Length);
				TwitchGameEngine.RenameWindowTo("other");	// the fixed title no longer finds the window
				Assert.Equal(title, Title());
				TwitchGameEngine.AddHtag("fight", () => { });
				TwitchGameEngine.AddSkillHashtag("punch", null);
				// Plain and skill hashtags share one list, joined with ", " in the order they were
				// added.
				Assert.Equal("fight, punch", e.GetAllHTagsList());
			});
		}
		finally { TwitchGameEngine.SetWindowText(window, ""); }
	}

	[Fact]
	public void Duplicate_hashtags_keep_the_first_or_throw()
	{
		WithEngine(e =>
		{
			TwitchGameEngine.me = e;
			string hit = null;
			TwitchGameEngine.AddHtag("fight", () => hit = "first");
			TwitchGameEngine.AddHtag("fight", () => hit = "second");
			// A duplicate AddHtag logs an error and keeps the first handler.
			Assert.Contains("duplicate hashtag = fight", World.errors);
			// The private _htags dictionary is read by reflection to call the handler that was
			// kept.
			var htags = (Dictionary<string, GJCommons.VoidDelegate>)typeof(TwitchGameEngine)
				.GetField("_htags", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(e);
			htags["fight"]();
			Assert.Equal("first", hit);
			// A duplicate AddSkillHashtag throws ArgumentException, and the list is not changed.
			Assert.Throws<ArgumentException>(() => TwitchGameEngine.AddSkillHashtag("fight", null));
			Assert.Equal("fight", e.GetAllHTagsList());
		});
	}

	[Fact]
	public void GUI_tag_shows_the_hashtag_and_hides()
	{
		var go = new GameObject("Tag", typeof(UILabel), typeof(TwitchGUITag));
		var tag = go.GetComponent<TwitchGUITag>();
		var label = go.GetComponent<UILabel>();
		// SetTag shows the tag with a leading '#' but stores it without one; SetVis turns the
		// label on and off.
		tag.SetTag("fight");
		Assert.Equal("#fight", label.text);
		Assert.Equal("fight", tag.htag);
		tag.SetVis(false);
		Assert.False(label.enabled);
		tag.SetVis(true);
		Assert.True(label.enabled);
		UnityEngine.Object.DestroyImmediate(go);
	}
}
