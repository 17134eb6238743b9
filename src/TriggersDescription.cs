/*
 * Holds a trigger's Lua text and turns it into a value that GetTriggerState rolls against.
 * OnLoaded decides once whether the text is a plain number, which is parsed right away, or an
 * expression, which is compiled into a GameScript and run on each GetValue call.
 */
using System;
using UnityEngine;

[System.Serializable]
public class TriggersDescription
{
    //SCRIPTS
 
    public string lua_script;

    [System.NonSerialized]
    public bool is_loaded = false;
    private bool _only_numbers;
    private float _parsed_v;



    private GameScript script=new GameScript();

    public TriggersDescription(string lua_str)
    {
        lua_script = lua_str;
    }

   

    public static string CheckLua(string lua_str)
    {
        return lua_str;
    }

    public bool inited
    {
        get { return script != null; }
    }


    public bool GetTriggerState()
    {
        
        // Random.Range for floats includes both ends. A value of 0.25 passes about a quarter of
        // the time, 1 or more always passes, and a negative value never does.
        return UnityEngine.Random.Range(0f, 1f) <= GetValue();
    }

 
    public float GetValue()
    {
        if (script == null)
        {
            OnLoaded();
        }

        if (_only_numbers)
        {
            return _parsed_v; 
        }
        else
        {
            return script.ExecuteExpression();
           
        }
    }

    public void OnLoaded()
    {

       _only_numbers= GJCommons.IsStringOnlyNumbers(ref lua_script);
        script = new GameScript();
        if (!_only_numbers)
        {
            script.FromLuaExpression(lua_script);
        }
        else
        {
            // The invariant culture makes text such as 0.5 parse with a dot as the decimal
            // separator on every system locale.
            _parsed_v = float.Parse(lua_script, System.Globalization.CultureInfo.InvariantCulture);
        }

     

        is_loaded = true;
    }

}
