/*
 * Shows a text on the black screen and turns its two callbacks into node outputs: Out fires from
 * the first delegate and MaxDark from the second.
 */
using UnityEngine;
using System;

#pragma warning disable 0108

/// <summary>
/// Shows the black screen with a text
/// </summary>
[NodePath("Actions/VHS Story/General")]
[NodeAuthor("CyreVex", "http://www.studio.example")]
[NodeCopyright("Copyright 2014 by CyreVex")]
[FriendlyNameAttribute("Black Screen", "")]
public class uScriptAct_BlackScreen : uScriptLogic
{
	/// <summary>
	/// Out is an event rather than a constant bool, so the graph only continues once the screen
	/// calls back.
	/// </summary>
	public event uScript_GameObject.uScriptEventHandler Out;
	public event uScript_GameObject.uScriptEventHandler MaxDark;
	
	
	public void In([FriendlyNameAttribute("Text", "")] string txt) 
	{
		MainGame.me.gui_elements.black_screen.ShowText(GJL.L(txt), delegate ()
        {
			if (Out != null)
				Out(this, new EventArgs());
		},
		delegate ()
        {
			if (MaxDark != null)
				MaxDark(this, new EventArgs() );
		}
		);

	}
}
