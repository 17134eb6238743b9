// Stands in for Steamworks.NET and the Steam client it talks to: a client in this process that
// keeps the user's achievements and the overlay's page. SteamManager (global) says whether it runs.
using System;
using System.Collections.Generic;

// Stands in for the game's SteamManager (the Steam start-up behaviour): Initialized while the client runs.
public static class SteamManager
{
	static bool _running = true;

	public static bool Initialized { get { return _running; } }

	// The tests' switch: Shutdown stops the stand-in client, Start restarts it.
	public static void Shutdown()
	{
		_running = false;
	}

	public static void Start()
	{
		_running = true;
	}
}

namespace Steamworks
{
	public static class Packsize
	{
		public static bool Test() { return true; }
	}

	public static class DllCheck
	{
		public static bool Test() { return true; }
	}

	public static class SteamAPI
	{
		// The stand-in client does its work at once, so no callback is ever pending.
		public static void RunCallbacks() { }
	}

	public struct AppId_t
	{
		public uint m_AppId;

		public AppId_t(uint value) { m_AppId = value; }
	}

	public struct CGameID
	{
		public ulong m_GameID;

		public CGameID(AppId_t app) { m_GameID = app.m_AppId; }
	}

	public static class SteamUtils
	{
		// 480: Valve's public test app.
		public static AppId_t GetAppID() { return new AppId_t(480); }
	}

	public static class SteamFriends
	{
		// The page last shown in the overlay (null if none); the overlay only opens while the client runs.
		public static string overlay_page;

		public static string GetPersonaName() { return Environment.UserName; }

		public static void ActivateGameOverlayToWebPage(string url)
		{
			if (SteamManager.Initialized)
				overlay_page = url;
		}
	}

	public static class SteamUserStats
	{
		static readonly HashSet<string> _pending = new HashSet<string>();
		static readonly HashSet<string> _stored = new HashSet<string>();

		public static bool SetAchievement(string name)
		{
			if (!SteamManager.Initialized)
				return false;
			_pending.Add(name);
			return true;
		}

		public static bool StoreStats()
		{
			if (!SteamManager.Initialized)
				return false;
			_stored.UnionWith(_pending);
			_pending.Clear();
			return true;
		}

		public static bool GetAchievement(string name, out bool achieved)
		{
			achieved = SteamManager.Initialized && _stored.Contains(name);
			return SteamManager.Initialized;
		}
	}
}
