/*
 * Runs xUnit checks on the balance database, the GameRes resource bag, perks, Lua triggers and
 * quest progress, against the static GameBalance.me and MainGame.save. Tests that change that
 * shared state put it back in finally blocks. Fresh swaps the player's resources, perks, perk
 * buffs, quests and inventory for empty ones for the length of one test. Several tests assert on
 * messages that appear in World.errors.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using R = GameRes.ResType;

/// <summary>
/// Putting these tests in the "world" collection keeps xUnit from running them in parallel with
/// each other, which matters because they mutate the same static balance and save.
/// </summary>
[Collection("world")]
public class BalanceTests
{
	static GameBalance B => GameBalance.me;
	static CharacterBase ch => MainGame.save.ch;

	// Runs a test on a fresh player state (resources, perks, buffs, quests, inventory), then restores it.
	static void Fresh(Action test)
	{
		// The five originals are captured before the swap so the finally can restore them even
		// when the test throws. The new PlayerPerks needs InitPerkSystem before any test uses it.
		var (r, p, b, q, i) = (ch.char_res, ch.perks, ch.perk_buffs, ch.quests, ch.inventory);
		(ch.char_res, ch.perks, ch.perk_buffs, ch.quests, ch.inventory) = (new GameRes(), new PlayerPerks(), new(), new(), new());
		ch.perks.InitPerkSystem();
		try { test(); }
		finally { (ch.char_res, ch.perks, ch.perk_buffs, ch.quests, ch.inventory) = (r, p, b, q, i); }
	}

	static GameRes Bag(params (string k, float v)[] kv)
	{
		var g = new GameRes();
		foreach (var (k, v) in kv) g.Set(k, v);
		return g;
	}

	[Fact]
	public void AddData_refuses_duplicate_id_then_name_and_ClearBalance_empties()
	{
		var shared = GameBalance.me;
		try {
			var b = new GameBalance();
			Assert.Equal("", b.AddData(new ActionData { id = 7, name = "jog" }));
			Assert.Equal("jog", b.GetData<ActionData>(7).name);
			Assert.Equal(7, b.GetData<ActionData>("jog").id);
			// The id is checked before the name. Id 7 with a new name is refused for its id, and
			// id 8 with the used name is refused for its name, so only the first entry remains.
			Assert.StartsWith("Can't add: same id", b.AddData(new ActionData { id = 7, name = "run" }));
			Assert.StartsWith("Can't add: same name", b.AddData(new ActionData { id = 8, name = "jog" }));
			Assert.Single(b.action_data);
			Assert.Null(b.GetData<BalanceBase>(1));
			Assert.Contains("Unknown type at GetData: BalanceBase", World.errors);
			Assert.Null(b.GetData<ActionData>("swim"));
			// Unlike ActionData, a ResDesc lookup by a name that was never added still returns an
			// object.
			Assert.NotNull(b.GetData<ResDesc>("swim"));
			b.AddData(new TechData { id = 1 });
			b.grades_str.grades.Add(5);
			b.ClearBalance();
			Assert.Empty(b.action_data);
			Assert.Empty(b.tech_data);
			Assert.Empty(b.grades_str.grades);
		}
		finally { GameBalance.me = shared; }
	}

	[Fact]
	public void Balance_queries_follow_the_save()
	{
		Assert.Equal(new[] { "fridge" }, B.GetDialogObjects("kitchen").Select(o => o.name));
		// Unlocking a good adds it to the kitchen's dialog objects, taking the count from one to
		// two. The finally relocks it so later tests see a single object.
		MainGame.save.unlocked_goods.Add("old_tv");
		try { Assert.Equal(2, B.GetDialogObjects("kitchen").Count); }
		finally { MainGame.save.unlocked_goods.Remove("old_tv"); }
		Assert.Equal("punch_bag", B.GetObjectsForZone("bag_zone").Single().name);
		Assert.Equal(new[] { 10, 30, 60 }, B.GetLevelGrades(R._agl).grades);
		Assert.Null(B.GetLevelGrades(R._money));
		Assert.Contains("Unknown res type: _money", World.errors);
		Assert.Equal("block", B.GetFirstTechnologyOfBranch(2).name);
		Assert.Equal("gym_bag_2", B.GetUpgradeData(1, 1).name);
		// Manager type 1 changes what GetUpgradeData(1, 0) returns to shop_1. The finally sets it
		// back to 0.
		MainGame.save.manager_type = 1;
		try { Assert.Equal("shop_1", B.GetUpgradeData(1, 0).name); }
		finally { MainGame.save.manager_type = 0; }
	}

	[Fact]
	public void LoadGameBalance_makes_the_asset_the_balance()
	{
		var shared = GameBalance.me;
		// This throwaway balance is built before loading. Whatever LoadGameBalance leaves in
		// GameBalance.me, the finally restores the shared one.
		new GameBalance();
		try {
			GameBalance.LoadGameBalance();
			Assert.Same(Resources.Load("game_data"), GameBalance.me);
			Assert.Equal("strong", GameBalance.me.GetData<PerkData>(1).name);
		}
		finally { GameBalance.me = shared; }
	}

	[Fact]
	public void Res_bag_arithmetic_and_descriptions()
	{
		var g = Bag(("_mood", 7), ("#x", 3), ("_hp", 0), ("_sp", 4), ("_money", 0));
		// Traced: _mood is 7, plus 0, times 1.4, and reads back as 10; _money is 0 minus -2,
		// giving 2. Multiplying the absent _str does not create the key.
		g.Add(R._mood, 0); g.Sub("_money", -2); g.Multiply("_mood", 1.4f); g.Multiply("_str", 2);
		Assert.Equal(10, g.Get(R._mood));
		Assert.Equal(2, g.Get(R._money));
		Assert.DoesNotContain("_str", g.res_types);
		Assert.Equal("(_icon_mood)10,(_money)2", g.ToDescStr(","));
		Assert.Equal("(_money)2 (_str)0", g.ToDescStr(" ", new[] { R._sp, R._money, R._str }, true));
		Assert.Equal("+2 money, -5 strength", Bag(("_money", 2), ("_hp", 0), ("_str", -5)).GetDropResDescription());
	}

	[Fact]
	public void Res_bag_operators_on_equal_and_missing_keys()
	{
		GameRes a = Bag(("_money", 5)), same = Bag(("_money", 5), ("_str", 0)), none = new GameRes();
		// The second bag has the same money plus a zero _str, yet every operator returns true,
		// even < and >. So these operators do not form a strict order.
		Assert.True(a == same && a <= same && a >= same && a < same && a > same);
		Assert.True(a > none && a >= none && none < a && none <= a && a != none);
		Assert.False(none > a || a < none || none >= a);
		Assert.True((a + Bag(("_str", 2)) - a) == Bag(("_str", 2)));
	}

	[Fact]
	public void GetStepDrop_runs_a_bag_down_to_its_last_partial_step()
	{
		var g = Bag(("_energy", 25), ("_hunger", -4), ("_money", 5));
		var steps = g.GetStepToGive();
		Assert.Equal(new[] { 1, 3 }, steps["_energy"]);
		Assert.Equal(new[] { 2, -1 }, steps["_hunger"]);
		Assert.False(steps.ContainsKey("_money"));
		// The drops add up to the bag's contents. Energy gives 3 for eight steps, then the
		// leftover 1, then 0 (8×3+1 = 25). Hunger gives -1 on every second step, four times (-4).
		// Both are run down by step 10.
		var drops = Enumerable.Range(1, 10).Select(s => g.GetStepDrop(s, steps, null)).ToList();
		Assert.Equal(new float[] { 3, 3, 3, 3, 3, 3, 3, 3, 1, 0 }, drops.Select(d => d.Get("_energy")));
		Assert.Equal(new float[] { 0, -1, 0, -1, 0, -1, 0, -1, 0, 0 }, drops.Select(d => d.Get("_hunger")));
		Assert.Equal(0, g.Get("_energy") + g.Get("_hunger"));
		// The stack pieces 1, 2 and 2 sum to the 5 money.
		Assert.Equal(new float[] { 1, 2, 2 }, g.GetResStack().Select(c => c.Get("_money")));
	}

	[Fact]
	public void Ratio_parser_and_stats_read_levels() => Fresh(() => {
		ch.char_res.Set("_str", 10);
		ch.char_res.Set("_hp_T_K", 1);
		// 5/10 = 0.5 beats 6/20 = 0.3, so the larger ratio is returned. The call also leaves
		// _mood_tired at 1 on the character.
		Assert.Equal(0.5f, Bag(("_hp", 5), ("_mood", 6)).GetResMaxRatio(Bag(("_hp", 10), ("_mood", 20)), ch));
		Assert.Equal(1, ch.char_res.Get("_mood_tired"));
		var p = new MathFunctions.MathParser();
		var g = Bag(("_str", 30), ("_money", 4));
		g.PassGameResToMathParser(p, "p_");
		// Strength 30 is read as level 3, so 3 * 10 + 4 = 34.
		Assert.Equal(34, p.Parse("p_str_lvl * 10 + p_money"));
		Assert.Equal("$str [c][ff4444]3[-][/c]|$agl 1|$stm 1", g.GetStatsAsString("|"));
	});

	[Fact]
	public void CheckKeyPerk_gains_the_perks_whose_trigger_passes() => Fresh(() => {
		ch.char_res.Set("_str", 10);
		ch.char_res.Set("_energy", 20);
		ch.perks.CheckKeyPerk("train");
		Assert.Equal(new[] { "strong" }, ch.perks.list.Select(x => x.name));
		Assert.Equal("H^Strong|^Training comes easier: more energy for each strength level.", ch.perks.list[0].tooltip_text);
		Assert.True(ch.HasPerk("strong") && !ch.HasPerk("never"));
		Assert.Equal(5, ch.char_res.Get("_mood"));
		Assert.Equal(40, ch.char_res.Get("_energy"));
		Assert.Equal(3, ch.perk_buffs["strong"]);
		Assert.Equal(0, ch.char_res.Get("_money"));
	});

	[Fact]
	public void Perk_gained_then_lost_in_one_pass() => Fresh(() => {
		// With only 7 energy the perk is gained and lost in the same pass. The list ends empty,
		// money is 1 and mood stays 0.
		ch.char_res.Set("_energy", 7);
		ch.perks.CheckKeyPerk("train");
		Assert.Empty(ch.perks.list);
		Assert.Equal(1, ch.char_res.Get("_money"));
		Assert.Equal(0, ch.char_res.Get("_mood"));
		// Two perks ready to be lost in one pass are both lost.
		var never = B.GetData<PerkData>("never");
		// The finally restores the script to "0" and calls InitPerkloseTriggers, so the shared
		// perk data is back in the state other tests expect.
		never.lose_trigger.lua_script = "MoreVar('_energy', 5)";
		try {
			ch.perks.GainPerk(never); ch.perks.GainPerk("tired");
			ch.perks.CheckPerksState();
			Assert.Empty(ch.perks.list);
		}
		finally { never.lose_trigger.lua_script = "0"; never.InitPerkloseTriggers(); }
	});

	[Fact]
	public void Npc_perk_gain_and_removal_write_and_reset_values()
	{
		var npc = new CharacterBase();
		npc.char_res.Set("_str", 30);
		var strong = npc.perks.GetPerk("strong");
		// Strength 30 writes 30 energy on gain, and removal resets it to 0.
		npc.perks.GainPerkForNPC(strong, npc);
		Assert.Equal(30, npc.char_res.Get("_energy"));
		Assert.True(npc.HasPerk("strong"));
		npc.perks.RemovePerkForNPC(strong, npc);
		Assert.Equal(0, npc.char_res.Get("_energy"));
		Assert.False(npc.HasPerk("strong"));
	}

	static float T(string lua)
	{
		// OnLoaded has to run before GetValue.
		var t = new TriggersDescription(lua);
		t.OnLoaded();
		return t.GetValue();
	}

	[Fact]
	public void Lua_triggers_answer_from_the_save() => Fresh(() => {
		Assert.Equal(0.25f, T(" 0.25"));
		// The comparison evaluates to 0 even though it is true.
		Assert.Equal(0, T("1 < 2"));
		ch.char_res.Set("_money", 15);
		ch.char_res.Set("_str", 9);
		Assert.Equal(1, T("LesVar('_money', 100)"));
		Assert.Equal(0, T("MoreEqVar('_str', 2)"));
		// Money 15 lies halfway between 10 and 20, giving 0.5.
		Assert.Equal(0.5f, T("ProblVar('_money', 10, 20)"));
		Assert.Equal(1, T("ProblVar('_money', 0, 5) + EqualVar('_str', 1)") / 2);
		ch.perks.GainPerk("never");
		ch.quests.list.Add(new QuestState { description = B.GetData<QuestDescription>(1) });
		ch.inventory.items[4] = 2;
		MainGame.save.league_places[1] = 3;
		MainGame.save.league_scores[1] = 50;
		try {
			Assert.Equal(6, T("HasPerk('never') + IsQuestSucced(1) + InventoryItemInRange(4, 2, 3) + LeaguePlace(1, 3) + LeagueScore(1, 50) + MoreVar('_money', 14)"));
			Assert.Equal(0, T("HasPerk('strong') + IsQuestFaild(1) + IsQuestInUse(1) + LeaguePlace(1, 2) + LeagueScore(1, 51) + LesEqVar('_money', 14)"));
		}
		finally { MainGame.save.league_places.Remove(1); MainGame.save.league_scores.Remove(1); }
		MainGame.me.ExecuteLua("AddVar('_money', 85)");
		Assert.Equal(1100, ch.char_res.Get("_money"));
		// The error count is saved first so the new error can be read at index n.
		int n = World.errors.Count;
		Assert.Equal(0, T("LesVar('_money')"));
		Assert.StartsWith("Lua error", World.errors[n]);
		Assert.Contains("bad argument #2 to 'LesVar' (number expected, got no value)", World.errors[n]);
	});

	[Fact]
	public void Quest_progress_follows_its_conditions() => Fresh(() => {
		var q = new QuestState { description = B.GetData<QuestDescription>("pay_rent") };
		// Progress is 0 at the start, -1 once money is -1, and 1 once money reaches 100.
		Assert.Equal(0, q.CheckQuestProgress());
		ch.char_res.Set("_money", -1);
		Assert.Equal(-1, q.CheckQuestProgress());
		ch.char_res.Set("_money", 100);
		Assert.Equal(1, q.CheckQuestProgress());
	});
}
