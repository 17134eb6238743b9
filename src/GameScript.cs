using System;
using UniLua;
using UnityEngine;

/// <summary>
/// A piece of Lua run in GameScriptGlobal's state: statements (FromString + Execute) or one
/// expression whose value is wanted (FromLuaExpression + ExecuteExpression).
/// </summary>
public class GameScript {
	/// <summary>
	/// How many scripts are running now; a script may run another from a function it calls.
	/// </summary>
	static int _running_scripts = 0;

	string _chunk = string.Empty;

	public void FromString(string lua) {
		_chunk = IsBlank(lua) ? string.Empty : lua;
	}

	public void FromLuaExpression(string expr) {
		_chunk = IsBlank(expr) ? string.Empty : "return " + expr;
	}

	public void Execute() {
		Run();
	}

	/// <summary>
	/// The expression's value; 0 for an empty script, a value that is not a number, or an error.
	/// </summary>
	public float ExecuteExpression() {
		return Run();
	}

	public static bool IsAnyScriptRunning() {
		return _running_scripts > 0;
	}

	static bool IsBlank(string s) {
		return s == null || s.Trim().Length == 0;
	}

	/// <summary>
	/// Runs the chunk and gives its first result as a number. The Lua stack is left as it was found.
	/// </summary>
	float Run() {
		if (_chunk.Length == 0) {
			return 0f;
		}
		ILuaState lua = GameScriptGlobal.lua_state;
		int top = lua.GetTop();
		++_running_scripts;
		try {
			ThreadStatus status = lua.L_DoString(_chunk);
			if (status != ThreadStatus.LUA_OK) {
				Debug.LogError("Lua error (" + status + "): " + lua.ToString(-1) + "\nscript: " + _chunk);
				return 0f;
			}
			return lua.GetTop() > top ? (float)lua.ToNumber(top + 1) : 0f;
		}
		catch (Exception e) {
			Debug.LogError("Lua script failed: " + e + "\nscript: " + _chunk);
			return 0f;
		}
		finally {
			lua.SetTop(top);
			--_running_scripts;
		}
	}
}
