/*
 * Turns custom events that carry a Vector2 into a typed node output. CustomEvent drops the event
 * unless a handler is attached and the payload is a non-null Vector2. It then raises
 * OnCustomEventVector2 with the event name, vector and sender packed into CustomEventVector2Args.
 */
using UnityEngine;
using System;

#pragma warning disable 0108

[FriendlyNameAttribute("Custom Event (Vector2)", "Fires an event signal when Instance receives a custom event with a Vector2.")]
[NodeCopyright("Copyright 2011 by Detox Studios LLC")]
[NodeToolTip("Fires an event signal when Instance receives a custom event with a Vector2.")]
[NodeAuthor("Detox Studios LLC", "http://www.detoxstudios.com")]
[NodeHelp("http://docs.uscript.net/#3-Working_With_uScript/3.4-Nodes.htm")]
[NodePath("Events/Custom Events")]
[NodePropertiesPath("Properties/CustomEventVector2")]

public class uScript_CustomEventVector2 : uScriptEvent
{
	/// <summary>
	/// Declared inside the node so the event's second argument is the Vector2-specific args class.
	/// </summary>
	public delegate void uScriptEventHandler(System.Object sender, CustomEventVector2Args args);

	public uScript_CustomEventVector2() {}
	
	[FriendlyNameAttribute("On Custom Event Vector2")]
	public event uScript_CustomEventVector2.uScriptEventHandler OnCustomEventVector2;

	private void CustomEvent( uScriptCustomEvent.CustomEventData cEventData )
    {
		if( OnCustomEventVector2 != null )
        {
			// The payload arrives as object. A boxed Vector2 matches only typeof(Vector2) exactly,
			// so a Vector3 or Vector4 payload does not pass here.
			if( cEventData.EventData != null && cEventData.EventData.GetType() == typeof(Vector2) )
            {
                // The cast unboxes the payload and copies the vector into the args.
                OnCustomEventVector2(this, new CustomEventVector2Args( cEventData.EventName, (Vector2) cEventData.EventData, cEventData.Sender ) );
			}
        }
    }
	
	public class CustomEventVector2Args : EventArgs
	{
		private System.String m_EventName = "";
		/// <summary>
		/// Vector2.zero only holds until the constructor assigns the real payload.
		/// </summary>
		private Vector2 m_EventData = Vector2.zero;
		private GameObject m_Sender = null;
		
		/// <summary>
		/// Keeps the three values as given; sender may be null.
		/// </summary>
		public CustomEventVector2Args( System.String eventName, Vector2 eventData, GameObject sender )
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
		public Vector2 EventData { get { return m_EventData; } }
	}
}
