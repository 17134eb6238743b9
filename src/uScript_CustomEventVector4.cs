/*
 * Turns custom events that carry a Vector4 into a typed node output. CustomEvent does nothing when
 * no handler is attached, when the payload is null, or when the payload is not exactly a Vector4.
 * Otherwise it raises OnCustomEventVector4 with the event name, vector and sender in
 * CustomEventVector4Args.
 */
using UnityEngine;
using System;

#pragma warning disable 0108

[NodeToolTip("Fires an event signal when Instance receives a custom event with a Vector4.")]
[NodeAuthor("Detox Studios LLC", "http://www.detoxstudios.com")]
[NodeHelp("http://docs.uscript.net/#3-Working_With_uScript/3.4-Nodes.htm")]
[FriendlyNameAttribute("Custom Event (Vector4)", "Fires an event signal when Instance receives a custom event with a Vector4.")]
[NodeCopyright("Copyright 2011 by Detox Studios LLC")]
[NodePath("Events/Custom Events")]
[NodePropertiesPath("Properties/CustomEventVector4")]

public class uScript_CustomEventVector4 : uScriptEvent
{
	/// <summary>
	/// Delegate declared per node so the event argument is the Vector4 args class.
	/// </summary>
	public delegate void uScriptEventHandler(System.Object sender, CustomEventVector4Args args);

	public uScript_CustomEventVector4() {}
	
	[FriendlyNameAttribute("On Custom Event Vector4")]
	public event uScript_CustomEventVector4.uScriptEventHandler OnCustomEventVector4;

	private void CustomEvent( uScriptCustomEvent.CustomEventData cEventData )
    {
		if( OnCustomEventVector4 != null )
        {
			// A boxed Vector2 or Vector3 has a different runtime type and fails this test, so only
			// Vector4 payloads reach the output.
			if( cEventData.EventData != null && cEventData.EventData.GetType() == typeof(Vector4) )
            {
                // The cast unboxes the payload into a copy stored in the args.
                OnCustomEventVector4(this, new CustomEventVector4Args( cEventData.EventName, (Vector4) cEventData.EventData, cEventData.Sender ) );
			}
        }
    }
	
	public class CustomEventVector4Args : EventArgs
	{
		private System.String m_EventName = "";
		/// <summary>
		/// Replaced in the constructor, so handlers never see this zero.
		/// </summary>
		private Vector4 m_EventData = Vector4.zero;
		private GameObject m_Sender = null;
		
		/// <summary>
		/// Keeps the three values as given; sender may be null.
		/// </summary>
		public CustomEventVector4Args( System.String eventName, Vector4 eventData, GameObject sender )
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
		public Vector4 EventData { get { return m_EventData; } }
	}
}
