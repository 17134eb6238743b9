/*
 * A bag of named numeric resources kept as two parallel lists: `_res_type` holds the key strings
 * and `_res_v` holds the values at matching indices. Keys are usually ResType names, but any
 * string is accepted, such as "#"-prefixed or "_T_K"-suffixed keys. Set/Add/Get find a key by
 * linear search and append new keys at the end. Arithmetic and comparison operators build new bags
 * through Clone and drop zero entries. Helpers turn the bag into GameResAtom lists, rich-text
 * descriptions, step-wise drop plans and math-parser parameters. GameResAtom is a single key/value
 * pair with a fill factor and its own text formatting.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

[Serializable]
public class GameRes : GJSerializableObject { 
	public enum ResType {
		EMPTY = 0,
		_money = 1,
		_sp = 2,
		_str = 3,
		_agl = 4,
		_stm = 5,
		_dream = 6,
		_fame = 7,
		_hp = 8,
		_energy = 9,
		_mood = 10,
		_hunger = 11,
		focus_points = 12,
		_time = 13,
		focus_moves = 14,
		fight_hp = 9997,
		fight_energy = 9998,
		_var = 9999,
		_unknown = -1
	}

	/// <summary>
	/// Lazy caches from enum to name and back. `_res_types` stays null until StringToResType runs
	/// once, and `all_res_types` and `all_res_keys` depend on it.
	/// </summary>
	static Dictionary<ResType, string> _res_types_r = null;
	static Dictionary<string, ResType> _res_types = null;

	[SerializeField]
	List<string> 	_res_type = new List<string>();
	[SerializeField]
	List<float>		_res_v = new List<float>();

	public static Dictionary<string, ResType> all_res_types { 
		get {
			return _res_types;
		}
	}

	static List<string> _all_res_keys = null;

	/// <summary>
	/// Built once from the enum names plus two extra keys with no enum member. Later changes to
	/// `_res_types` are not reflected.
	/// </summary>
	public static List<string> all_res_keys { 
		get {
			if (_all_res_keys == null) {
				_all_res_keys = new List<string>();
				_all_res_keys.AddRange(all_res_types.Keys);
				_all_res_keys.Add("_fame1");
				_all_res_keys.Add("_fame2");
			}
			return _all_res_keys;
		}
	}

	public static ResType StringToResType(string type) {
		if (_res_types == null) { 
			var vals = Enum.GetValues(typeof(ResType));
			_res_types = new Dictionary<string, ResType>();
			foreach(var v in vals) {
				_res_types.Add(v.ToString(), (ResType)v);
			}
		}
		// Unknown strings map to `_unknown` rather than throwing.
		return _res_types.ContainsKey(type) ? _res_types[type] : ResType._unknown;
	}

	public GameRes() {

	}

	public GameRes(ResType type, float value) {
		Add(type, value);
	}

	public string ToDescStrOutlined(string separator) {
		var s = ToDescStr(separator);
		// Only the money token changes; the other icon replacements already happened inside
		// ToDescStr.
		s = s.Replace("(_money)", "(_money2)");
		return s;
	}

	/// <summary>
	/// Without a filter, atoms are emitted in stored order, skipping zero values and negatives of
	/// the types listed in `filter_out_only_if_negative`. With a filter, the output follows the
	/// filter's order. `show_zeros` then emits a zero atom for a type that is absent. Icon tokens
	/// are swapped at the end.
	/// </summary>
	public string ToDescStr(string separator, ResType[] filter = null, bool show_zeros = false, ResType[] filter_out_only_if_negative = null) {
		string res = string.Empty;
		var atoms = ToAtomList();
		var filter_out_neg_list = new List<string>();
		if (filter_out_only_if_negative != null) {
			foreach(var i in filter_out_only_if_negative) {
				filter_out_neg_list.Add(i.ToString());
			}
		}
		if (filter == null) {
			foreach(var v in atoms) {
				if (v.value < 0 && filter_out_neg_list.Contains(v.type)) {
					continue;
				}
				if (v.value == 0) {
					continue;
				}
				var s = v.GetTextDescription();
				if (s.Trim(new char[]{' '}) == string.Empty) {
					continue;
				}
				// GetTextDescription returns "(type)value", so a '#' at index 1 means a
				// "#"-prefixed hidden key.
				if (s.Length >= 2 && s[1] == '#') {
					continue;
				}
				if (res.Length > 0) {
					res += separator;
				}
				res += s;
			}			
		}
		else {
			foreach(var f in filter) {
				GameResAtom? element = null;
				foreach(var v in atoms) {
					if (v.type != f.ToString()) {
						continue;
					}
					element = v;
					break;
				}
				if (!element.HasValue && show_zeros) {
					element = new GameResAtom{type = f.ToString(), fill = 1, };
				}
				if (!element.HasValue) {
					continue;
				}
				string s = element.Value.GetTextDescription();
				if (s.Trim(new char[]{' '}) == string.Empty) {
					continue;
				}
				if (s.Length >= 2 && s[1] == '#') {
					continue;
				}
				if (res.Length > 0) {
					res += separator;
				}
				res += s;
			}
		}		
		res = res.Replace("(_hunger)", "(_icon_food)")
			.Replace ("(_mood)", "(_icon_mood)")
			.Replace ("(_hp)", "(_icon_health)")
			.Replace ("(_energy)", "(_icon_energy)");
		return res;
	}
	
	public string ResTypeToString(ResType type) {
		if (_res_types_r == null) { 
			var vals = Enum.GetValues(typeof(ResType));
			_res_types_r = new Dictionary<ResType, string>();
			foreach(var v in vals) {
				_res_types_r.Add((ResType)v, v.ToString());
			}
		}
		// Never misses, because the cache holds every enum member.
		return _res_types_r[type];
	}
	
	public float Get(ResType type) {
		return Get (ResTypeToString(type));
	}

	public int GetInt(ResType type) {
		return (int)Get(type);
	}

	public int GetInt(string stype) {
		return (int)Get(stype);
	}

	public float Get(string stype) {
		// Absent keys read as 0, so callers cannot tell a missing key from a stored zero.
		int ind = _res_type.IndexOf(stype);
		return ind == -1 ? 0f : _res_v[ind];
	}
	public void Set(ResType type, float value) {
		Set(type.ToString(), value);
	}
	public void Set(string stype, float value) {
		int ind = _res_type.IndexOf(stype);
		if (ind != -1) {
			_res_v[ind] = value;
		}
		else {
			_res_type.Add(stype);
			_res_v.Add(value);
		}
	}
	public void Add(ResType type, float value) {
		Add(type.ToString(), value);
	}
	public void Add(string stype, float value) {
		int ind = _res_type.IndexOf(stype);
		if (ind != -1) {
			_res_v[ind] += value;
		}
		else {
			_res_type.Add(stype);
			_res_v.Add(value);			
		}
	}
	public void Sub(string stype, float value) {
		Add(stype, -value);
	}
	/// <summary>
	/// Changing values while enumerating the key list is fine because Sub on an existing key never
	/// adds or removes keys.
	/// </summary>
	public void SubAllWithSuf(string _suff, float value) {
		foreach(var at in _res_type) {
			if (at.EndsWith(_suff)) {
				Sub(at, value);
			}
		}
		RemoveZeroValues();
	}
	public void Sub(ResType type, float value) {
		Add(type, -value);
	}
	public void Multiply(ResType type, float value) {
		Multiply(type.ToString(), value);
	}
	/// <summary>
	/// The result is rounded to a whole number, e.g. 7 × 1.2 = 8.4 becomes 8. A near-zero value is
	/// left alone so that no new zero entry gets appended.
	/// </summary>
	public void Multiply(string stype, float value) {
		float val = Get(stype);
		if (Math.Abs(val) > 0.0001) {
			Set(stype, Mathf.RoundToInt(val * value));
		}
	}
	
	/// <summary>
	/// Indices are collected from the end downward, so each RemoveAt hits a higher index first and
	/// cannot shift the ones still to remove.
	/// </summary>
	public void RemoveZeroValues() {
		var to_remove = new List<int>();
		for(int i = _res_type.Count-1; i >= 0; --i) {
			if (Math.Abs(_res_v[i]) < 0.0001) {
				to_remove.Add(i);
			}
		}
		foreach(var i in to_remove) {
			_res_type.RemoveAt(i);
			_res_v.RemoveAt(i);
		}
	}
	
	public GameRes Clone() {
		var r = new GameRes();
		// The backward walk with Set appends keys in reverse, so the clone holds the same pairs in
		// the opposite order.
		for (int i = _res_type.Count - 1; i >= 0; --i) {
			r.Set(_res_type[i], _res_v[i]);
		}
		return r;
	}

	public void CloneFrom(GameRes r) {
		_res_type.Clear();
		_res_v.Clear();
		var atoms = r.ToAtomList();
		foreach(var at in atoms) {
			Add(at.type, at.value);
		}
	}
	
	public bool HasNegativeValue() {
		foreach(int i in _res_v) {
			if (i < 0) {
				return true;
			}
		}
		return false;
	}

	public bool IsEmpty() {
		RemoveZeroValues();
		return _res_v.Count == 0;
	}
	
	/// <summary>
	/// Only equal_spend keys get a plan, after zeros are removed. For 25, the interval is max(1,
	/// (int)(10/25)) = 1 and the amount is ceil(2.5) = 3. For 4, the interval is (int)2.5 = 2 and
	/// the amount is 1. The sign of the value is kept on the amount.
	/// </summary>
	public Dictionary<string, int[]> GetStepToGive() { //returns Dictionary[res_key] = [int first - each n round to drop, int second - count to add]
		this.RemoveZeroValues();
		Dictionary<string, int[]> res = new Dictionary<string, int[]>();
		for(int i = 0; i < this._res_type.Count; ++i) {
			if (!ResDesc.GetResDesc(_res_type[i]).equal_spend) {
				continue;
			}
			var step = new int[]{0, 0};
			step[0] = (int)(Mathf.Abs(10f / _res_v[i]));
			if (step[0] < 1) {
				step[0] = 1;
			}
			step[1] = (int)(Mathf.Ceil(Mathf.Abs(_res_v[i] / 10f)) * Mathf.Sign(_res_v[i]));
			res.Add(_res_type[i], step);
		}
		return res;
	}
	/// <summary>
	/// Non-equal_spend values are split into chunks of at most 2, each pushed as its own GameRes.
	/// For example, 5 pushes 2, 2, 1 and -3 pushes -2, -1. Values are truncated to int first.
	/// </summary>
	public Stack<GameRes> GetResStack() {
		var res = new Stack<GameRes>();
		for(int i = 0; i < this._res_type.Count; ++i) {
			if (ResDesc.GetResDesc(_res_type[i]).equal_spend) {
				continue;
			}
			var res_val = (int)_res_v[i];
			int step = 2;
			while(res_val != 0) {
				var gr = new GameRes();
				var s = (int)(Mathf.Min(step, Mathf.Abs(res_val)) * Mathf.Sign(res_val));
				gr.Set(_res_type[i], s);
				res_val -= s;
				res.Push(gr);
			}
		}
		return res;
	}
	public void MultipliNotEqual(float k) {
		for(int i = 0; i < this._res_type.Count; ++i) {
			if (ResDesc.GetResDesc(_res_type[i]).equal_spend) {
				continue;
			}
			_res_v[i] = Mathf.RoundToInt(k * _res_v[i]);
		}
	}
	public void MultipliNotEqual(float k, string[] excl) {
		for(int i = 0; i < this._res_type.Count; ++i) {
			bool skip = false;
			foreach(string s in excl) {
				if (_res_type[i].Contains(s)) {
					skip = true;
					break;
				}
			}
			if (skip || ResDesc.GetResDesc(_res_type[i]).equal_spend) {
				continue;
			}
			_res_v[i] = Mathf.RoundToInt(k * _res_v[i]);
		}
	}
	/// <summary>
	/// On rounds divisible by a key's interval, moves up to the planned amount from this bag into
	/// the result. If the plan covers the whole remainder (ratio ≥ 1), it moves the entire
	/// remaining value instead. `parent_dep` is not read.
	/// </summary>
	public GameRes GetStepDrop(int step, Dictionary<string, int[]> step_dict, DependRes parent_dep) {
		var res = new GameRes();
		for(int i = 0; i < this._res_type.Count; ++i) {
			if (this._res_v[i] != 0 && step_dict.ContainsKey(_res_type[i]) && step % step_dict[_res_type[i]][0] == 0) {
				int add = step_dict[_res_type[i]][1] / _res_v[i] >= 1 ? (int)_res_v[i] : step_dict[_res_type[i]][1];
				res.Add(_res_type[i], add);
				this.Sub(_res_type[i], add);
			}
		}
		return res;
	}
	/// <summary>
	/// For each key in the divider, computes this value divided by the divider value. A ratio of at
	/// least 0.3 flags that key on the player. The returned maximum counts only keys for which the
	/// player's `key + "_T_K"` value is positive.
	/// </summary>
	public float GetResMaxRatio(GameRes divider, CharacterBase player) {
		float res = 0f;
		foreach(string key in divider._res_type) {
			float val = this.Get(key);
			float ch_val = val * 1f / (divider.Get(key));
			if (ch_val >= 0.3f) {
				player.AddTierdsFlagToPlayer(key);
			}
			if (ch_val > res && player.char_res.Get(key + "_T_K") > 0f) {
				res = ch_val;
			}
		}
		return res;
	}
	/// <summary>
	/// Copies this bag's non-zero values for the keys present in `subres`.
	/// </summary>
	public GameRes GetSameSubreses(GameRes subres) {
		var res = new GameRes();
		foreach(string key in subres._res_type) {
			float val = this.Get(key);
			if (Math.Abs(val) > 0.0001) {
				res.Add(key, val);
			}			
		}
		return res;
	}
	public string GetDropResDescription() {
		string res = string.Empty;
		foreach(var key in _res_type) {
			var v = this.Get(key);
			if (Math.Abs(v) < 0.0001) {
				continue;
			}
			if (res.Length > 0) {
				res += ", ";
			}
			if (v > 0) {
				res += "+";
			}
			res += "" + v + " " + Lng.GetCharacteristicName(StringToResType(key), false);
		}
		return res;
	}
	
	public override string ToString() { //overrided to show contents
		string res = string.Empty;
		foreach(var i in _res_type) {
			if (res.Length > 0) {
				res += ", ";
			}
			res += i + "=" + Get(i);
		}
		return "[GameRes: " + res + "]";
	}

	public int GetLevelOf(ResType id) {
		// Stat values are turned into levels through the balance's LevelGrades; only `_str`,
		// `_stm` and `_agl` have grades.
		var grades = GameBalance.me.GetLevelGrades(id);

		return grades.GetLevel((int)this.Get(id));
	}

	public List<string> res_types {get {return _res_type;}}

	/// <summary>
	/// Parameter names drop one leading underscore and get the prefix. Stat keys are passed as
	/// levels with "_lvl" added, e.g. "_str" with prefix "ch_" becomes "ch_str_lvl". All other keys
	/// pass their raw value.
	/// </summary>
	public void PassGameResToMathParser(MathFunctions.MathParser parser, string prefix = "") {
		for (int i = 0; i < this._res_type.Count; ++i) { 
			var res_type = StringToResType(_res_type[i]);
			var name = _res_type[i];
			if (name[0] == '_') {
				name = name.Substring(1);
			}
			if (prefix != string.Empty) {
				name = prefix + name;
			}
			switch(res_type) {
			case ResType._str:
			case ResType._agl:
			case ResType._stm:
				parser.SetParam(name + "_lvl", GetLevelOf(res_type));
				break;
			default:
				parser.SetParam(name, _res_v[i]);
				break;
			}
		}
	}

	/// <summary>
	/// Values are truncated to int. Fill is 1 for equal_spend keys and `tired_k` for the rest.
	/// </summary>
	public List<GameResAtom> ToAtomList(float tired_k = 1) {
		var list = new List<GameResAtom>();
		for(int i = 0; i < this._res_type.Count; ++i) {
			if (ResDesc.GetResDesc(_res_type[i]).equal_spend) {
				list.Add(new GameResAtom{type=_res_type[i], value=(int)_res_v[i], fill=1});
			}
			else {
				list.Add(new GameResAtom{type=_res_type[i], value=(int)_res_v[i], fill=tired_k});
			}
			
		}
		return list;
	}
	
	/// <summary>
	/// True only if every key of `sub` is met or exceeded here. Missing keys count as 0, and `sub`
	/// values are compared after int truncation.
	/// </summary>
	public bool IsEnough(GameRes sub) {
		bool res = true;
		var subs_list = sub.ToAtomList();
		foreach(var s in subs_list) {
			float v = this.Get(s.type);
			if (v < s.value) {
				res = false;
				break;
			}
		}
		return res;
	}

	public void FilterOutHashedStats() {
		for(int i = 0; i < _res_type.Count; ++i) {
			// Setting an existing key to zero keeps the list length, so the forward loop's indices
			// stay valid until RemoveZeroValues runs.
			if (_res_type[i][0] == '#') {
				Set(_res_type[i], 0);
			}
		}
		RemoveZeroValues();
	}

	public void FilterOut(ResType[] types) {
		foreach(var t in types) {
			// For a type not present, Set appends a zero entry, which the following cleanup
			// removes again.
			Set(t, 0);
		}
		RemoveZeroValues();
	}

	/// <summary>
	/// Returns nothing when all three required levels are at most 1. Otherwise it lists them,
	/// wrapping in red markup each level the saved character has not reached.
	/// </summary>
	public string GetStatsAsString(string stats_separator) {
		int str = GetLevelOf(GameRes.ResType._str);
		int agl = GetLevelOf(GameRes.ResType._agl);
		int stm = GetLevelOf(GameRes.ResType._stm);
		if (str <= 1 && stm <= 1 && agl <= 1) {
			return string.Empty;
		}
		bool has_str = MainGame.save.ch.char_res.GetLevelOf(GameRes.ResType._str) >= str;
		bool has_agl = MainGame.save.ch.char_res.GetLevelOf(GameRes.ResType._agl) >= agl;
		bool has_stm = MainGame.save.ch.char_res.GetLevelOf(GameRes.ResType._stm) >= stm;
		return "$str " + (has_str ? string.Empty : "[c][ff4444]") + str + (has_str ? string.Empty : "[-][/c]")
			+ stats_separator + "$agl " + (has_agl ? string.Empty : "[c][ff4444]") + agl + (has_agl ? string.Empty : "[-][/c]")
				+ stats_separator + "$stm " + (has_stm ? string.Empty : "[c][ff4444]") + stm + (has_stm ? string.Empty : "[-][/c]");
	}

	public static string MakeIconsNotOutlined(string pr) {
		pr = pr.Replace("(_hunger)", "(_icon_food)")
			.Replace("(_mood)", "(_icon_mood)")
				.Replace("(_hp)", "(_icon_health)")
					.Replace("(_energy)", "(_icon_energy)");
		pr = pr.Replace("(_str)", "(_icon_str)")
			.Replace ("(_stm)", "(_icon_stm)")
				.Replace ("(_agl)", "(_icon_agl)");
		return pr;
	}
	
	/// <summary>
	/// Every key of either side appears in the result, and sums of zero are dropped. For example,
	/// {a=3} + {a=-3, b=2} gives {b=2}.
	/// </summary>
	public static GameRes operator+(GameRes r1, GameRes r2) {
		var r = r1.Clone();
		for(int i = r2._res_type.Count-1; i >= 0; --i) {
			r.Set(r2._res_type[i], r1.Get(r2._res_type[i]) + r2._res_v[i]);
		}
		r.RemoveZeroValues();
		return r;
	}
	public static GameRes operator-(GameRes r1, GameRes r2) {
		var r = r1.Clone();
		for(int i = r2._res_type.Count-1; i >= 0; --i) {
			r.Set(r2._res_type[i], r1.Get(r2._res_type[i]) - r2._res_v[i]);
		}
		r.RemoveZeroValues();
		return r;
	}
	public static bool operator<(GameRes r1, GameRes r2) { //problem here is that we say it lesser when it can be equal...
		return r2.IsEnough(r1);
	}
	public static bool operator<=(GameRes r1, GameRes r2) { 
		// An empty difference means every key of both sides matches, which supplies the equal
		// case.
		var r = r2 - r1;
		return r.IsEmpty() || r1 < r2;
	}
	public static bool operator>(GameRes r1, GameRes r2) {
		return r1.IsEnough(r2);
	}
	public static bool operator>=(GameRes r1, GameRes r2) {
		var r = r1 - r2;
		return r.IsEmpty() || r1 > r2;
	}
	public static bool operator==(GameRes r1, GameRes r2) {
		if (object.ReferenceEquals(r1, r2)) {
			return true;
		}
		if ((object)r1 == null || (object)r2 == null) {
			return false;
		}
		// Two bags are equal when their difference has no non-zero entry, regardless of key order.
		return (r1 - r2).IsEmpty();
	}
	public static bool operator!=(GameRes r1, GameRes r2) {
		return !(r1 == r2);
	}
	
}

/// <summary>
/// A flattened entry of a GameRes; `fill` carries the tiredness factor chosen in ToAtomList.
/// </summary>
public struct GameResAtom {
	public string type;
	public int value;
	public float fill;
	
	static Dictionary<string, int> dr = null;

	/// <summary>
	/// Fight HP and fight energy get signed, colored text; any other type falls back to a plain
	/// "type: value".
	/// </summary>
	public string GetDropResDescription() {
		var sval = (value > 0 ? "+" : string.Empty) + value;
		if (type == GameRes.ResType.fight_hp.ToString()) {
			return (value > 0 ? "[30ff30]" : "[ff3030]") + sval + " " + GJL.L("res_" + type);
		}
		else if (type == GameRes.ResType.fight_energy.ToString()) {
			return (value > 0 ? "[fdc600]" : "[ff7e00]") + sval + string.Empty + (value > 0 ? "$enp" : "$enm");
		}
		return type + ": " + value;
	}

	/// <summary>
	/// The "(type)value" shape is what ToDescStr and the icon replacements parse. It is empty when
	/// the ResDesc for the type is marked no_dialog.
	/// </summary>
	public string GetTextDescription() {
		var rd = ResDesc.GetResDesc(type);
		if (rd != null && rd.no_dialog) {
			return string.Empty;
		}
		return "(" + type + ")" + value;
	}
	public override string ToString () { 
		return "[" + type + " = " + value + ", fill: " + fill + "]";
	}
	/// <summary>
	/// Ordering key: the four needs first, then strength, agility, stamina, and everything else
	/// last.
	/// </summary>
	public int GetSortingN() {
		switch(type) { 
		case "_hunger":
		case "_energy":
		case "_mood":
		case "_hp":
			return 0;
		case "_str":
			return 1;
		case "_agl":
			return 2;
		case "_stm":
			return 3;
		default:
			return 99;
		}			
	}
}
