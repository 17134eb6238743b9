using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A character's state: resources, perks, quests and inventory; char_gfx is its figure in the scene.
/// </summary>
public class CharacterBase : GJSerializableObject {
	public GameRes 				char_res = new GameRes();
	[NonSerialized]
	public CharacterGfx 		char_gfx;
	public PlayerPerks 			perks = new PlayerPerks();
	public CharacterQuests 		quests = new CharacterQuests();
	public CharacterInventory 	inventory = new CharacterInventory();
	/// <summary>
	/// Buffs from perks: perk name to the buff's length in days.
	/// </summary>
	public Dictionary<string, float> perk_buffs = new Dictionary<string, float>();

	public void AddCharRes(GameResAtom res) {
		char_res.Add(res.type, res.value);
	}

	public void AddCharRes(string key, float value) {
		char_res.Add(key, value);
	}

	public bool HasPerk(string perk_name) {
		return perks.HasPerk(perk_name);
	}

	public void GainPerkBuff(PerkData perk) {
		perk_buffs[perk.name] = perk.buff_len_days;
	}

	/// <summary>
	/// Sets the hidden flag "key_tired" to 1.
	/// </summary>
	public void AddTierdsFlagToPlayer(string key) {
		char_res.Set(key + "_tired", 1f);
	}

	/// <summary>
	/// The place in the league from the save's standings; int.MaxValue when unplaced.
	/// </summary>
	public int GetLeaguePlace(int league_id) {
		int place;
		return MainGame.save.league_places.TryGetValue(league_id, out place) ? place : int.MaxValue;
	}

	/// <summary>
	/// The score in the league from the save's standings; 0 when there is none.
	/// </summary>
	public int GetLeagueScore(int league_id) {
		int score;
		return MainGame.save.league_scores.TryGetValue(league_id, out score) ? score : 0;
	}

	public bool CanCancelAction() {
		if (char_gfx == null || !char_gfx.IsActionInProgress()) {
			return true;
		}
		return char_gfx.current_action.can_cancel;
	}

	/// <summary>
	/// True when the inventory holds the item the action consumes.
	/// </summary>
	public bool ActionInventoryCheck(int action_id) {
		var action = GameBalance.me.GetData<ActionData>(action_id);
		if (action == null) {
			return false;
		}
		return inventory.GetAmount(action.inventory_item_id) > 0;
	}

	/// <summary>
	/// Ends the current action, if any, and stops its sound.
	/// </summary>
	public void StopCurrentActivity() {
		if (char_gfx == null || !char_gfx.IsActionInProgress()) {
			return;
		}
		char_gfx.current_action = null;
		Sound.StopActionSound();
	}
}
