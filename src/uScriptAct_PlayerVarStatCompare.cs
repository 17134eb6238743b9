using UnityEngine;
using System;

#pragma warning disable 0108

/// <summary>
/// Compares a player's var or stat with a value. Only the comparison kind is kept here.
/// </summary>
[NodePath("Actions/VHS Story/Player")]
[FriendlyNameAttribute("Player var/stat compare", "")]
public class uScriptAct_PlayerVarStatCompare : uScriptLogic
{
	public enum CompareType
	{
		Equal,
		Less,
		Greater
	}
}
