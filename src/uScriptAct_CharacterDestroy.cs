/*
 * Calls DestroyMe on the given CharacterGfx. There is no null check, so a non-null character is
 * required, and Out is a constant true.
 */
using UnityEngine;
using System;

#pragma warning disable 0108

/// <summary>
/// Destroys the character.
/// </summary>
[NodePath("Actions/VHS Story/Character")]
[NodeAuthor("CyreVex", "http://www.studio.example")]
[NodeCopyright("Copyright 2015 by CyreVex")]
[FriendlyNameAttribute("Char: Destroy", "")]
public class uScriptAct_CharacterDestroy : uScriptLogic
{
	public bool Out { get { return true; } }
	
	public void In([FriendlyNameAttribute("CharGfx", "The CharacterGfx.")] CharacterGfx ch) 
	{
		ch.DestroyMe();
	}
}
