/*
 * Covers the gym trainer, map zones, custom uScript graphs, skipping the prologue, and the Steam
 * hooks. GymSceneTests builds its scene in the constructor and undoes it in Dispose: it destroys
 * the trainer and the pathfinder and returns the player to the scene and position captured by the
 * field initializers. SceneTests put back any global state they change (money, interaction, the
 * skip button, the Steam manager) in finally blocks.
 */
using System;
using System.Linq;
using Steamworks;
using UnityEngine;
using Xunit;

/// <summary>The gym with its trainer: node "def_tr" at (100,100), zone "bench" with a TrainerNode 150 to the right.</summary>
[Collection("world")]
public class GymSceneTests : IDisposable
{
	/// <summary>
	/// Field initializers run before the constructor body loads "gym", so these hold the scene and
	/// position from before.
	/// </summary>
	readonly string scene = MainGame.save.cur_scene;
	readonly Transform player = MainGame.save.ch.char_gfx.transform;
	readonly Vector3 player_pos = MainGame.save.ch.char_gfx.transform.position;
	/// <summary>
	/// The pathfinder exists before the trainer is created, so the trainer's collider ends up in
	/// its obstacles.
	/// </summary>
	readonly AstarPath astar = new GameObject("astar", typeof(AstarPath)).GetComponent<AstarPath>();
	readonly CharacterGymTrainer tr;

	public GymSceneTests()
	{
		LoadingScreen.LoadScene("gym", LoadingScreen.FadeType.NoFade);
		// The trainer is created at this node's position.
		Child(DynamicScene.me.gameObject, "def_tr", new Vector3(100, 100, 0));
		var bench = Child(DynamicScene.me.gameObject, "bench", new Vector3(250, 100, 0));
		bench.AddComponent<SceneZoneGfx>().zone_name = "bench";
		// Side Left on bench's node leaves the trainer mirrored (negative x scale) once it
		// arrives.
		Child(bench, "node", new Vector3(250, 100, 0)).AddComponent<TrainerNode>().side = uScriptAct_CharacterSay.Side.Left;
		// "wall" has no TrainerNode, so sending the trainer there does nothing.
		Child(DynamicScene.me.gameObject, "wall", Vector3.zero).AddComponent<SceneZoneGfx>().zone_name = "wall";
		tr = CharacterGymTrainer.Create();
	}

	/// <summary>
	/// Parenting comes first and transform.position is a world position, so pos stays in world
	/// space whatever the parent's position.
	/// </summary>
	static GameObject Child(GameObject parent, string name, Vector3 pos)
	{
		var go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.position = pos;
		return go;
	}

	public void Dispose()
	{
		CharacterGymTrainer.DestroyMe();
		UnityEngine.Object.Destroy(astar.gameObject);
		World.Unload(scene, player_pos);
	}

	[Fact]
	public void Trainer_is_made_walks_to_the_zone_and_says_a_line()
	{
		var col = tr.gfx.GetComponentInChildren<BoxCollider2D>();
		Assert.Equal(new Vector3(100, 100, 0), tr.gfx.transform.position);
		// The trainer's collider is 76 by 50 on layer 17 and is listed in the pathfinder's
		// obstacles.
		Assert.Equal(new Vector2(76, 50), col.size);
		Assert.Equal(17, col.gameObject.layer);
		Assert.Contains(col, astar.obstacles);

		// A collider made after the trainer is in the obstacles by the end of the walk, so the
		// list is refreshed while the trainer walks.
		var later = new GameObject("later", typeof(BoxCollider2D)).GetComponent<BoxCollider2D>();
		CharacterGymTrainer.GoNearZone("bench");
		World.Run(1.2f);
		Assert.Equal(new Vector2(250, 100), (Vector2)tr.gfx.transform.position);
		Assert.True(tr.gfx.transform.localScale.x < 0);
		Assert.Contains(later, astar.obstacles);
		var lines = Enumerable.Range(1, 5).Select(i => GJL.L("roy_train_" + i)).ToList();
		// None of the five keys comes back as the raw key, so the lines are really localized
		// before the bubble text is matched.
		Assert.DoesNotContain(lines, l => l.StartsWith("roy_train"));
		var bubble = UnityEngine.Object.FindObjectsOfType<SpeechBubbleGUI>().Single(b => lines.Contains(b.text));
		UnityEngine.Object.Destroy(later.gameObject);

		var gfx = tr.gfx;
		// One step after DestroyMe, both the trainer graphics and its speech bubble are gone.
		CharacterGymTrainer.DestroyMe();
		PlayerLoop.Step(0.02f);
		Assert.True(gfx == null && bubble == null);
	}

