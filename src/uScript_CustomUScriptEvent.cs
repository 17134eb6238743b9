/*
 * Fires On Script Start once each time the CustomUScript on the same object has its started flag
 * set, as CustomUScript.Create and ForceStart do.
 */
using UnityEngine;
using System;

#pragma warning disable 0108

[FriendlyNameAttribute("Custom uScript Events", "")]
[NodePath("Events/VHS Story")]
[NodeCopyright("Copyright 2014 by CyreVex")]

public class uScript_CustomUScriptEvent : uScriptEvent
{
	public delegate void uScriptEventHandler(System.Object sender, EventArgs args);

	public uScript_CustomUScriptEvent() {}
	
	[FriendlyNameAttribute("On Script Start")]
	public event uScriptEventHandler uScriptStart;
	
	private void Update() {

		CustomUScript csc = GetComponent<CustomUScript>();

		if (csc != null) 
		{
			if (csc.started)
			{
				// Cleared before raising the event, so the next frame does not fire it again.
				csc.started = false;
				
				if (uScriptStart != null)
					uScriptStart(this, new EventArgs() );
			}
		}

	}
}
