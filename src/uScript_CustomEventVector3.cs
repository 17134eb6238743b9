/*
 * Turns custom events that carry a Vector3 into a typed node output. CustomEvent acts only when a
 * handler is attached and the payload is a non-null boxed Vector3. It then raises
 * OnCustomEventVector3 with the event name, vector and sender wrapped in CustomEventVector3Args.
 */
using UnityEngine;
using System;

#pragma warning disable 0108

[NodeCopyright("Copyright 2011 by Detox Studios LLC")]
[NodeToolTip("Fires an event signal when Instance receives a custom event with a Vector3.")]
[NodeAuthor("Detox Studios LLC", "http://www.detoxstudios.com")]
[NodeHelp("http://docs.uscript.net/#3-Working_With_uScript/3.4-Nodes.htm")]
[NodePath("Events/Custom Events")]
[FriendlyNameAttribute("Custom Event (Vector3)", "Fires an event signal when Instance receives a custom event with a Vector3.")]
[NodePropertiesPath("Properties/CustomEventVector3")]

public class uScript_CustomEventVector3 : uScriptEvent
{
	/// <summary>
	/// Per-node delegate type whose second parameter is the Vector3 args class.
	/// </summary>
	public delegate void uScriptEventHandler(System.Object sender, CustomEventVector3Args args);

	public uScript_CustomEventVector3() {}
	
	[FriendlyNameAttribute("On Custom Event Vector3")]
	public event uScript_CustomEventVector3.uScriptEventHandler OnCustomEventVector3;

	private void CustomEvent( uScriptCustomEvent.CustomEventData cEventData )
    {
		if( OnCustomEventVector3 != null )
        {
			// The GetType test is exact, so a Vector2 or Vector4 payload is skipped here even
			// though those types convert to Vector3 in code.
			if( cEventData.EventData != null && cEventData.EventData.GetType() == typeof(Vector3) )
            {
                // Unboxing copies the vector, so the args hold their own value.
                OnCustomEventVector3(this, new CustomEventVector3Args( cEventData.EventName, (Vector3) cEventData.EventData, cEventData.Sender ) );
			}
        }
    }
	
	public class CustomEventVector3Args : EventArgs
	{
		private System.String m_EventName = "";
		/// <summary>
		/// Overwritten by the constructor, so zero is never seen by handlers.
		/// </summary>
		private Vector3 m_EventData = Vector3.zero;
		private GameObject m_Sender = null;
		
		/// <summary>
		/// Stores the values unchanged; sender may be null.
		/// </summary>
		public CustomEventVector3Args( System.String eventName, Vector3 eventData, GameObject sender )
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
		public Vector3 EventData { get { return m_EventData; } }
	}
}