	[Fact]
	public void Trainer_sent_elsewhere_before_arriving_turns_and_speaks_for_the_last_zone_only()
	{
		var rack = Child(DynamicScene.me.gameObject, "rack", new Vector3(100, 250, 0));
		rack.AddComponent<SceneZoneGfx>().zone_name = "rack";
		Child(rack, "node", new Vector3(100, 250, 0)).AddComponent<TrainerNode>().side = uScriptAct_CharacterSay.Side.Front;
		CharacterGymTrainer.GoNearZone("bench");
		World.Run(0.1f);
		// The second order, given 0.1 s into the first walk, wins: the trainer ends at rack, faces
		// Front without mirroring, and exactly one bubble appears, centred on the trainer's x.
		CharacterGymTrainer.GoNearZone("rack");
		World.Run(1.2f);
		Assert.Equal(new Vector2(100, 250), (Vector2)tr.gfx.transform.position);
		Assert.False(tr.gfx.transform.localScale.x < 0);
		var lines = Enumerable.Range(1, 5).Select(i => GJL.L("roy_train_" + i)).ToList();
		var bubble = UnityEngine.Object.FindObjectsOfType<SpeechBubbleGUI>().Single(b => lines.Contains(b.text));
		Assert.Equal(tr.gfx.transform.position.x, bubble.transform.position.x);
	}

	[Fact]
	public void Trainer_is_drawn_before_a_higher_player_and_behind_a_lower_one()
	{
		// A player higher on screen (y 300, above the trainer's 100) puts the trainer 0.01 nearer
		// the camera: z -1 becomes -1.01.
		player.position = new Vector3(0, 300, -1);
		PlayerLoop.Step(0.02f);
		Assert.Equal(-1.01f, tr.gfx.transform.position.z, 4);
		// A lower player puts the trainer 0.01 behind: z 1 becomes 1.01.
		player.position = new Vector3(0, -100, 1);
		PlayerLoop.Step(0.02f);
		Assert.Equal(1.01f, tr.gfx.transform.position.z, 4);
	}

	[Fact]
	public void Trainer_moves_only_in_the_gym_and_to_a_trainer_node()
	{
		// Outside "gym", GoNearZone does not start a walk.
		MainGame.save.cur_scene = "park";
		CharacterGymTrainer.GoNearZone("bench");
		Assert.False(tr.gfx.IsWalking());
		MainGame.save.cur_scene = "gym";
		CharacterGymTrainer.GoNearZone("wall");
		Assert.False(tr.gfx.IsWalking());
		// After 1.2 s, the trainer is still at def_tr and not mirrored.
		World.Run(1.2f);
		Assert.Equal(new Vector2(100, 100), (Vector2)tr.gfx.transform.position);
		Assert.False(tr.gfx.transform.localScale.x < 0);
	}
}

[Collection("world")]
public class SceneTests
{
	[Fact]
	public void Map_zone_loads_its_scene_and_runs_its_lua()
	{
		string scene = MainGame.save.cur_scene;
		var player = MainGame.save.ch.char_gfx.gameObject;
		float money = MainGame.save.ch.char_res.Get("_money");
		try
		{
			// Opening "gym" hides the player, switches the scene, names the dynamic scene "gym"
			// and takes 5 money; the player comes back one step later.
			GameBalance.me.GetData<MapZoneData>("gym").OpenMapZone();
			Assert.False(player.activeSelf);
			Assert.Equal("gym", MainGame.save.cur_scene);
			Assert.Equal("gym", DynamicScene.me.name);
			Assert.Equal(money - 5, MainGame.save.ch.char_res.Get("_money"));
			PlayerLoop.Step(0.02f);
			Assert.True(player.activeSelf);

			var me = DynamicScene.me;
			// Opening "street" after that keeps the same DynamicScene object and does not charge
			// again.
			GameBalance.me.GetData<MapZoneData>("street").OpenMapZone();
			Assert.True(player.activeSelf);
			Assert.Same(me, DynamicScene.me);
			Assert.Equal(money - 5, MainGame.save.ch.char_res.Get("_money"));
		}
		finally
		{
			player.SetActive(true);
			MainGame.save.ch.char_res.Set("_money", money);
			World.Unload(scene, player.transform.position);
		}
	}

