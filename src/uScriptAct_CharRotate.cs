/*
 * Turns a CharacterGfx to the given side, Front by default, using the Side enum from the say node.
 */
using UnityEngine;
using System;

#pragma warning disable 0108

/// <summary>
/// Rotates the character.
/// </summary>
[FriendlyNameAttribute("Char rotate", "")]
[NodePath("Actions/VHS Story/Character")]
[NodeAuthor("CyreVex", "http://www.studio.example")]
[NodeCopyright("Copyright 2015 by CyreVex")]

public class uScriptAct_CharRotate : uScriptLogic
{
    public bool Out { get { return true; } }
    
    public void In([FriendlyNameAttribute("CharGfx", "The CharacterGfx.")] CharacterGfx ch, 
                     [DefaultValue(uScriptAct_CharacterSay.Side.Front), FriendlyNameAttribute("Side", "")] [SocketState(false, false)] uScriptAct_CharacterSay.Side side = uScriptAct_CharacterSay.Side.Front)
    {
		// A null character only logs an error; Out is a constant true, so the graph continues
		// either way.
		if (ch == null) {
			Debug.LogError("Character is null");
			return;
		}
		ch.SetCharRotation(side);
    }
}
