using UnityEngine;
using System;

#pragma warning disable 0108

[NodePath("Events/Game Events")]
[NodeAutoAssignMasterInstance( true )]
[FriendlyNameAttribute("GUI Events", "Fires GUI-related events.")]
[NodeCopyright("Copyright 2011 by Detox Studios LLC")]
[NodeToolTip("Fires GUI-related events.")]
[NodeAuthor("Detox Studios LLC", "http://www.detoxstudios.com")]
[NodeHelp("http://docs.uscript.net/#3-Working_With_uScript/3.4-Nodes.htm")]

public class uScript_GUI : uScriptEvent
{
	public delegate void uScriptEventHandler(System.Object sender, GUIEventArgs args);

	public uScript_GUI() {}
	
	[FriendlyNameAttribute("On GUI")]
	public event uScriptEventHandler OnGui;

	/// <summary>
	/// Unity can call OnGUI several times per frame (layout, repaint, input), so handlers may run
	/// more than once per frame.
	/// </summary>
	private void OnGUI()
    {
		if( OnGui != null )
        {
		    // Both values are sampled at the moment of this call; GUI.changed is global, not tied
		    // to one control, and the focused name is empty when nothing has focus.
		    OnGui(this, new GUIEventArgs( GUI.changed, GUI.GetNameOfFocusedControl() ) );
        }
    }
	
	public class GUIEventArgs : EventArgs
	{
		private System.Boolean m_GUIChanged = false;
		private System.String m_FocusedControl = "";
		
		public GUIEventArgs( System.Boolean guiChanged, System.String focusedControl )
		{
			this.m_GUIChanged = guiChanged;
			this.m_FocusedControl = focusedControl;
		}
		
		/// <summary>
		/// Output Node: Returns True when any active GUI control has its content data changed. NOTE: This is not control-specific, it is global. 
		/// </summary>
		[FriendlyNameAttribute("GUI Changed", "Returns True when any active GUI control has its content data changed. NOTE: This is not control-specific, it is global.")]
		[SocketState(false, false)]
		public System.Boolean GUIChanged { get { return m_GUIChanged; } }
		
		/// <summary>
		/// Output Node: Returns the GUI control that has focus.
		/// </summary>
		[FriendlyNameAttribute("Focused Control", "Returns the GUI control that has focus.")]
		[SocketState(false, false)]
		public System.String FocusedControl { get { return m_FocusedControl; } }
	}
}
