/*
 * Applies a list of text modifiers to the saved character's resources, then redraws the HUD once
 * after all of them are applied.
 */
using UnityEngine;
using System;
#pragma warning disable 0108

/// <summary>
/// Modifies the character's resources
/// </summary>
[FriendlyNameAttribute("Char Res Modify", "")]
[NodePath("Actions/VHS Story/General")]
[NodeAuthor("CyreVex", "http://www.studio.example")]
[NodeCopyright("Copyright 2015 by CyreVex")]

public class uScriptAct_CharResModify : uScriptLogic
{
	public bool Out { get { return true; } }

	public void In([FriendlyNameAttribute("Modifiers", "Format is like 'a=1' or 'b+=2'")] string[] modifs)
	{
		foreach (string modif in modifs)
		{
			if (!modif.Contains("="))
			{
				Debug.LogError("Wrong param modifier: " + modif);
				continue;
			}

			// "a=1" splits to ["a","1"] and sets a to 1. "b+=2" splits to ["b+","2"]; the trailing
			// '+' is cut off and 2 is added. "c-=3" subtracts 3. Text with two '=' signs or an
			// empty name is logged and skipped.
			string[] modif_split = modif.Split('=');

			if (modif_split.Length != 2 || modif_split[0].Length == 0)
			{
				Debug.LogError("Wrong param modifier: " + modif);
				continue;
			}
			
			char what_to_do = modif_split[0][modif_split[0].Length-1];
			
			if (what_to_do == '+' || what_to_do == '-')
			{
				 modif_split[0] = modif_split[0].Substring(0, modif_split[0].Length-1);
			}
			else
				what_to_do = '=';

			string name = modif_split[0].Trim(' ');
			
			// The value part must parse as an integer, and int.Parse throws otherwise, for example
			// on "a=".
			int value = int.Parse(modif_split[1].Trim(' '));

			Debug.Log(name + " " + what_to_do + " " + value);

			switch (what_to_do)
			{
			case '=':
				MainGame.save.ch.char_res.Set(name, value);
				break;
			case '+':
				MainGame.save.ch.AddCharRes(name, value);
				break;
			case '-':
				MainGame.save.ch.AddCharRes(name, -value);
				break;
			default:
				Debug.LogError("Wrong param modifier: " + modif);
				break;
			}
		}

		MainGame.me.gui_elements.hud.Redraw();
	}
}
