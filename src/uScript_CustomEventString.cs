/*
 * Turns custom events that carry a string into a typed node output. CustomEvent receives the raw
 * event data and drops it unless a handler is attached and the payload is a non-null string. It
 * then raises OnCustomEventString with the name, text and sender wrapped in CustomEventStringArgs.
 */
using UnityEngine;
using System;

#pragma warning disable 0108

[FriendlyNameAttribute("Custom Event (String)", "Fires an event signal when Instance receives a custom event with a string.")]
[NodeCopyright("Copyright 2011 by Detox Studios LLC")]
[NodeToolTip("Fires an event signal when Instance receives a custom event with a string.")]
[NodeAuthor("Detox Studios LLC", "http://www.detoxstudios.com")]
[NodeHelp("http://docs.uscript.net/#3-Working_With_uScript/3.4-Nodes.htm")]
[NodePath("Events/Custom Events")]
[NodePropertiesPath("Properties/CustomEventString")]

public class uScript_CustomEventString : uScriptEvent
{
	/// <summary>
	/// Declared per node so the event can carry the string-typed argument class.
	/// </summary>
	public delegate void uScriptEventHandler(System.Object sender, CustomEventStringArgs args);

	public uScript_CustomEventString() {}
	
	[FriendlyNameAttribute("On Custom Event String")]
	public event uScriptEventHandler OnCustomEventString;

	private void CustomEvent( uScriptCustomEvent.CustomEventData cEventData )
    {
		if( OnCustomEventString != null )
        {
			// The exact type test means this node silently ignores events with any other payload,
			// or with no payload.
			if( cEventData.EventData != null && cEventData.EventData.GetType() == typeof(String) )
            {
                OnCustomEventString(this, new CustomEventStringArgs( cEventData.EventName, (String) cEventData.EventData, cEventData.Sender ) );
			}
        }
    }
	
	public class CustomEventStringArgs : EventArgs
	{
		/// <summary>
		/// These initial values only last until the constructor, which overwrites all three fields.
		/// </summary>
		private System.String m_EventName = "";
		private System.String m_EventData = "";
		private GameObject m_Sender = null;
		
		/// <summary>
		/// Stores the values unchanged; sender may be null when the event came without one.
		/// </summary>
		public CustomEventStringArgs( System.String eventName, System.String eventData, GameObject sender )
		{
			this.m_Sender = sender;
			this.m_EventData = eventData;
			this.m_EventName = eventName;
		}
	
		/// <summary>
		/// Output Node: The GameObject that sent this event (if available).
		/// </summary>	
		[FriendlyNameAttribute("Sender", "The GameObject that sent this event (if available).")]
		public GameObject Sender { get { return m_Sender; } }
		
		/// <summary>
		/// Output Node: The name of the custom event.
		/// </summary>	
		[FriendlyNameAttribute("Event Name", "The name of the custom event.")]
		public System.String EventName { get { return m_EventName; } }
		
		/// <summary>
		/// Output Node: The variable that was sent with this event.
		/// </summary>	
		[FriendlyNameAttribute("Event Data", "The variable that was sent with this event.")]
		public System.String EventData { get { return m_EventData; } }
	}
}
