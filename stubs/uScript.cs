// uScript (the visual scripting runtime, global namespace): small working replacement. The bases of
// action nodes, event nodes and graphs, the custom event broadcast that a graph's "send custom event"
// node does, and the node attributes, which only the editor reads: they hold nothing here.
using System;
using UnityEngine;

/// <summary>Base of action nodes and graphs.</summary>
[Serializable]
public class uScriptLogic { }

/// <summary>Base of event nodes: a behaviour that raises its events from engine messages.</summary>
public class uScriptEvent : MonoBehaviour { }

public interface uScriptIUnityVersion
{
	float Version { get; }
}

public enum ContinueExecution { WhenFinished }

public static class uScriptCustomEvent
{
	public class CustomEventData
	{
		public CustomEventData(string event_name, object event_data, GameObject sender)
		{
			EventName = event_name;
			EventData = event_data;
			Sender = sender;
		}

		public string EventName { get; private set; }
		public object EventData { get; private set; }
		public GameObject Sender { get; private set; }
	}

	/// <summary>Sends the message "CustomEvent" with the event to every active game object.</summary>
	public static void BroadcastCustomEvent(string name, object data, GameObject sender)
	{
		var e = new CustomEventData(name, data, sender);
		foreach (var t in UnityEngine.Object.FindObjectsOfType<Transform>())
			if (t != null && t.gameObject.activeInHierarchy)
				t.gameObject.SendMessage("CustomEvent", e, SendMessageOptions.DontRequireReceiver);
	}
}

public class FriendlyNameAttribute : Attribute
{
	public FriendlyNameAttribute(string name) { }
	public FriendlyNameAttribute(string name, string desc) { }
}

public class NodePathAttribute : Attribute
{
	public NodePathAttribute(string path) { }
}

public class NodePropertiesPathAttribute : Attribute
{
	public NodePropertiesPathAttribute(string path) { }
}

public class NodeCopyrightAttribute : Attribute
{
	public NodeCopyrightAttribute(string copyright) { }
}

public class NodeToolTipAttribute : Attribute
{
	public NodeToolTipAttribute(string tool_tip) { }
}

public class NodeAuthorAttribute : Attribute
{
	public NodeAuthorAttribute(string author, string url) { }
}

public class NodeHelpAttribute : Attribute
{
	public NodeHelpAttribute(string url) { }
}

public class NodeAutoAssignMasterInstanceAttribute : Attribute
{
	public NodeAutoAssignMasterInstanceAttribute(bool auto_assign) { }
}

public class SocketStateAttribute : Attribute
{
	public SocketStateAttribute(bool visible, bool locked) { }
}

public class DefaultValueAttribute : Attribute
{
	public DefaultValueAttribute(object value) { }
}
