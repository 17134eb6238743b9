using UnityEngine;
using System;

#pragma warning disable 0108

/// <summary>
/// Makes a character say a line. Only the side is kept here.
/// </summary>
[NodePath("Actions/VHS Story/Character")]
[FriendlyNameAttribute("Char: Say", "")]
public class uScriptAct_CharacterSay : uScriptLogic
{
	/// <summary>
	/// Graphs cast plain integers to it (0, 1, 2): the order must not change.
	/// </summary>
	public enum Side
	{
		Front,
		Left,
		Right
	}
}
