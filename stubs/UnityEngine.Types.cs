// Stand-in for the Unity engine's value types, services and built-in components (UnityEngine 4.6):
// only what the game's scripts use. Nothing is drawn or heard: renderers, cameras and audio sources
// keep their state, as the engine would show it.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		/// <summary>
		/// Equals uses the tolerance of Vector3's ==, unlike Unity, whose Vector2.Equals compares x
		/// and y exactly.
		/// </summary>
		public override bool Equals(object o) { return o is Vector2 && (Vector3)this == (Vector2)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2; }
		public override string ToString() { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ")"; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public static float Distance(Vector3 a, Vector3 b) { var d = a - b; return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z); }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		// Equal when closer than the engine's tolerance.
		public static bool operator ==(Vector3 a, Vector3 b) { var d = a - b; return d.x * d.x + d.y * d.y + d.z * d.z < 9.99999944E-11f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		/// <summary>
		/// Equals uses the same tolerance here; Unity's Vector3.Equals compares the components
		/// exactly.
		/// </summary>
		public override bool Equals(object o) { return o is Vector3 && this == (Vector3)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }
		public override string ToString() { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ", " + z.ToString("F1") + ")"; }
	}

	public struct Vector4
	{
		public float x, y, z, w;
		public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Vector4 zero { get { return new Vector4(0, 0, 0, 0); } }
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ", " + w + ")"; }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Vector2 center { get { return new Vector2(x + width / 2, y + height / 2); } }
	}

	public static class Mathf
	{
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Min(float a, float b) { return Math.Min(a, b); }
		public static float Sign(float f) { return f >= 0 ? 1 : -1; }
		public static float Ceil(float f) { return (float)Math.Ceiling(f); }
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
	}

	public static class Random
	{
		static System.Random _rnd = new System.Random();
		public static int seed { set { _rnd = new System.Random(value); } }
		/// <summary>Both ends included.</summary>
		public static float Range(float min, float max) { return min + (max - min) * _rnd.Next(0, 1000001) / 1000000f; }
		/// <summary>max excluded.</summary>
		public static int Range(int min, int max) { return max <= min ? min : _rnd.Next(min, max); }
	}

	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Debug
	{
		public static void Log(object message, Object context = null) { Write(message, LogType.Log); }
		public static void LogWarning(object message, Object context = null) { Write(message, LogType.Warning); }
		public static void LogError(object message, Object context = null) { Write(message, LogType.Error); }

		static void Write(object message, LogType type)
		{
			var text = message == null ? "Null" : message.ToString();
			Console.WriteLine((type == LogType.Log ? "" : type + ": ") + text);
			Application.Raise(text, type);
		}
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public static event LogCallback logMessageReceived;
		public static string loadedLevelName = "";

		/// <summary>
		/// Listeners always get an empty stack trace here, where Unity passes the logging call's
		/// trace.
		/// </summary>
		internal static void Raise(string text, LogType type) { if (logMessageReceived != null) logMessageReceived(text, "", type); }

		/// <summary>Scenes are not written: the level asked for is only recorded.</summary>
		public static void LoadLevelAsync(string level_name) { loadedLevelName = level_name; }
	}

	public static class Time
	{
		static readonly Stopwatch _clock = Stopwatch.StartNew();
		/// <summary>
		/// Plain fields that nothing in this stub advances; Unity updates them every frame.
		/// </summary>
		public static float deltaTime, time, fixedTime;
		public static int frameCount;
		public static float realtimeSinceStartup { get { return (float)_clock.Elapsed.TotalSeconds; } }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 1280 by 720 that code may overwrite; Unity reports the real window size and is
		/// read-only.
		/// </summary>
		public static int width = 1280, height = 720;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
	}

	public static class GUI
	{
		static string _focused = "";
		public static bool changed;
		public static string GetNameOfFocusedControl() { return _focused; }
		public static void FocusControl(string name) { _focused = name ?? ""; }
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1;
		public bool loop;
		float _volume = 1;
		bool _playing;
		public float volume { get { return _volume; } set { _volume = Math.Max(0, Math.Min(1, value)); } }
		public bool isPlaying { get { return _playing; } }
		/// <summary>Plays nothing without a clip, or while the source is disabled or its object inactive.</summary>
		public void Play() { _playing = clip != null && enabled && gameObject.activeInHierarchy; }
		void OnDisable() { _playing = false; }
		public void Stop() { _playing = false; }
		public void Pause() { _playing = false; }
	}

	public class Animator : Behaviour
	{
		public float speed = 1;
		readonly Dictionary<string, int> _ints = new Dictionary<string, int>();
		readonly HashSet<string> _triggers = new HashSet<string>();
		public void SetInteger(string name, int value) { _ints[name] = value; }
		public int GetInteger(string name) { int v; return _ints.TryGetValue(name, out v) ? v : 0; }
		/// <summary>
		/// A trigger stays set here for good; Unity clears it once a transition uses it.
		/// </summary>
		public void SetTrigger(string name) { _triggers.Add(name); }
		public bool GetBool(string name) { return _triggers.Contains(name); }
	}

	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
	public enum RenderTextureFormat { ARGB32 = 0, Depth = 1 }

	public class Texture : Object
	{
		public int width, height;
		public FilterMode filterMode;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { this.width = width; this.height = height; }
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public Rect rect;
	}

	public class Material : Object
	{
		readonly Dictionary<string, float> _floats = new Dictionary<string, float>();
		public Texture mainTexture;
		public void SetFloat(string name, float value) { _floats[name] = value; }
		public float GetFloat(string name) { float v; return _floats.TryGetValue(name, out v) ? v : 0; }
	}

	public class Renderer : Behaviour
	{
		internal bool visible;	// as last told to its object by OnBecameVisible / OnBecameInvisible
		Material _material;
		/// <summary>Each renderer has its own instance.</summary>
		public Material material { get { return _material ?? (_material = new Material { name = name + " (Instance)" }); } set { _material = value; } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		public Vector2 center;
	}

	public class Camera : Behaviour
	{
		public RenderTexture targetTexture;
		const float orthographicSize = 5;	// the engine's default

		/// <summary>
		/// The first enabled camera, with no regard to tags; Unity's Camera.main requires the
		/// MainCamera tag.
		/// </summary>
		public static Camera main { get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled); } }

		/// <summary>A renderer is not rebuilt: nothing is drawn into the target.</summary>
		public void Render() { }

		/// <summary>An orthographic camera: the screen's centre is the camera's position.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float k = 2 * orthographicSize / Screen.height;
			var c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * k, c.y + (p.y - Screen.height / 2f) * k, c.z + p.z);
		}
	}
}
