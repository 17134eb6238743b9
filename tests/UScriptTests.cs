/*
 * Exercises uScript nodes: custom events routed by payload type, engine lifecycle and visibility
 * events, the animator controller, the black screen, the resource modifier, and the character
 * rotate, mirror and destroy nodes. Handlers append short strings to a list, so one assertion
 * checks both the order and the payloads.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[Collection("world")]
public class UScriptTests
{
	/// <summary>
	/// Adds one custom-event node per payload type, each recording its kind and one payload part,
	/// so the list shows which node fired.
	/// </summary>
	static List<string> Fired(GameObject go)
	{
		var f = new List<string>();
		go.AddComponent<uScript_CustomEventString>().OnCustomEventString += (s, a) => f.Add("S:" + a.EventName + ":" + a.EventData + ":" + a.Sender.name);
		go.AddComponent<uScript_CustomEventVector2>().OnCustomEventVector2 += (s, a) => f.Add("V2:" + a.EventData.x);
		go.AddComponent<uScript_CustomEventVector3>().OnCustomEventVector3 += (s, a) => f.Add("V3:" + a.EventData.z);
		go.AddComponent<uScript_CustomEventVector4>().OnCustomEventVector4 += (s, a) => f.Add("V4:" + a.EventData.w);
		return f;
	}

	[Fact]
	public void Custom_event_fires_only_the_node_of_its_payload_type()
	{
		var go = new GameObject("us graph");
		var f = Fired(go);
		int errs = World.errors.Count;
		uScriptCustomEvent.BroadcastCustomEvent("e", "text", go);
		uScriptCustomEvent.BroadcastCustomEvent("e", new Vector2(2, 0), go);
		uScriptCustomEvent.BroadcastCustomEvent("e", new Vector3(0, 0, 3), go);
		uScriptCustomEvent.BroadcastCustomEvent("e", new Vector4(0, 0, 0, 4), go);
		// A null payload fires no node and logs no error.
		uScriptCustomEvent.BroadcastCustomEvent("e", null, go);
		Object.Destroy(go);
		PlayerLoop.Step(0.02f);
		Assert.Equal(new[] { "S:e:text:us graph", "V2:2", "V3:3", "V4:4" }, f);
		Assert.Equal(errs, World.errors.Count);
	}

	[Fact]
	public void Engine_events_fire_gui_update_enable_disable_destroy_and_visibility()
	{
		var upd = new GameObject("us update");
		var f = new List<string>();
		upd.AddComponent<uScript_GUI>().OnGui += (s, a) => f.Add("gui:" + a.GUIChanged + ":" + a.FocusedControl);
		var u = upd.AddComponent<uScript_Update>();
		u.OnUpdate += (s, a) => f.Add("u");
		u.OnLateUpdate += (s, a) => f.Add("l");
		u.OnFixedUpdate += (s, a) => f.Add("fx");
		// GUI state is set before the step and reset right after, so other tests do not see it.
		GUI.changed = true;
		GUI.FocusControl("name field");
		PlayerLoop.Step(0.02f);
		GUI.changed = false;
		GUI.FocusControl("");
		// One step fires Update, LateUpdate and FixedUpdate, then the GUI event, in that order.
		Assert.Equal(new[] { "u", "l", "fx", "gui:True:name field" }, f);
		Object.Destroy(upd);
		PlayerLoop.Step(0.02f);
		f.Clear();
		// The renderer is seen at the end of the frame it is made in; unseen at the end of the frame
		// its object is hidden or it is disabled in, and when it is destroyed.
		var go = new GameObject("us events");
		var o = go.AddComponent<uScript_GameObject>();
		o.EnableEvent += (s, a) => f.Add("en");
		o.DisableEvent += (s, a) => f.Add("dis");
		o.DestroyEvent += (s, a) => f.Add("des");
		var v = go.AddComponent<uScript_Visibility>();
		v.BecameVisible += (s, a) => f.Add("vis");
		v.BecameInvisible += (s, a) => f.Add("invis");
		var rnd = go.AddComponent<SpriteRenderer>();
		PlayerLoop.Step(0.02f);
		go.SetActive(false);
		PlayerLoop.Step(0.02f);
		go.SetActive(true);
		PlayerLoop.Step(0.02f);
		rnd.enabled = false;
		PlayerLoop.Step(0.02f);
		rnd.enabled = true;
		PlayerLoop.Step(0.02f);
		Object.Destroy(go);
		PlayerLoop.Step(0.02f);
		// No "en" is recorded at creation; the first comes from reactivation, and destroying fires
		// "dis" before "des".
		Assert.Equal(new[] { "vis", "dis", "invis", "en", "vis", "invis", "vis", "invis", "dis", "des" }, f);
	}

	[Fact]
	public void Animation_controller_sets_the_animator_and_fires_event_on_animation_event()
	{
		var door = new GameObject("door", typeof(Animator));
		var node = new uScriptAct_AnimationController();
		int events = 0;
		node.Event += (s, a) => events++;
		// Int sets the integer parameter, and Trigger makes GetBool return true; no event fires
		// until the object gets the OnAnimationEvent message.
		node.In("door", uScriptAct_AnimationController.SetWhat.Int, "state", 2);
		node.In("door", uScriptAct_AnimationController.SetWhat.Trigger, "open", 0);
		var anim = door.GetComponent<Animator>();
		Assert.Equal(2, anim.GetInteger("state"));
		Assert.True(anim.GetBool("open"));
		Assert.Equal(0, events);
		door.SendMessage("OnAnimationEvent");
		Assert.Equal(1, events);

		Object.DestroyImmediate(anim);
		// Missing animators and missing objects log errors instead of throwing.
		node.In("door", uScriptAct_AnimationController.SetWhat.Int, "state", 3);
		node.In("no such door", uScriptAct_AnimationController.SetWhat.Int, "state", 3);
		Object.Destroy(door);
		PlayerLoop.Step(0.02f);
		Assert.Contains("Animator for object door not found", World.errors);
		Assert.Contains("Game object 'no such door' not found.", World.errors);
	}

	[Fact]
	public void Black_screen_shows_localized_text_then_max_dark_then_out()
	{
		var bs = MainGame.me.gui_elements.black_screen;
		var node = new uScriptAct_BlackScreen();
		var f = new List<string>();
		node.MaxDark += (s, a) => f.Add("dark:" + bs.txt_label.text);
		node.Out += (s, a) => f.Add("out");
		node.In("black_next_day");
		// MaxDark fires between 0.4 and 0.6 s, with the label already showing the localized text
		// of the key.
		World.Run(0.4f);
		Assert.Empty(f);
		World.Run(0.2f);
		Assert.Equal(new[] { "dark:Next day" }, f);
		// By 3.2 s, Out has fired and the black screen is hidden.
		World.Run(2.6f);
		Assert.Equal(new[] { "dark:Next day", "out" }, f);
		Assert.False(bs.gameObject.activeSelf);
	}

	[Fact]
	public void Char_res_modify_adds_subtracts_sets_and_redraws_hud()
	{
		var res = MainGame.save.ch.char_res;
		MainGame.save.ch.char_res = new GameRes();
		MainGame.save.ch.char_res.Set("_money", 10);
		int errs = World.errors.Count;
		try
		{
			// Each entry is name, operator (+=, -= or =) and number, with spaces trimmed. _hp
			// starts at 0 and becomes -2, and "_stm-=-2" gives 2. Malformed entries are logged in
			// order and skipped.
			new uScriptAct_CharResModify().In(new[] { "_money+=5", " _hp -= 2 ", "_mood=40", "_stm-=-2", "bad", "a==1", "=1" });
			Assert.Equal("[GameRes: _money=15, _hp=-2, _mood=40, _stm=2]", MainGame.save.ch.char_res.ToString());
			Assert.Equal(new[] { "Wrong param modifier: bad", "Wrong param modifier: a==1", "Wrong param modifier: =1" }, World.errors.GetRange(errs, World.errors.Count - errs));
			// The HUD labels are redrawn from the new values.
			Assert.Equal("15", MainGame.me.gui_elements.hud.GetGameDropDescription("_money").label.text);
			Assert.Equal("40", MainGame.me.gui_elements.hud.GetGameDropDescription("_mood").label.text);
		}
		finally
		{
			MainGame.save.ch.char_res = res;
			// After restoring the bag, the HUD is redrawn so it no longer shows this test's
			// values.
			MainGame.me.gui_elements.hud.Redraw();
		}
	}

	[Fact]
	public void Character_nodes_rotate_mirror_and_destroy()
	{
		var ch = CharacterGfx.Create("us char");
		var rot = new uScriptAct_CharRotate();
		// Side Left mirrors the character (negative x scale); a call with no side keeps the facing
		// from the call before, both after Left and after Right.
		rot.In(ch, uScriptAct_CharacterSay.Side.Left);
		Assert.True(ch.transform.localScale.x < 0);
		rot.In(ch);
		Assert.True(ch.transform.localScale.x < 0);
		rot.In(ch, uScriptAct_CharacterSay.Side.Right);
		rot.In(ch);
		Assert.True(ch.transform.localScale.x > 0);
		// A null character logs an error instead of throwing.
		rot.In(null);
		Assert.Contains("Character is null", World.errors);

		new uScriptAct_CharacterMirror().In(ch, true);
		Assert.True(ch.transform.localScale.x < 0);
		new uScriptAct_CharacterMirror().In(ch, false);
		Assert.True(ch.transform.localScale.x > 0);

		new uScriptAct_CharacterDestroy().In(ch);
		// The character is gone one step after the destroy node runs.
		PlayerLoop.Step(0.02f);
		Assert.True(ch == null);
		Assert.Null(GameObject.Find("us char"));
	}
}
