/*
 * Relays Unity's enable, disable and destroy messages for its own object to three node outputs.
 * Each output is raised only when a handler is attached at that moment.
 */
using UnityEngine;
using System;

#pragma warning disable 0108

[FriendlyNameAttribute("GameObject Events", "Fires an event signal when Instance is enabled, disabled or destroyed.")]
[NodeCopyright("Copyright 2011 by Detox Studios LLC")]
[NodeToolTip("Fires an event signal when Instance is enabled, disabled or destroyed.")]
[NodeAuthor("Detox Studios LLC", "http://www.detoxstudios.com")]
[NodeHelp("http://docs.uscript.net/#3-Working_With_uScript/3.4-Nodes.htm")]
[NodePath("Events/GameObject Events")]
public class uScript_GameObject : uScriptEvent
{
	public delegate void uScriptEventHandler(System.Object sender, EventArgs args);

	public uScript_GameObject() {}
	
	[FriendlyNameAttribute("On Enable")]
	public event uScriptEventHandler EnableEvent;
	
	[FriendlyNameAttribute("On Disable")]
	public event uScriptEventHandler DisableEvent;
	
	[FriendlyNameAttribute("On Destroy")]
	public event uScriptEventHandler DestroyEvent;

	/// <summary>
	/// Unity also calls this when an active object is created, so handlers attached afterwards miss
	/// that first call.
	/// </summary>
	private void OnEnable()
    {
		if( EnableEvent != null )
        {
		    EnableEvent(this, new EventArgs() );
        }
    }

	/// <summary>
	/// Unity calls OnDisable before OnDestroy as well, so destroying an enabled object raises both
	/// outputs in that order.
	/// </summary>
	private void OnDisable()
    {
		if( DisableEvent != null )
        {
		    DisableEvent(this, new EventArgs() );
        }
    }

	private void OnDestroy()
    {
		if( DestroyEvent != null )
        {
		    DestroyEvent(this, new EventArgs() );
        }
    }
}
