// Stand-in for the Unity engine's object model (UnityEngine 4.6): objects, components, game objects,
// transforms and the life cycle, run one frame at a time by PlayerLoop.Step.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string _name = "";
		internal bool destroyed;

		public virtual string name { get { return _name; } set { _name = value; } }

		// Unity's rule: a destroyed object compares equal to null.
		static bool IsNull(Object o) { return ((object)o) == null || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && IsNull(this); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static Object Instantiate(Object original)
		{
			// Instantiate casts any original that is not a GameObject to Component, so a
			// ScriptableObject original throws InvalidCastException here, while Unity returns a
			// copy of it.
			var go = original as GameObject ?? ((Component)original).gameObject;
			var copy = go.source != null ? Resources.Build(go.source, false) : PlayerLoop.Clone(go);
			copy.name = go.name + "(Clone)";
			PlayerLoop.Activate(copy);
			return original is GameObject ? copy : copy.GetComponent(original.GetType());
		}

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj) { if (!IsNull(obj)) PlayerLoop.to_destroy.Add(obj); }
		public static void DestroyImmediate(Object obj) { PlayerLoop.DoDestroy(obj); }

		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			// Only components are searched, so asking for GameObject or a ScriptableObject type
			// gives an empty array in this stub, whereas Unity also returns active game objects
			// and loaded scriptable objects.
			return PlayerLoop.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
		}
	}

	public class ScriptableObject : Object { }

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>(false).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>(bool include_inactive = false) { return gameObject.GetComponentsInChildren<T>(include_inactive); }
		public T GetComponentInParent<T>()
		{
			for (var t = transform; t != null; t = t.parent)
				if (t.gameObject.activeInHierarchy) {
					var c = t.gameObject.GetComponent<T>();
					if (c != null) return c;
				}
			return default(T);
		}
	}

	public class Behaviour : Component
	{
		internal bool _enabled = true;
		internal bool awoken, started;
		public bool enabled {
			get { return _enabled; }
			set {
				if (_enabled == value) return;
				_enabled = value;
				if (awoken && gameObject.activeInHierarchy) PlayerLoop.Send(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour { }

	public sealed class Transform : Component
	{
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }

		public Vector3 position {
			// The stub has no rotation, so world position is only the parent's position plus the
			// parent-scaled local position; Unity also applies every parent's rotation.
			get { return _parent == null ? localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, localPosition); }
			set { localPosition = _parent == null ? value : Unscale(value - _parent.position, _parent.lossyScale); }
		}

		// Keeps the world position and scale, as the engine does.
		public Transform parent {
			get { return _parent; }
			set {
				var pos = position;
				var scale = lossyScale;
				if (_parent != null) _parent.children.Remove(this);
				_parent = value;
				if (value != null) value.children.Add(this);
				localScale = value == null ? scale : Unscale(scale, value.lossyScale);
				position = pos;
			}
		}

		static Vector3 Unscale(Vector3 v, Vector3 s)
		{
			return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal Newtonsoft.Json.Linq.JObject source;	// the prefab description a loaded asset was built from
		internal bool is_asset;
		bool _active = true;
		public int layer;

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			AddRaw(typeof(Transform));
			PlayerLoop.objects.Add(this);
			foreach (var t in components) AddComponent(t);
		}
		internal GameObject(string name, bool is_asset)
		{
			this.name = name;
			this.is_asset = is_asset;
			AddRaw(typeof(Transform));
			if (!is_asset) PlayerLoop.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public bool activeSelf { get { return _active; } }
		public bool activeInHierarchy { get { return _active && !is_asset && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(string type_name)
		{
			var t = Resources.FindType(type_name);
			if (t == null || !typeof(Component).IsAssignableFrom(t)) {
				Debug.LogError("AddComponent asking for invalid type: " + type_name, this);
				return null;
			}
			return AddComponent(t);
		}

		public Component AddComponent(Type type)
		{
			int n = components.Count;
			var c = AddRaw(type);
			if (activeInHierarchy)
				foreach (var b in components.Skip(n).OfType<Behaviour>().ToList()) PlayerLoop.Wake(b);
			return c;
		}

		// Adds the component and those it requires, with no life cycle call.
		internal Component AddRaw(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type) == null) AddRaw(r.m_Type);
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }
		public T GetComponent<T>() { return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault(); }
		public T GetComponentInParent<T>() { return transform.GetComponentInParent<T>(); }

		public T[] GetComponentsInChildren<T>(bool include_inactive = false)
		{
			var res = new List<T>();
			Collect(this, include_inactive, res);
			return res.ToArray();
		}
		static void Collect<T>(GameObject go, bool include_inactive, List<T> res)
		{
			if (!include_inactive && !go.activeInHierarchy && !go.is_asset) return;
			res.AddRange(go.components.Where(c => !c.destroyed).OfType<T>());
			foreach (var ch in go.transform.children.ToArray()) Collect(ch.gameObject, include_inactive, res);
		}

		public void SetActive(bool value)
		{
			if (_active == value) return;
			var before = PlayerLoop.Behaviours(this).Where(b => b.gameObject.activeInHierarchy).ToList();
			_active = value;
			if (value) {
				foreach (var b in PlayerLoop.Behaviours(this).Where(b => b.gameObject.activeInHierarchy && !before.Contains(b)))
					PlayerLoop.Wake(b);
			}
			else {
				foreach (var b in before.Where(b => !b.gameObject.activeInHierarchy && b.enabled))
					PlayerLoop.Send(b, "OnDisable");
			}
		}

		public static GameObject Find(string name)
		{
			// The name is compared whole, so a name containing '/' finds nothing here, while Unity
			// reads it as a path down the hierarchy.
			return PlayerLoop.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public void SendMessage(string method_name, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (var b in components.OfType<MonoBehaviour>().ToArray())
				received |= PlayerLoop.Send(b, method_name, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + method_name + " has no receiver!", this);
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type;
		public RequireComponent(Type type) { m_Type = type; }
	}

	/// <summary>
	/// The engine's frame loop. Step is the one addition the engine has no public name for: the host
	/// and the tests drive frames with it.
	/// </summary>
	public static class PlayerLoop
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> to_destroy = new List<Object>();
		static readonly Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();

		/// <summary>
		/// Runs one frame: advances Time, then Start, Update, LateUpdate, FixedUpdate and OnGUI on every
		/// active enabled behaviour, then the destroys asked for, then the visibility events.
		/// </summary>
		public static void Step(float delta_time)
		{
			Time.deltaTime = delta_time;
			Time.time += delta_time;
			Time.fixedTime += delta_time;
			Time.frameCount++;
			var all = objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
			foreach (var b in all)
				if (!b.started && Runs(b)) {
					b.started = true;
					Send(b, "Start");
				}
			// FixedUpdate and OnGUI each run exactly once per Step, after LateUpdate; Unity runs
			// FixedUpdate zero or more times per frame at a fixed timestep before Update, and
			// OnGUI possibly several times per frame.
			foreach (var m in new[] { "Update", "LateUpdate", "FixedUpdate", "OnGUI" })
				foreach (var b in all)
					if (b.started && Runs(b)) Send(b, m);
			while (to_destroy.Count > 0) {
				var o = to_destroy[0];
				to_destroy.RemoveAt(0);
				DoDestroy(o);
			}
			bool seen = Camera.main != null;	// nothing is drawn, so nothing is culled
			foreach (var r in objects.SelectMany(g => g.components).OfType<Renderer>().ToList())
				SetVisible(r, seen && r.enabled && r.gameObject.activeInHierarchy);
		}

		/// <summary>Tells the renderer's object OnBecameVisible or OnBecameInvisible when its visibility changes.</summary>
		static void SetVisible(Renderer r, bool visible)
		{
			if (r.visible == visible) return;
			r.visible = visible;
			r.gameObject.SendMessage(visible ? "OnBecameVisible" : "OnBecameInvisible", null, SendMessageOptions.DontRequireReceiver);
		}

		static bool Runs(Behaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		internal static IEnumerable<Behaviour> Behaviours(GameObject go) { return go.GetComponentsInChildren<Behaviour>(true); }

		internal static void Wake(Behaviour b)
		{
			if (!b.awoken) {
				b.awoken = true;
				Send(b, "Awake");
			}
			if (b.enabled && !b.destroyed) Send(b, "OnEnable");
		}

		internal static void Activate(GameObject go)
		{
			foreach (var b in Behaviours(go).ToList())
				if (b.gameObject.activeInHierarchy) Wake(b);
		}

		/// <summary>
		/// Calls the message on the behaviour, whatever the method's visibility; returns whether it has
		/// one. An exception in it is logged, as the engine does.
		/// </summary>
		internal static bool Send(Behaviour b, string message, object arg = null)
		{
			var type = b.GetType();
			var key = type.FullName + ":" + message;
			MethodInfo m;
			if (!_methods.TryGetValue(key, out m)) {
				for (var t = type; m == null && t != typeof(MonoBehaviour) && t != typeof(Behaviour); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == message && x.GetParameters().Length <= 1);
				_methods[key] = m;
			}
			if (m == null) return false;
			try {
				m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + "\n" + e.InnerException.StackTrace, b);
			}
			return true;
		}

		internal static void DoDestroy(Object o)
		{
			if (o == null) return;
			var go = o as GameObject;
			if (go == null) {
				var c = o as Component;
				if (c == null) { o.destroyed = true; return; }	// an asset, such as a texture
				if (c is Renderer) SetVisible((Renderer)c, false);
				if (c is Behaviour) Retire((Behaviour)c);
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			foreach (var r in go.GetComponentsInChildren<Renderer>(true)) SetVisible(r, false);
			foreach (var b in Behaviours(go).ToList()) Retire(b);
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			foreach (var g in go.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject)) {
				g.destroyed = true;
				foreach (var c in g.components) c.destroyed = true;
				objects.Remove(g);
			}
		}

		static void Retire(Behaviour b)
		{
			if (b.destroyed) return;
			if (b.awoken && b.enabled && b.gameObject.activeInHierarchy) Send(b, "OnDisable");
			if (b.awoken) Send(b, "OnDestroy");
		}

		/// <summary>
		/// A copy of a game object made in code: the same tree, each component's serialized fields copied,
		/// references inside the tree pointing at the copies.
		/// </summary>
		internal static GameObject Clone(GameObject go)
		{
			var map = new Dictionary<Object, Object>();
			var copy = CloneTree(go, null, map);
			foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
				foreach (var f in Resources.SerializedFields(pair.Key.GetType())) {
					var v = f.GetValue(pair.Key);
					Object mapped;
					f.SetValue(pair.Value, v is Object && map.TryGetValue((Object)v, out mapped) ? mapped : v);
				}
			return copy;
		}

		static GameObject CloneTree(GameObject go, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(go.name, false);
			copy.layer = go.layer;
			copy.SetActive(go.activeSelf);
			map[go] = copy;
			map[go.transform] = copy.transform;
			copy.transform.localPosition = go.transform.localPosition;
			copy.transform.localScale = go.transform.localScale;
			if (parent != null) {
				copy.transform.parent = parent;
				copy.transform.localPosition = go.transform.localPosition;
				copy.transform.localScale = go.transform.localScale;
			}
			foreach (var c in go.components.Skip(1)) {
				var cc = copy.components.FirstOrDefault(x => x.GetType() == c.GetType() && !map.ContainsValue(x)) ?? copy.AddRaw(c.GetType());
				if (c is Behaviour) ((Behaviour)cc)._enabled = ((Behaviour)c)._enabled;
				map[c] = cc;
			}
			foreach (var ch in go.transform.children) CloneTree(ch.gameObject, copy.transform, map);
			return copy;
		}
	}
}
