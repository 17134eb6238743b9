/*
 * Forwards Unity's visibility messages to two node outputs, raising each one only when a handler
 * is attached.
 */
using UnityEngine;
using System;

#pragma warning disable 0108

[NodePath("Events/GameObject Events")]
[FriendlyNameAttribute("Visibility Events", "Fires an event signal when various GameObject visibility events (Became Visible, Became Invisible) take place.")]
[NodeHelp("http://docs.uscript.net/#3-Working_With_uScript/3.4-Nodes.htm")]
[NodeAuthor("Detox Studios LLC", "http://www.detoxstudios.com")]
[NodeCopyright("Copyright 2011 by Detox Studios LLC")]
[NodeToolTip("Fires an event signal when various GameObject visibility events (Became Visible, Became Invisible) take place.")]

public class uScript_Visibility : uScriptEvent
{
	public delegate void uScriptEventHandler(System.Object sender, EventArgs args);

	public uScript_Visibility() {}
	
	[FriendlyNameAttribute("On Became Visible")]
	public event uScriptEventHandler BecameVisible;
	
	[FriendlyNameAttribute("On Became Invisible")]
	public event uScriptEventHandler BecameInvisible;

	/// <summary>
	/// Unity sends this when a renderer on the object becomes visible to any camera, so without a
	/// Renderer it never arrives. In the editor, scene view cameras count too.
	/// </summary>
	private void OnBecameVisible()
    {
		if( BecameVisible != null )
        {
		    BecameVisible(this, new EventArgs() );
        }
    }

	/// <summary>
	/// Sent when no camera sees the renderer any longer, so it pairs with BecameVisible.
	/// </summary>
	private void OnBecameInvisible()
    {
		if( BecameInvisible != null )
        {
		    BecameInvisible(this, new EventArgs() );
        }
    }
}
