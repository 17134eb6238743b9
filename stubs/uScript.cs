// uScript (the visual scripting runtime, global namespace): small working replacement. The bases of
// action nodes, event nodes and graphs, the custom event broadcast that a graph's "send custom event"
// node does, and the node attributes that the editor reads (kept here as plain data).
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

public enum ContinueExecution { WhenFinished, Immediately }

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

[AttributeUsage(AttributeTargets.All)]
public class FriendlyNameAttribute : Attribute
{
	public string name, desc;
	public FriendlyNameAttribute(string name) : this(name, "") { }
	public FriendlyNameAttribute(string name, string desc) { this.name = name; this.desc = desc; }
}

[AttributeUsage(AttributeTargets.All)]
public class NodePathAttribute : Attribute
{
	public string path;
	public NodePathAttribute(string path) { this.path = path; }
}

[AttributeUsage(AttributeTargets.All)]
public class NodePropertiesPathAttribute : Attribute
{
	public string path;
	public NodePropertiesPathAttribute(string path) { this.path = path; }
}

[AttributeUsage(AttributeTargets.All)]
public class NodeCopyrightAttribute : Attribute
{
	public string copyright;
	public NodeCopyrightAttribute(string copyright) { this.copyright = copyright; }
}

[AttributeUsage(AttributeTargets.All)]
public class NodeToolTipAttribute : Attribute
{
	public string tool_tip;
	public NodeToolTipAttribute(string tool_tip) { this.tool_tip = tool_tip; }
}

[AttributeUsage(AttributeTargets.All)]
public class NodeAuthorAttribute : Attribute
{
	public string author, url;
	public NodeAuthorAttribute(string author, string url) { this.author = author; this.url = url; }
}

[AttributeUsage(AttributeTargets.All)]
public class NodeHelpAttribute : Attribute
{
	public string url;
	public NodeHelpAttribute(string url) { this.url = url; }
}

[AttributeUsage(AttributeTargets.All)]
public class NodeAutoAssignMasterInstanceAttribute : Attribute
{
	public bool auto_assign;
	public NodeAutoAssignMasterInstanceAttribute(bool auto_assign) { this.auto_assign = auto_assign; }
}

/// <summary>Whether a node's socket is shown, and whether it is locked.</summary>
[AttributeUsage(AttributeTargets.All)]
public class SocketStateAttribute : Attribute
{
	public bool visible, locked;
	public SocketStateAttribute(bool visible, bool locked) { this.visible = visible; this.locked = locked; }
}

[AttributeUsage(AttributeTargets.All)]
public class DefaultValueAttribute : Attribute
{
	public object value;
	public DefaultValueAttribute(object value) { this.value = value; }
}
