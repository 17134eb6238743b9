/// <summary>
/// uScript Unity Version implementer
/// </summary>
using UnityEngine;

public class uScriptUnityVersion : uScriptIUnityVersion
{
	public uScriptUnityVersion()
    {
    }

    /// <summary>
    /// Fixed value, not read from the running engine, so it stays 4.6 whatever version runs.
    /// </summary>
    public float Version
    {
        get
        {
            return 4.6f;
        }
    }
}
