/*
 * Defines a perk held as balance data. Each perk has chance triggers that decide when it is gained
 * or lost, script text that runs on gain and on loss, parameter modificators applied to a
 * character, and resource multipliers used during fights. InitPerkGainTriggers and
 * InitPerkloseTriggers load the triggers and compile the script text, so each must run before the
 * matching IsReady check and Start script. Display texts come from localization keys built from
 * the perk name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PerkData : BalanceBase
{
    //Triggers
    public List<string> gain_key;
    public string gain_lua;

    public string lose_lua;

    public float buff_len_days;
    public TriggersDescription gain_trigger;
    public TriggersDescription lose_trigger;
    public DependRes daily_income;
    public string description = string.Empty;
    public PerkType perk_type = PerkType.Normal;

    //Var changing
    public List<ModificatorData> modificators = new List<ModificatorData>();
    [System.NonSerialized]
    private string _tooltip;

    //perk effects during fight
    public List<PerkEffects> effectses = new List<PerkEffects>();
    private GameScript _on_gain_script = new GameScript();
    private GameScript _on_lose_script = new GameScript();

    public bool IsReadyToBeGained()
    {
        return gain_trigger.GetTriggerState();
    }

    public bool IsReadyToBeLost()
    {
        
        return lose_trigger.GetTriggerState();
    }

    public void InitPerkGainTriggers()
    {
        gain_trigger.OnLoaded();
        _on_gain_script.FromString(gain_lua);
    }

    public void InitPerkloseTriggers()
    {
        
        lose_trigger.OnLoaded();

        _on_lose_script.FromString(lose_lua);

    }

    public void StartGainScripts()
    {
        _on_gain_script.Execute();
    }

    public void StartLoseScript()
    {
        _on_lose_script.Execute();
    }

    /// <summary>
    /// Applies every modificator to the character's resources in list order. Each one reads the
    /// parameter's current value, computes a new value through a math parser loaded once with the
    /// character's resources, and writes the result back.
    /// </summary>
    public void ProcessPerkVarChanges(CharacterBase c,bool backwards = false)
    {
        
        float val;
        MathFunctions.MathParser math_parser = new MathFunctions.MathParser();
        c.char_res.PassGameResToMathParser(math_parser);
        for (int i = 0; i < modificators.Count; i++)
        {

            val = 0;

            // Going backwards sets the parameter to 0 for AddScript; any other action logs an
            // error, and the parameter is still written with 0 below.
            if (backwards)
            {
                switch (modificators[i].act)
                {
                    case ModificatorData.Action.AddScript:
                        val = 0;
                        break;
                    default:
                        Debug.LogError("Can't backward perk with action " + modificators[i].act+", perk = "+this.name);
                        break;
                }

            }
            else
            {
                val = modificators[i].ApplyModificator(math_parser, c.char_res.Get(modificators[i].param));
            }

            c.char_res.Set(modificators[i].param, val);
        }
    }


    public string description_text
    {
        get
        {
          return GJL.L("perk_d_" + name);
        }
    }
    public string display_name
    {
        get
        {
            return GJL.L("perk_" + name);
        }
    }

    public string tooltip_text
    {
        get
        {
            // The tooltip is built on the first read and cached in _tooltip, so later reads return
            // the same string; only an empty result is rebuilt.
            if (string.IsNullOrEmpty(this._tooltip))
            {
                this._tooltip = "H^" + this.display_name + "|^" + this.description_text;
            }
            return _tooltip;
        }

    }


    public enum PerkType
    {
        Normal,
        Invisible
    }

    /// <summary>
    /// Each effect whose type equals P_RES passes its resource and factor to res.Multiply; effects
    /// of other types are skipped. The same res that was passed in is returned.
    /// </summary>
    public GameRes GetPerkRes(CharacterBase charecter,GameRes res)
    {
        foreach (PerkEffects e in effectses)
        {
            if (e.type == PerkEffects.P_RES)
            {
                res.Multiply(e.res_name, e.multiply);
            }
            
        }

        return res;
    }
}

[System.Serializable]
public class PerkEffects
{
    /// <summary>
    /// This type value marks an effect as a resource multiplier, which is the only kind GetPerkRes
    /// reads.
    /// </summary>
    public const int P_RES = 1;
      
    public int type;
    public GameRes.ResType res_name;
    public float multiply = 1.0f;
}
