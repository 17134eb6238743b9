/*
 * Wraps Steam calls. Init runs once: it logs the Steamworks version checks and the persona name
 * and stores the app ID, but only when Steam is up. OnGoalComplete unlocks an achievement named
 * after the goal, and TryOpenURLInOverlay opens a page in the Steam overlay.
 */
using UnityEngine;

public static class PlatformSpecific
{
    static Steamworks.CGameID steam_game_id;
    static bool inited = false;
    public static void Init()
    {
        if (inited) return;
        inited = true;
        Debug.Log("Steam Init Started");
        // A failed version check is only logged, and Init carries on.
        if (!Steamworks.Packsize.Test())
        {
            Debug.LogError("[Steamworks.NET] Packsize Test returned false, the wrong version of Steamworks.NET is being run in this platform.");
        }

        if (!Steamworks.DllCheck.Test())
        {
            Debug.LogError("[Steamworks.NET] DllCheck Test returned false, One or more of the Steamworks binaries seems to be the wrong version.");
        }

        if (!SteamManager.Initialized)
        {
            Debug.LogWarning("Steam not initialized");
            return;
        }

       
        Debug.Log("Steam Init. Username: " + Steamworks.SteamFriends.GetPersonaName());

        steam_game_id = new Steamworks.CGameID(Steamworks.SteamUtils.GetAppID());
    }

    public static void OnGoalComplete(GoalData g)
    {
        if (!SteamManager.Initialized)
        {
            Debug.LogWarning("No steam - no achievement");
            return;
        }


        // The goal's name serves as the achievement's API name. StoreStats sends the change to
        // Steam, and RunCallbacks pumps the pending Steam callbacks.
        Steamworks.SteamUserStats.SetAchievement(g.name);
        Steamworks.SteamUserStats.StoreStats();
        Steamworks.SteamAPI.RunCallbacks();
    }

    public static void TryOpenURLInOverlay(string url)
    {
        Steamworks.SteamFriends.ActivateGameOverlayToWebPage(url);
    }
	
}
