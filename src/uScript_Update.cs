/*
 * Forwards Unity's three per-object update messages to node outputs. Each call creates fresh
 * EventArgs and is skipped when no handler is attached.
 */
using UnityEngine;
using System;

#pragma warning disable 0108

[NodePath("Events/Game Events")]
[NodeAuthor("Detox Studios LLC", "http://www.detoxstudios.com")]
[NodeHelp("http://docs.uscript.net/#3-Working_With_uScript/3.4-Nodes.htm")]
[NodeCopyright("Copyright 2011 by Detox Studios LLC")]
[FriendlyNameAttribute("Global Update", "Fires an event signal when various global events (Update, LateUpdate, and FixedUpdate) take place.")]
[NodeToolTip("Fires an event signal when various global events take place.")]
[NodeAutoAssignMasterInstance( true )]
public class uScript_Update : uScriptEvent
{
	public delegate void uScriptEventHandler(System.Object sender, EventArgs args);

	public uScript_Update() {}
	
	[FriendlyNameAttribute("On Update")]
	public event uScriptEventHandler OnUpdate;
	
	[FriendlyNameAttribute("On Late Update")]
	public event uScriptEventHandler OnLateUpdate;
	
	[FriendlyNameAttribute("On Fixed Update")]
	public event uScriptEventHandler OnFixedUpdate;

	/// <summary>
	/// Runs once per rendered frame while the component is enabled.
	/// </summary>
	private void Update()
    {
		if( OnUpdate != null )
        {
		    OnUpdate(this, new EventArgs() );
        }
    }

	/// <summary>
	/// Runs after every Update of the frame, so its handlers see the results of those updates.
	/// </summary>
	private void LateUpdate()
    {
		if( OnLateUpdate != null )
        {
		    OnLateUpdate(this, new EventArgs() );
        }
    }

	/// <summary>
	/// Runs on the fixed physics timestep, which can happen zero or several times in one frame.
	/// </summary>
	private void FixedUpdate()
    {
		if( OnFixedUpdate != null )
        {
		    OnFixedUpdate(this, new EventArgs() );
        }
    }
}
