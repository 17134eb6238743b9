/*
 * Drives graphics components in the shared world: resource drops that fly into the player's bag,
 * fight effects, GJAnim animator parameter rolls, a scene zone with animation and mouse handling,
 * and the screen freeze and fade. Each instance swaps the player's char_res for a fresh GameRes in
 * its field initializers, and Dispose destroys leftover drops and puts the old bag back. Zone
 * tests build a scratch scene through Zone() and leave it through Unload(), which uses the scene
 * name and player position captured when the instance was built. Time moves only through World.Run
 * and PlayerLoop.Step, so each assertion depends on the seconds passed before it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("world")]
public class GfxTests : System.IDisposable
{
	// the player gets a bag of its own for each test
	readonly GameRes res = MainGame.save.ch.char_res;
	/// <summary>
	/// Field initializers run in textual order, so res has already read the previous bag before
	/// this line replaces it; r is the bag that drops land in during the test.
	/// </summary>
	readonly GameRes r = MainGame.save.ch.char_res = new GameRes();
	/// <summary>
	/// DestroyAllDropRes is followed by a short World.Run so the drops are really gone before the
	/// old bag comes back (the drop test checks this same order).
	/// </summary>
	public void Dispose() { DropResGfx.DestroyAllDropRes(); World.Run(0.1f); MainGame.save.ch.char_res = res; }

	/// <summary>
	/// Tokens alternate name and integer, split on single spaces: "_money -5 fight_hp -3" gives
	/// _money=-5 and fight_hp=-3. An odd token count throws on a[i + 1], and a non-integer value
	/// throws in int.Parse.
	/// </summary>
	static GameRes Bag(string s)
	{
		var r = new GameRes(); var a = s.Split(' ');
		for (int i = 0; i < a.Length; i += 2) r.Add(a[i], int.Parse(a[i + 1]));
		return r;
	}

	/// <summary>
	/// Passing true counts inactive drops too, so a hidden drop that still exists is not missed.
	/// </summary>
	static DropResGfx[] Drops() => MainGame.me.ui_root.GetComponentsInChildren<DropResGfx>(true);

	[Fact]
	public void Drop_makes_an_object_per_atom_and_clears()
	{
		// Six atoms give six objects, one per atom, whatever the sign or prefix of the name.
		DropResGfx.Create(Bag("_money -5 fight_hp -3 _str 2 _time 1 #flag 1 x_tired 1"), 1f);
		var d = Drops();
		Assert.Equal(6, d.Length);
		// The first object found belongs to _str, although _str is third in the bag.
		Assert.StartsWith("DropRes [_str = 2", d[0].name);
		// Straight after Create, five atoms are already in the bag; only _str is still missing, so
		// it is added later than the others.
		Assert.Equal("[GameRes: _money=-5, fight_hp=-3, _time=1, #flag=1, x_tired=1]", r.ToString());
		World.Run(0.1f);
		// After 0.1 s, three of the six drop objects are left.
		Assert.Equal(3, Drops().Length);
		// By 3.4 s in total, every drop object is gone.
		World.Run(3.3f);
		Assert.Empty(Drops());
		// DestroyAllDropRes removes drops that are still in flight; one frame later none are left.
		DropResGfx.Create(Bag("_money -1 fight_hp 1"), 1f);
		DropResGfx.DestroyAllDropRes();
		World.Run(0.1f);
		Assert.Empty(Drops());
	}

	[Fact]
	public void Drop_timeline()
	{
		// _money and fight_energy reach the bag at once, while _str and _hunger arrive later.
		DropResGfx.Create(Bag("_str 2 _money -5 _hunger 1 fight_energy 4"), 1f);
		var hunger = Drops().Single(d => d.name.StartsWith("DropRes [_hunger"));
		Assert.NotNull(hunger.sprite.sprite2D);
		// At 2.5 s, only the atoms that arrive at once are in the bag.
		World.Run(2.5f);
		Assert.Equal("[GameRes: _money=-5, fight_energy=4]", r.ToString());
		// Between 2.5 and 2.7 s, _hunger and then _str are added, in that order.
		World.Run(0.2f);
		Assert.Equal("[GameRes: _money=-5, fight_energy=4, _hunger=1, _str=2]", r.ToString());
		World.Run(0.4f);
		// Unity's overloaded == reports a destroyed object as null; Assert.Null would still see
		// the managed reference and fail.
		Assert.True(hunger == null);
	}

	[Fact]
	public void Fight_effect_spawns_and_dies()
	{
		var fs = MainGame.me.gui_elements.fight_scene;
		// The fight scene is activated and then hidden before any effect is created.
		fs.gameObject.SetActive(true);	// a fight starts
		fs.Hide();
		CharacterAnimator.damage_fx_pos = new Vector2(12, 34);
		// Create does not make anything at once; the effects exist only after a frame has run.
		FightEffect.Create("block", true);
		FightEffect.Create("kick", true);
		Assert.Empty(Object.FindObjectsOfType<FightEffect>());
		World.Run(0.1f);
		// Of the two effects requested, only "block" comes into being.
		var fx = Assert.Single(Object.FindObjectsOfType<FightEffect>());
		Assert.Equal("block(Clone)", fx.name);
		// The position comes from damage_fx_pos, with z set to -80.
		Assert.Equal(new Vector3(12, 34, -80), fx.transform.position);
		// A true flag mirrors the effect (x scale -1); the false flag used for get_hit leaves it
		// at 1.
		Assert.Equal(-1, fx.transform.localScale.x);
		FightEffect.Create("get_hit", false);
		World.Run(0.1f);
		// After get_hit is created, the block effect's sprite material has _HueShift set to 110.
		Assert.Equal(110, fx.GetComponentInChildren<SpriteRenderer>().material.GetFloat("_HueShift"));
		Assert.Equal(1, Object.FindObjectsOfType<FightEffect>().Single(f => f != fx).transform.localScale.x);
		// After 1.2 s more, every effect has destroyed itself.
		World.Run(1.2f);
		Assert.Empty(Object.FindObjectsOfType<FightEffect>());
	}

	/// <summary>
	/// wv holds the weights first and the values second, split at half its length: R("p", false, 1,
	/// 3, 5, 7) gives weights [1, 3] and values [5, 7]. With an odd count there is one more value
	/// than weights.
	/// </summary>
	static GJAnim.RollParameterDescription R(string p, bool single, params int[] wv)
	{
		int n = wv.Length / 2;
		return new GJAnim.RollParameterDescription { param_name = p, single_roll = single, weights = wv.Take(n).Select(x => (float)x).ToList(), values = wv.Skip(n).ToList() };
	}

	/// <summary>
	/// Makes a GJAnim on a new object under parent (null keeps it at the root); with animator true,
	/// a child named "anim" carries the Animator that GJStatic.FindAnimator finds.
	/// </summary>
	static GJAnim Anim(string name, Transform parent, bool animator, params GJAnim.RollParameterDescription[] rolls)
	{
		var g = new GameObject(name, typeof(GJAnim)).GetComponent<GJAnim>();
		g.transform.parent = parent;
		if (animator) new GameObject("anim", typeof(Animator)).transform.parent = g.transform;
		g.roll_params.AddRange(rolls);
		return g;
	}

	[Fact]
	public void GJAnim_rolls_and_resumes()
	{
		// "p" rolls 5 or 7 again and again, "s" is rolled once to 9, the child has no rolls, and
		// bare has no Animator.
		var g = Anim("gfx gjanim", null, true, R("p", false, 1, 3, 5, 7), R("s", true, 1, 9));
		var child = Anim("c", g.transform, true);
		var bare = Anim("gfx bare", null, false, R("p", false, 1, 9));
		var a = GJStatic.FindAnimator(g.gameObject);
		int errs = World.errors.Count;
		World.Run(0.1f);
		// The Animator-less object logs exactly one error in the first frame.
		Assert.Equal(new[] { "GJAnim: Animator is null" }, World.errors.Skip(errs));
		Assert.Contains(a.GetInteger("p"), new[] { 5, 7 });
		Assert.Equal(9, a.GetInteger("s"));
		// Both parameters are reset to 0 so that re-rolling can be told apart from the first roll.
		g.ResetIntParameter("p"); g.ResetIntParameter("s");
		// 0.9 s after the reset, p has not been re-rolled.
		World.Run(0.9f);
		Assert.Equal(0, a.GetInteger("p"));
		World.Run(0.1f);
		// By 1.0 s, p is rolled again, while the single_roll parameter s stays at 0.
		Assert.Contains(a.GetInteger("p"), new[] { 5, 7 });
		Assert.Equal(0, a.GetInteger("s"));
		g.Pause();
		// Both ResumeParent and ResumeByName bring back the paused parent's animator with enabled
		// set and speed 1.
		child.ResumeParent();
		Assert.True(a.enabled && a.speed == 1);
		g.Pause();
		child.ResumeByName("gfx gjanim");
		Assert.True(a.enabled && a.speed == 1);
		Object.Destroy(g.gameObject); Object.Destroy(bare.gameObject);
		World.Run(0.1f);
		// A new GJAnim with the destroyed one's name is found by name, so the lookup reaches the
		// live object.
		var again = Anim("gfx gjanim", null, true);
		World.Run(0.1f);
		again.Pause();
		again.ResumeByName("gfx gjanim");
		Assert.True(GJStatic.FindAnimator(again.gameObject).enabled);
		Object.Destroy(again.gameObject);
		World.Run(0.1f);
	}

	[Fact]
	public void GJAnim_weighted_pick()
	{
		// The fixed seed makes the 400 picks repeatable.
		Random.seed = 6;
		var root = new GameObject("gfx weights");
		var anims = Enumerable.Range(0, 400).Select(i => GJStatic.FindAnimator(
			Anim("gfx w", root.transform, true, R("a", false, 1, 3, 5, 7), R("b", false, 0, 1, 5, 7)).gameObject)).ToList();
		World.Run(0.1f);
		// Weights 1 and 3 give value 5 a chance of 1/4, about 100 of 400; 70 to 130 allows for
		// spread.
		Assert.InRange(anims.Count(a => a.GetInteger("a") == 5), 70, 130);
		// A weight of 0 is never picked, so b is 7 on every animator.
		Assert.All(anims, a => Assert.Equal(7, a.GetInteger("b")));
		Object.Destroy(root);
		World.Run(0.1f);
	}

	SceneZoneGfx z;
	GameAnimationGfx g;
	/// <summary>
	/// Captured when the instance is built, before Zone() loads its scratch scene, so Unload can go
	/// back.
	/// </summary>
	readonly string scene = MainGame.save.cur_scene;
	readonly Vector3 pos = MainGame.save.ch.char_gfx.transform.position;

	/// <summary>
	/// Loads "gfx scene" without a fade and builds a zone 150 units right of the player, with a
	/// sprite child, a hidden name label and the punch_bag action linked, then runs one short frame
	/// before returning.
	/// </summary>
	void Zone()
	{
		LoadingScreen.LoadScene("gfx scene", LoadingScreen.FadeType.NoFade);
		var go = new GameObject("zone", typeof(SceneZoneGfx), typeof(GameAnimationGfx));
		go.transform.parent = DynamicScene.me.transform;
		go.transform.position = pos + new Vector3(150, 0, 0);
		new GameObject("sprite", typeof(SpriteRenderer)).transform.parent = go.transform;
		z = go.GetComponent<SceneZoneGfx>();
		g = go.GetComponent<GameAnimationGfx>();
		z.zone_name = "gfx zone";
		z.zone_name_go = new GameObject("name");
		z.zone_name_go.transform.parent = go.transform;
		z.zone_name_go.SetActive(false);
		z.linked_scene_state = new SceneData();
		z.linked_scene_state.linked_action.Add(GameBalance.me.GetData<ActionData>("punch_bag"));
		World.Run(0.1f);
	}

	void Unload() { World.Unload(scene, pos); }

	[Fact]
	public void Zone_animates_highlights_and_acts()
	{
		var ch = MainGame.save.ch.char_gfx;
		Zone();
		var rnd = g.GetComponentInChildren<SpriteRenderer>();
		var anim = new AnimCollectionVisData();
		anim.default_sprite = new Sprite();
		g.LinkToAnimationData(anim);
		Assert.Same(anim.default_sprite, rnd.sprite);
		var phase = new AnimPhaseVisData();
		// Two frames, with i = 3 and i = 5, give offsets (3, 4) and (5, 6).
		for (int i = 3; i < 6; i += 2) phase.frames.Add(new AnimPhaseVisData.Frame { sprite = new Sprite(), x = i, y = i + 1 });
		g.SwitchAnimationPhase(phase);
		PlayerLoop.Step(0.05f);
		Assert.Same(phase.frames[0].sprite, rnd.sprite);
		// The renderer is placed at twice the frame offset: (3, 4) becomes (6, 8).
		Assert.Equal(new Vector3(6, 8, 0), rnd.transform.localPosition);
		// A mirrored renderer flips the x offset: frame two's (5, 6) becomes (-10, 12).
		rnd.transform.localScale = new Vector3(-1, 1, 1);
		World.Run(0.1f);
		Assert.Same(phase.frames[1].sprite, rnd.sprite);
		Assert.Equal(new Vector3(-10, 12, 0), rnd.transform.localPosition);
		// A null phase goes back to the default sprite.
		g.SwitchAnimationPhase(null);
		Assert.Same(anim.default_sprite, rnd.sprite);

		// Hover sets highlighted_obj, moves the renderer to layer 10 and shows the name label;
		// exit undoes all three.
		g.OnMouseEnter();
		Assert.True(GameAnimationGfx.highlighted_obj == g && rnd.gameObject.layer == 10 && z.zone_name_go.activeSelf);
		g.OnMouseExit();
		Assert.True(GameAnimationGfx.highlighted_obj == null && rnd.gameObject.layer == 0 && !z.zone_name_go.activeSelf);

		// eat needs an item that the inventory does not hold: punch_bag is done instead
		z.linked_scene_state.linked_action.Insert(0, GameBalance.me.GetData<ActionData>("eat"));
		// The click first makes the player walk to the zone; after 1.1 s, punch_bag has become the
		// current action.
		g.OnMouseDown();
		Assert.True(ch.IsWalking());
		World.Run(1.1f);
		Assert.Equal("punch_bag", ch.current_action.name);
		// A second click while punch_bag runs leaves the player neither acting nor walking.
		g.OnMouseDown();
		Assert.False(ch.IsActionInProgress() || ch.IsWalking());

		bool done = false;
		// The callback runs once the 0.45 s blink ends: not by 0.4 s, but by 0.5 s.
		g.BlinkWithHilight(() => done = true, 0.45f);
		World.Run(0.4f);
		Assert.False(done);
		World.Run(0.1f);
		Assert.True(done);
		Unload();
	}

	/// <summary>
	/// Reports whether hover highlights g, then exits so highlighted_obj does not carry over to the
	/// next check.
	/// </summary>
	bool Enters() { g.OnMouseEnter(); var r = GameAnimationGfx.highlighted_obj == g; g.OnMouseExit(); return r; }

	[Fact]
	public void Zone_refuses_interaction()
	{
		Zone();
		Assert.True(Enters());
		MainGame.interaction_enabled = false;
		Assert.False(Enters());
		MainGame.interaction_enabled = true;
		MainGame.paused = true;
		Assert.False(Enters());
		MainGame.paused = false;
		// The mouse comes while a script runs: its AddVar logs, the log event calls the zone.
		bool in_script = true;
		// The handler runs inside ExecuteLua when AddVar logs the variable name, so Enters is
		// called while the script is still running. in_script starts true, so the assertion also
		// fails if the probe never fires.
		Application.LogCallback probe = (t, s, ty) => { if (t.Contains("gfx probe")) in_script = Enters(); };
		Application.logMessageReceived += probe;
		MainGame.me.ExecuteLua("AddVar('gfx probe', 0)");
		Application.logMessageReceived -= probe;
		Assert.False(in_script);
		z.zone_enabled = false;
		// With the zone disabled, a click does not start a walk either.
		g.OnMouseDown();
		Assert.False(Enters() || MainGame.save.ch.char_gfx.IsWalking());
		z.zone_enabled = true;
		// A zone with no linked actions takes no hover.
		z.linked_scene_state.linked_action.Clear();
		Assert.False(Enters());
		Unload();
	}

	[Fact]
	public void Screen_freeze_and_fade()
	{
		bool shown = false, finished = false;
		// Freeze runs its callback before it returns and shows the plane with a screen-wide
		// RenderTexture and _Horiz set to 1.
		ScreenFreeze.Freeze(() => shown = true);
		var sf = Object.FindObjectOfType<ScreenFreeze>();
		var mat = sf.textured_plane.renderer.material;
		Assert.True(shown && sf.gameObject.activeSelf);
		Assert.Equal(Screen.width, Assert.IsType<RenderTexture>(mat.mainTexture).width);
		Assert.Equal(1, mat.GetFloat("_Horiz"));
		ScreenFreeze.UnFreeze();
		Assert.False(sf.gameObject.activeSelf);
		// Freezing again replaces the texture; one frame later the first texture is destroyed, so
		// it compares equal to null.
		var first = mat.mainTexture;
		ScreenFreeze.Freeze();
		ScreenFreeze.UnFreeze();
		World.Run(0.1f);
		Assert.True(first == null && mat.mainTexture != null);
		// At 0.2 s into the fade, _Horiz is 0.65; the callback has not run by 0.3 s and has run by
		// 0.4 s, when the plane is hidden as well.
		ScreenFreeze.StartFade(false, () => finished = true);
		World.Run(0.2f);
		Assert.Equal(0.65f, mat.GetFloat("_Horiz"), 3);
		World.Run(0.1f);
		Assert.False(finished);
		World.Run(0.1f);
		Assert.True(finished && !sf.gameObject.activeSelf);
	}
}
