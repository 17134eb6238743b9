// Stands in for UniLua (a Lua interpreter with Lua's C-style stack API), rebuilt over MoonSharp:
// the stack calls below drive a MoonSharp script.
using System;
using System.Collections.Generic;
using System.Globalization;
using MoonSharp.Interpreter;

namespace UniLua
{
	public delegate int CSharpFunctionDelegate(ILuaState lua);

	public enum ThreadStatus { LUA_OK, LUA_ERRRUN, LUA_ERRSYNTAX }

	public interface ILuaState
	{
		string L_CheckString(int narg);
		int L_CheckInteger(int narg);
		double L_CheckNumber(int narg);
		void PushNumber(double n);
		void PushCSharpFunction(CSharpFunctionDelegate f);
		void SetGlobal(string name);
		ThreadStatus L_DoString(string s);
		double ToNumber(int index);
		string ToString(int index);
		int GetTop();
		void SetTop(int index);
	}

	public static class LuaAPI
	{
		public static ILuaState NewState()
		{
			// MoonSharp takes the engine stand-in for the real engine; scripts come from strings only.
			Script.DefaultOptions.ScriptLoader = new MoonSharp.Interpreter.Loaders.FileSystemScriptLoader();
			return new LuaState();
		}
	}

	class LuaState : ILuaState
	{
		// A C# function as Lua sees it; name is the global it was first set to (for error messages).
		class CSharpFunction
		{
			public CSharpFunctionDelegate f;
			public string name = "?";
		}

		/// <summary>
		/// The state starts with MoonSharp's soft-sandbox modules already loaded, whereas a new Lua
		/// state has no standard library until its libraries are opened.
		/// </summary>
		readonly Script script = new Script(CoreModules.Preset_SoftSandbox);
		List<DynValue> stack = new List<DynValue>();
		string frame_name = "?";

		DynValue At(int index)
		{
			int i = index < 0 ? stack.Count + index : index - 1;
			return i >= 0 && i < stack.Count ? stack[i] : DynValue.Nil;
		}

		// Lua's message, in MoonSharp's words: "bad argument #n to 'f' (number expected, got boolean)".
		ScriptRuntimeException ArgError(int narg, DataType expected)
		{
			return narg > stack.Count ? ScriptRuntimeException.BadArgumentNoValue(narg - 1, frame_name, expected)
				: ScriptRuntimeException.BadArgument(narg - 1, frame_name, expected, At(narg).Type, false);
		}

		public string L_CheckString(int narg)
		{
			DynValue v = At(narg);
			if (narg < 1 || narg > stack.Count || (v.Type != DataType.String && v.Type != DataType.Number))
				throw ArgError(narg, DataType.String);
			return Str(v);
		}

		public double L_CheckNumber(int narg)
		{
			double? n = narg >= 1 && narg <= stack.Count ? At(narg).CastToNumber() : null;
			if (n == null)
				throw ArgError(narg, DataType.Number);
			return n.Value;
		}

		public int L_CheckInteger(int narg)
		{
			return (int)Math.Truncate(L_CheckNumber(narg));
		}

		public void PushNumber(double n)
		{
			stack.Add(DynValue.NewNumber(n));
		}

		public void PushCSharpFunction(CSharpFunctionDelegate f)
		{
			var fn = new CSharpFunction { f = f };
			var cb = new CallbackFunction((ctx, args) => Call(fn, args));
			cb.AdditionalData = fn;
			stack.Add(DynValue.NewCallback(cb));
		}

		// Runs a C# function in a fresh frame holding its arguments; its last n pushed values are returned.
		DynValue Call(CSharpFunction fn, CallbackArguments args)
		{
			List<DynValue> caller_stack = stack;
			string caller_name = frame_name;
			stack = new List<DynValue>();
			frame_name = fn.name;
			try
			{
				for (int i = 0; i < args.Count; i++)
					stack.Add(args[i]);
				int n = fn.f(this);
				if (n <= 0)
					return DynValue.Void;
				var results = new DynValue[n];
				for (int i = 0; i < n; i++)
					results[i] = At(i - n);
				return n == 1 ? results[0] : DynValue.NewTuple(results);
			}
			finally
			{
				stack = caller_stack;
				frame_name = caller_name;
			}
		}

		public void SetGlobal(string name)
		{
			DynValue v = At(-1);
			SetTop(-2);
			if (v.Type == DataType.ClrFunction && v.Callback.AdditionalData is CSharpFunction fn && fn.name == "?")
				fn.name = name;
			script.Globals.Set(name, v);
		}

		public ThreadStatus L_DoString(string s)
		{
			try
			{
				DynValue r = script.DoString(s);
				if (r.Type == DataType.Tuple)
					stack.AddRange(r.Tuple);
				else if (r.Type != DataType.Void)
					stack.Add(r);
				return ThreadStatus.LUA_OK;
			}
			catch (SyntaxErrorException e)
			{
				stack.Add(DynValue.NewString(e.DecoratedMessage ?? e.Message));
				return ThreadStatus.LUA_ERRSYNTAX;
			}
			catch (InterpreterException e)
			{
				stack.Add(DynValue.NewString(e.DecoratedMessage ?? e.Message));
				return ThreadStatus.LUA_ERRRUN;
			}
		}

		public double ToNumber(int index)
		{
			return At(index).CastToNumber() ?? 0;
		}

		public string ToString(int index)
		{
			// Any value gives a string here, such as a printed form for a table, a boolean or nil,
			// while Lua's lua_tolstring gives null for anything that is neither a string nor a
			// number.
			return Str(At(index));
		}

		static string Str(DynValue v)
		{
			if (v.Type == DataType.Number)
				return v.Number.ToString("R", CultureInfo.InvariantCulture);
			return v.CastToString() ?? v.ToPrintString();
		}

		public int GetTop()
		{
			return stack.Count;
		}

		public void SetTop(int index)
		{
			int n = index < 0 ? Math.Max(0, stack.Count + index + 1) : index;
			if (n < stack.Count)
				stack.RemoveRange(n, stack.Count - n);
			while (stack.Count < n)
				stack.Add(DynValue.Nil);
		}
	}
}
