/*
 * A ScriptableObject that holds every balance table of the game as serializable lists, loaded once
 * from the Resources asset "game_data" into the static instance `me`. InitBalance registers each
 * list in `_datas` and its element type at the same index in `_types`. The generic AddData and
 * GetData methods use that pairing to find the right list from `typeof(DT)` alone. Lookups go by
 * numeric id or by name, and a miss falls through to DataNotFound. The registry is not serialized,
 * so it is rebuilt in the constructor, after loading, and before clearing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameBalance : ScriptableObject {
	/// <summary>
	/// Static access point used by GetUpgradeData and by other classes; LoadGameBalance replaces it
	/// with the loaded asset.
	/// </summary>
	public static GameBalance me;

	public List<ActionData> 		action_data = new List<ActionData>();

	public List<ObjectData> 		object_data = new List<ObjectData>();
	
	public List<SceneData> 		scene_data = new List<SceneData>();

	public List<ObjectDialogData>   obj_dialog_data = new List<ObjectDialogData>();
	
	public List<QuestDescription> 	quests_data = new List<QuestDescription>();

	public List<PerkData>			perks_data = new List<PerkData>();
	
	public List<ResDesc> 			reses_data = new List<ResDesc>();
	
	public List<MapZoneData> 		map_zones_data = new List<MapZoneData>();

	public List<FightLeagueData> 	fight_league_data = new List<FightLeagueData>();
	public List<FightData> 			fight_data = new List<FightData>();
	public List<FightOpponentData> 	fight_opponent_data = new List<FightOpponentData>();

	public List<SkillData> 			skills_data = new List<SkillData>();
	List<TechData>  _techs_unlocked_by_default;
	public List<TechData>			tech_data = new List<TechData>();
	public List<AbilityData> 		abilities_data = new List<AbilityData>();
	public List<WorkData>			work_data = new List<WorkData>();

	public List<Old_TechnologyData> techs_data = new List<Old_TechnologyData>();
	public LevelGrades				grades_str = new LevelGrades();
	public LevelGrades				grades_stm = new LevelGrades();
	public LevelGrades				grades_agl = new LevelGrades();

	public List<TechnologyTierData> tech_tiers = new List<TechnologyTierData>();

	public List<FightBuffData> 		fight_buffs = new List<FightBuffData>();
	public List<GoalData>			goals_data = new List<GoalData>();

	public List<RandomEventData>    random_events = new List<RandomEventData>();

	public List<UpgradeData>		upgrades = new List<UpgradeData>();
	
	/// <summary>
	/// Filled only by InitBalance; `_datas[i]` is the list whose element type is `_types[i]`, so
	/// both must be built in the same order.
	/// </summary>
	[NonSerialized]
	private List<IList>				_datas = new List<IList>();
	[NonSerialized]
	private List<Type>				_types = new List<Type>();

	public GameBalance() {
		me = this; //Bad point. But this is the NEW balance, and it will be the only one in future =( 
		InitBalance();
	}

	void InitBalance() { 
		_datas.Clear();
		_types.Clear();
		// Only these lists take part in AddData/GetData; the three LevelGrades fields are not
		// lists and are handled separately in ClearBalance.
		_datas.AddRange(new IList[] { action_data, object_data, scene_data, obj_dialog_data, quests_data, perks_data, reses_data, map_zones_data, fight_league_data, fight_data, fight_opponent_data, skills_data, tech_data, abilities_data, work_data, techs_data, tech_tiers, fight_buffs, goals_data, random_events, upgrades});
		foreach(var data in _datas) {
			// Takes the element type of the list, e.g. `List<SkillData>` gives `SkillData`, which
			// is the key that `_types.IndexOf(typeof(DT))` later matches.
			_types.Add(data.GetType().GetGenericArguments()[0]);
		}
		if (_datas.Count != _types.Count) {
			Debug.LogError("FATAL ERROR! _datas and _types don't match!");
		}
	}

	public void ClearBalance() {
		// Re-registering first makes the loop clear whatever list instances the fields hold right
		// now.
		InitBalance();
		foreach(var list in _datas) {
			list.Clear();
		}
		grades_str = new LevelGrades();
		grades_stm = new LevelGrades();
		grades_agl = new LevelGrades();
	}

	/// <summary>
	/// ResDesc lookups never yield null: a miss returns a fresh default ResDesc. Every other type
	/// logs a warning and returns null.
	/// </summary>
	public static DT DataNotFound<DT>(string identifier) where DT : BalanceBase {
		if (typeof(DT) == typeof(ResDesc)) {
			return new ResDesc() as DT;
		}
		Debug.LogWarning("No data for object [" + typeof(DT) + "] with id = \"" + identifier + "\"");
		return null;
	}

	/// <summary>
	/// Carries a lookup key that is either an id or a name, so one private GetData can serve both
	/// public overloads; ToString feeds the not-found warning.
	/// </summary>
	struct NameOrID {
		public bool is_id;
		public int id;
		public string name;
		public override string ToString() {
			return is_id ? id.ToString() : name;
		}
	}

	private static bool HaveCollectionSameID<DT>(List<DT> list, DT data) where DT : BalanceBase {
		return list.FindIndex(p => p.id == data.id) != -1;
	}

	private static bool HaveCollectionSameName<DT>(List<DT> list, DT data) where DT : BalanceBase {
		return list.FindIndex(p => p.name == data.name) != -1;
	}

	private static DT GetElementByNameOrID<DT>(List<DT> list, NameOrID name_or_id) where DT : BalanceBase {
		return name_or_id.is_id ? list.Find(p => p.id == name_or_id.id) : list.Find (p => p.name == name_or_id.name);
	}

	/// <summary>
	/// Rejects a duplicate id first, then a duplicate name, and adds only when both are unique.
	/// Returns an empty string on success and a message otherwise.
	/// </summary>
	string AddToDataCollections<DT>(List<DT> list, DT data_to_add) where DT : BalanceBase {
		if (HaveCollectionSameID(list, data_to_add)) {
			// Looks up the clashing entry by id only so its name can be put in the message.
			var aleready_exist_data = GetData<DT>(data_to_add.id);
			return "Can't add: same id already exist (id = " + data_to_add.id + ", name = " + data_to_add.name + "), dup name = " + aleready_exist_data.name;
		}
		if (HaveCollectionSameName(list, data_to_add)) {
			return "Can't add: same name already exist (id = " + data_to_add.id + ", name = " + data_to_add.name + ")";
		}
		list.Add(data_to_add);
		return string.Empty;
	}
	
	/// <summary>
	/// Three outcomes for callers: null means DT is not a registered table, an empty string means
	/// added, and any other text explains the rejection.
	/// </summary>
	public string AddData<DT>(DT data_to_add) where DT: BalanceBase {
		var type_index = _types.IndexOf(typeof(DT));
		if (type_index == -1) {
			Debug.LogError("Unknown type at AddData: " + typeof(DT));
			return null;
		}
		return AddToDataCollections(_datas[type_index] as List<DT>, data_to_add);
	}

	/// <summary>
	/// Picks the list for DT through the parallel registry and searches it by id or by name. A miss
	/// is passed to DataNotFound.
	/// </summary>
	DT GetData<DT>(NameOrID name_or_id) where DT: BalanceBase {
		var type_index = _types.IndexOf(typeof(DT));
		if (type_index == -1) {
			Debug.LogError("Unknown type at GetData: " + typeof(DT));
			return null;
		}
		var elem = GetElementByNameOrID(_datas[type_index] as List<DT>, name_or_id);
		if (elem == null) {
			elem = DataNotFound<DT>(name_or_id.ToString());
		}
		return elem;
	}

	public DT GetData<DT>(int obj_id) where DT: BalanceBase {
		return GetData<DT>(new NameOrID{is_id = true, id = obj_id});
	}

	public DT GetData<DT>(string obj_name) where DT: BalanceBase {
		// Adds an error log on top of DataNotFound's warning; for ResDesc `res` is never null, so
		// nothing extra is logged.
		var res = GetData<DT>(new NameOrID{is_id = false, name = obj_name});
		if (res == null) {
			Debug.LogError("Couldn't find [" + typeof(DT) + "] with name: \"" + obj_name + "\"");
		}
		return res;
	}

	/// <summary>
	/// Returns objects whose `dialogs` list contains the dialog name. RemovableGoods are kept only
	/// if the current save has unlocked them.
	/// </summary>
	public List<ObjectData> GetDialogObjects(string dialog_name) {
		var res_list = new List<ObjectData>();
		foreach(var obj in object_data) {
			if (!obj.dialogs.Contains(dialog_name)) {
				continue;
			}
			if (obj.object_type == ObjectData.Type.RemovableGoods && !MainGame.save.IsGoodUnlocked(obj)) {
				continue;
			}
			res_list.Add(obj);
		}
		return res_list;
	}

	public List<ObjectData> GetObjectsForZone(string zone_name) {
		return object_data.FindAll(obj => obj.zone_name == zone_name);
	}

	public LevelGrades GetLevelGrades(GameRes.ResType res_type) {
		switch(res_type) {
		case GameRes.ResType._str:
			return grades_str;
		case GameRes.ResType._stm:
			return grades_stm;
		case GameRes.ResType._agl:
			return grades_agl;
		default:
			Debug.LogError("Unknown res type: " + res_type);
			return null;
		}
	}
	
	/// <summary>
	/// Rebuilds the non-serialized registry on the instance just loaded from Resources.
	/// </summary>
	void OnBalanceLoaded() {
		InitBalance();
	}

	static public void LoadGameBalance() {
		me = Resources.Load("game_data") as GameBalance;
		if (me == null) {
			Debug.LogError("Game data load failed");
			return;
		}
		me.OnBalanceLoaded();
	}

	/// <summary>
	/// The starting tech of a branch is the first entry in list order with that branch and depth 0.
	/// </summary>
	public TechData GetFirstTechnologyOfBranch(int branch) {
		foreach(var tech in tech_data) {
			if (tech.branch == branch && tech.depth == 0) {
				return tech;
			}
		}
		Debug.LogError("Not found staring technology for branch " + branch);
		return null;
	}

	/// <summary>
	/// Matches the current manager type, the slot `n`, and the phase after `cur_phase`. For
	/// example, `cur_phase` 0 finds the entry with `phase_n` 1. It reads the static instance's
	/// list, not this one's.
	/// </summary>
	public UpgradeData GetUpgradeData(int n, int cur_phase) {
		foreach(var up in me.upgrades) {
			if (up.type == ManagerGUI.GetManagerType() && up.n == n && up.phase_n == cur_phase + 1) {
				return up;
			}
		}
		Debug.LogError("Upgrade data not found for n = " + n + ", phase = " + cur_phase);
		return null;
	}
}
