// Stand-in for the Unity engine's Resources folder: assets are read from Resources/ beside the program.
// One JSON form serves every asset with fields (a prefab's GameObject tree, or a ScriptableObject);
// any other file is a blank placeholder for a clip, sprite or texture named by its path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> _assets = new Dictionary<string, Object>();
		static Dictionary<string, GameObject> _prefab_names = new Dictionary<string, GameObject>();
		// Like the engine, loading gives each serialized list or object field a new instance.
		static readonly JsonSerializer _serializer = JsonSerializer.Create(new JsonSerializerSettings {
			ContractResolver = new EngineContract(), ObjectCreationHandling = ObjectCreationHandling.Replace, Converters = { new EngineObjectConverter() } });

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		/// <summary>Null when the path holds nothing of that type.</summary>
		public static Object Load(string path, Type type)
		{
			var dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
			var file = Directory.Exists(dir) ? Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path)) : null;
			if (file == null) return null;
			var json = file.EndsWith(".json");
			var key = json ? path : path + ":" + type.Name;
			Object asset;
			if (!_assets.TryGetValue(key, out asset)) {
				asset = json ? FromJson(JObject.Parse(File.ReadAllText(file))) : Placeholder(file, type);
				if (asset != null) asset.name = Path.GetFileName(path);
				_assets[key] = asset;
			}
			var go = asset as GameObject;
			if (go != null && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
			return type.IsInstanceOfType(asset) ? asset : null;
		}

		static Object Placeholder(string file, Type type)
		{
			if (type == typeof(TextAsset)) return new TextAsset { text = File.ReadAllText(file) };
			if (type == typeof(Texture) || type == typeof(Texture2D)) return new Texture2D(0, 0, TextureFormat.RGBA32, false);
			if (type == typeof(Sprite) || type == typeof(AudioClip)) return (Object)Activator.CreateInstance(type);
			return null;
		}

		static Object FromJson(JObject j)
		{
			if (j["components"] != null || j["children"] != null) return Build(j, true);
			var so = (Object)Activator.CreateInstance(FindType((string)j["type"]), true);
			_serializer.Populate(j.CreateReader(), so);
			return so;
		}

		internal static Type FindType(string name)
		{
			return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name) ?? a.GetType("UnityEngine." + name)).FirstOrDefault(t => t != null);
		}

		/// <summary>
		/// Builds a prefab's tree: a loaded asset (outside the world), or a fresh copy in the world, not
		/// yet woken. A reference field names a GameObject of the same tree, else a Resources path.
		/// </summary>
		internal static GameObject Build(JObject j, bool as_asset)
		{
			var fields = new List<KeyValuePair<Component, JObject>>();
			var names = new Dictionary<string, GameObject>();
			var root = BuildTree(j, null, as_asset, fields, names);
			var outer = _prefab_names;
			_prefab_names = names;
			try {
				foreach (var f in fields) _serializer.Populate(f.Value.CreateReader(), f.Key);
			}
			finally {
				_prefab_names = outer;
			}
			if (as_asset) root.source = j;
			return root;
		}

		static GameObject BuildTree(JObject j, Transform parent, bool as_asset, List<KeyValuePair<Component, JObject>> fields, Dictionary<string, GameObject> names)
		{
			var go = new GameObject((string)j["name"] ?? "", as_asset);
			if (!names.ContainsKey(go.name)) names[go.name] = go;
			go.SetActive((bool?)j["active"] ?? true);
			go.layer = (int?)j["layer"] ?? 0;
			go.transform.parent = parent;
			go.transform.localPosition = j["position"] != null ? j["position"].ToObject<Vector3>() : Vector3.zero;
			go.transform.localScale = j["scale"] != null ? j["scale"].ToObject<Vector3>() : Vector3.one;
			foreach (JObject c in j["components"] ?? new JArray()) {
				var type = FindType((string)c["type"]);
				fields.Add(new KeyValuePair<Component, JObject>(go.GetComponent(type) ?? go.AddRaw(type), c));
			}
			foreach (JObject ch in j["children"] ?? new JArray()) BuildTree(ch, go.transform, as_asset, fields, names);
			return go;
		}

		/// <summary>Fields as the engine serializes them: public or [SerializeField], never [NonSerialized].</summary>
		internal static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (var t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized && !f.IsInitOnly)
						yield return f;
		}

		class EngineContract : DefaultContractResolver
		{
			protected override List<MemberInfo> GetSerializableMembers(Type type) { return SerializedFields(type).Cast<MemberInfo>().ToList(); }

			protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization serialization)
			{
				var p = base.CreateProperty(member, serialization);
				p.Readable = p.Writable = true;
				return p;
			}
		}

		class EngineObjectConverter : JsonConverter
		{
			public override bool CanConvert(Type type) { return typeof(Object).IsAssignableFrom(type); }
			public override bool CanWrite { get { return false; } }
			public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) { throw new NotSupportedException(); }

			public override object ReadJson(JsonReader reader, Type type, object existing, JsonSerializer serializer)
			{
				var s = (string)reader.Value;
				if (s == null) return null;
				GameObject go;
				if (!_prefab_names.TryGetValue(s, out go)) return Load(s, type);
				return type.IsAssignableFrom(typeof(GameObject)) ? go : (object)go.GetComponent(type);
			}
		}
	}
}