	[Fact]
	public void Custom_uscript_fires_its_start_once_and_terminates()
	{
		// Create spawns an object named "_uS: " plus the script name, carrying the script's
		// generated component.
		var csc = CustomUScript.Create("prolog_script");
		var go = GameObject.Find("_uS: prolog_script");
		Assert.Same(csc.gameObject, go);
		Assert.NotNull(go.GetComponent<prolog_script_Component>());
		int fired = 0;
		go.AddComponent<uScript_CustomUScriptEvent>().uScriptStart += (s, a) => fired++;
		// uScriptStart fires on the first step only; ForceStart makes it fire once more on the
		// next step.
		PlayerLoop.Step(0.02f);
		Assert.Equal(1, fired);
		PlayerLoop.Step(0.02f);
		Assert.Equal(1, fired);
		csc.ForceStart();
		PlayerLoop.Step(0.02f);
		Assert.Equal(2, fired);

		string cur = GameScriptStatic.cur_uscript;
		GameScriptStatic.cur_uscript = "prolog_script";
		// Terminating the script named in cur_uscript clears cur_uscript, and the object is gone
		// one step later.
		csc.TerminateMe();
		Assert.Equal("", GameScriptStatic.cur_uscript);
		GameScriptStatic.cur_uscript = cur;
		PlayerLoop.Step(0.02f);
		Assert.Null(GameObject.Find("_uS: prolog_script"));

		int n = World.errors.Count;
		// A script whose component type does not exist logs an error naming that component.
		CustomUScript.Create("no_such").TerminateMe();
		Assert.Contains(World.errors.Skip(n), e => e.Contains("no_such_Component"));
		PlayerLoop.Step(0.02f);
	}

	[Fact]
	public void Skipping_the_prologue_returns_to_the_kitchen()
	{
		string scene = MainGame.save.cur_scene;
		var skip = MainGame.me.gui_elements.skip_button.gameObject;
		bool skip_shown = skip.activeSelf;
		var script = new GameObject("prolog uscript", typeof(prolog_script_Component)).GetComponent<prolog_script_Component>();
		// An extra bubble object and a player bubble make sure that skipping removes every bubble.
		new GameObject("b1", typeof(SpeechBubbleGUI));
		MainGame.save.ch.char_gfx.ShowSpeechBubble("hi", SpeechBubbleGUI.Type.Think, false, false, uScriptAct_CharacterSay.Side.Front);
		skip.SetActive(true);
		MainGame.interaction_enabled = false;
		try
		{
			// Skipping disables the script, hides the skip button, removes the bubbles, loads
			// "house_1_kitchen" and turns interaction and running back on.
			PrologSceneScript.OnSkipPrologPressed();
			Assert.False(script.enabled);
			Assert.False(skip.activeSelf);
			Assert.Empty(UnityEngine.Object.FindObjectsOfType<SpeechBubbleGUI>());
			Assert.Equal("house_1_kitchen", MainGame.save.cur_scene);
			Assert.Equal("house_1_kitchen", DynamicScene.me.name);
			Assert.True(MainGame.interaction_enabled && MainGame.is_running);
		}
		finally
		{
			MainGame.interaction_enabled = true;
			skip.SetActive(skip_shown);
			UnityEngine.Object.Destroy(script.gameObject);
			World.Unload(scene, MainGame.save.ch.char_gfx.transform.position);
		}
	}

	[Fact]
	public void Steam_greets_the_user_and_sets_goal_achievements()
	{
		PlatformSpecific.Init();
		// Assert.Single with a value counts equal entries, so each Init line is logged exactly
		// once.
		Assert.Single(World.logs, "Steam Init. Username: " + Environment.UserName);
		Assert.Single(World.logs, "Steam Init Started");

		PlatformSpecific.OnGoalComplete(GameBalance.me.GetData<GoalData>("first_win"));
		// The achievement is looked up by the goal's name, "first_win".
		SteamUserStats.GetAchievement("first_win", out bool got);
		Assert.True(got);
		PlatformSpecific.TryOpenURLInOverlay("https://example.com/news");
		Assert.Equal("https://example.com/news", SteamFriends.overlay_page);
	}

	[Fact]
	public void Without_steam_no_achievement_is_set()
	{
		// The manager is restarted in finally before the achievement is read, so the read checks
		// that nothing was stored while Steam was down.
		SteamManager.Shutdown();
		try
		{
			int n = World.errors.Count;
			PlatformSpecific.OnGoalComplete(GameBalance.me.GetData<GoalData>("champion"));
			Assert.Contains("No steam - no achievement", World.errors.Skip(n));
		}
		finally { SteamManager.Start(); }
		SteamUserStats.GetAchievement("champion", out bool got);
		Assert.False(got);
	}
}
