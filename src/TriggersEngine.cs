/*
 * Provides the C# functions that Lua trigger scripts call to read game state. Each reads its
 * arguments from the Lua stack and returns 1, the number of results it reports. Tests push 1.0 for
 * true and 0.0 for false, so an expression's result can serve directly as a probability in
 * TriggersDescription. Variable tests read the player's character resources through GetVal.
 */
using System.Linq;
using UniLua;
using UnityEngine;

public class TriggersEngine
{
    //get value of variable inside of game (called from lua)
    private static float GetVal(string key)
    {
        float var = MainGame.save.ch.char_res.Get(key);
        
        // For the keys _agl, _str and _stm, the resource's level replaces the raw value read
        // above.
        if (key == "_agl" || key == "_str" || key == "_stm")
        {
            var = MainGame.save.ch.char_res.GetLevelOf(GameRes.StringToResType(key));
        }

        return var;
    }

    #region lua functions
    //less then : <
    public static int L_LesVar(ILuaState s)
    {
        string key = s.L_CheckString(1);
        int val = s.L_CheckInteger(2);
        // L_CheckInteger makes the threshold an integer, while the float value is compared against
        // it; for example, 4.5 against 5 gives 1.0.
        float x = GetVal(key) < val ? 1.0f:0.0f;
        
        s.PushNumber(x);
        return 1;
    }

    //less or equal then <=
    public static int L_LesEqVar(ILuaState s)
    {
        string key = s.L_CheckString(1);
        int val = s.L_CheckInteger(2);
        
        float x = GetVal(key) <= val ? 1.0f : 0.0f;
        s.PushNumber(x);
        
        return 1;
    }

    //More then >
    public static int L_MoreVar(ILuaState s)
    {
        string key = s.L_CheckString(1);
        int val = s.L_CheckInteger(2);
        float x = GetVal(key) > val ? 1.0f : 0.0f;
        s.PushNumber(x);
        return 1;
    }

    //more or equal >=
    public static int L_MoreEqVar(ILuaState s)
    {
        string key = s.L_CheckString(1);
        int val = s.L_CheckInteger(2);
        float x = GetVal(key) >= val ? 1.0f : 0.0f;
       
        s.PushNumber(x);
        return 1;
    }

    //Equal
    public static int L_EqualVar(ILuaState s)
    {
        string key = s.L_CheckString(1);
        int val = s.L_CheckInteger(2);
        float x = GetVal(key) == val ? 1.0f : 0.0f;
        s.PushNumber(x);
        return 1;
    }

    //Add variable ( second param is a value to add) 
    public static int L_AddVar(ILuaState s)
    {
        string key = s.L_CheckString(1);
        int val = s.L_CheckInteger(2);
        GameScriptGlobal.DebugLog("Add var '" + key + "', value: " + val);
        // Adds val to the named resource on the player's character; no value is pushed back to
        // Lua.
        MainGame.save.ch.AddCharRes(key, val);
        return 1;
    }

    //Does player have perk
    public static int L_HasPerk(ILuaState s)
    {
        string key = s.L_CheckString(1);
        float x = MainGame.save.ch.HasPerk(key) ? 1.0f : 0.0f;
        s.PushNumber(x);
        return 1;
    }

    //quests fail state
    public static int L_IsQuestFaild(ILuaState s)
    {
        // Quest tests take an integer quest id as their only argument.
        int key = s.L_CheckInteger(1);
        float x = MainGame.save.ch.quests.IsQuestFaild(key) ? 1.0f : 0.0f;
        s.PushNumber(x);
        return 1;
    }

    //Quests succeed state
    public static int L_IsQuestSucced(ILuaState s)
    {
        int key = s.L_CheckInteger(1);
        float x = MainGame.save.ch.quests.IsQuestSucced(key) ? 1.0f : 0.0f;
        s.PushNumber(x);
        return 1;
    }

    //True of quest is in progress
    public static int L_IsQuestInUse(ILuaState s)
    {
        int key = s.L_CheckInteger(1);
        float x = MainGame.save.ch.quests.IsQuestCurrent(key) ? 1.0f : 0.0f;
        s.PushNumber(x);
        return 1;
    }

    public static int L_ProblVar(ILuaState s)
    {
        string key = s.L_CheckString(1);
        float min = (float)s.L_CheckNumber(2);
        float max = (float)s.L_CheckNumber(3);

        float var =GetVal(key);
        // This is a linear ramp clamped to 0..1. With min 10 and max 20, a value of 15 gives 0.5,
        // 8 gives 0 and 25 gives 1. A max below min reverses the ramp, so with min 20 and max 10,
        // a value of 12 gives 0.8.
        float x = (var - min) / (max - min);

        if (x < 0) x = 0;
        if (x > 1) x = 1;

        s.PushNumber(x);
        

        return 1;

      
        
    }

    #endregion

    public static int L_InventoryItemInRange(ILuaState s)
    {
        // The item id is argument 1 even though it is read last. Both bounds are inclusive, so min
        // 2 and max 5 pass for any amount from 2 through 5.
        int min = s.L_CheckInteger(2);
        int max = s.L_CheckInteger(3);
        int item_id = s.L_CheckInteger(1);
        int amount = MainGame.save.ch.inventory.GetAmount(item_id);

        float x = (amount >= min && amount <= max)? 1.0f : 0.0f;
        s.PushNumber(x);
        
        
        return 1;
    }


    public static int L_LeaguePlace(ILuaState s)
    {
        int leauge_id = s.L_CheckInteger(1);
        int place = s.L_CheckInteger(2);

        // Passes when the league place number is place or lower; place 3, for example, accepts 1,
        // 2 and 3.
        float x = (MainGame.save.ch.GetLeaguePlace(leauge_id) <= place) ? 1.0f : 0.0f;
        s.PushNumber(x);

        return 1;
    }

    public static int L_LeagueScore(ILuaState s)
    {
        int leauge_id = s.L_CheckInteger(1);
        int score = s.L_CheckInteger(2);

        int p = MainGame.save.ch.GetLeagueScore(leauge_id);
        // Passes when the league score is at least the given score.
        float x = (p >= score) ? 1.0f : 0.0f;
        s.PushNumber(x);

        return 1;
    }
}
