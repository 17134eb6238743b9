using System;
using System.Reflection;
using UniLua;
using UnityEngine;

/// <summary>
/// The game's one Lua state. Every public static TriggersEngine.L_Name function is the Lua global
/// Name (L_LesVar is LesVar, L_HasPerk is HasPerk, ...).
/// </summary>
public static class GameScriptGlobal {
	static ILuaState _lua_state = null;

	/// <summary>
	/// Made on first use.
	/// </summary>
	public static ILuaState lua_state {
		get {
			if (_lua_state == null) {
				_lua_state = LuaAPI.NewState();
				RegisterTriggerFunctions(_lua_state);
			}
			return _lua_state;
		}
	}

	/// <summary>
	/// Found by reflection, so a function added to TriggersEngine is registered without a change here.
	/// </summary>
	static void RegisterTriggerFunctions(ILuaState lua) {
		foreach(var method in typeof(TriggersEngine).GetMethods(BindingFlags.Public | BindingFlags.Static)) {
			if (!method.Name.StartsWith("L_") || method.ReturnType != typeof(int)) {
				continue;
			}
			var parameters = method.GetParameters();
			if (parameters.Length != 1 || parameters[0].ParameterType != typeof(ILuaState)) {
				continue;
			}
			var function = (CSharpFunctionDelegate)Delegate.CreateDelegate(typeof(CSharpFunctionDelegate), method);
			lua.PushCSharpFunction(function);
			lua.SetGlobal(method.Name.Substring(2));
		}
	}

	public static void DebugLog(string text) {
		Debug.Log("[Lua] " + text);
	}
}
