// DOTween (DG.Tweening): small working replacement. Tweens start on their own, the frame after they are
// made, and are advanced each frame by game time (Time.deltaTime) through a hidden behaviour on a
// GameObject made on first use. A tween reads its start value when it starts playing; a tween appended
// to a sequence plays inside it, at its place in the sequence's timeline. As DOTween's safe mode, a
// tween whose target Transform is destroyed is dropped, and an error in a callback is logged.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();
	public delegate T DOGetter<T>();
	public delegate void DOSetter<T>(T v);

	/// <summary>Unset is DOTween's default ease, OutQuad.</summary>
	public enum Ease { Unset, InOutQuad, InCubic, InBounce, InSine }

	public static class DOTween
	{
		static readonly List<Tween> _playing = new List<Tween>();
		static GameObject _runner;

		public static Sequence Sequence() { return Play(new Sequence()); }

		public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float end, float duration)
		{
			float from = 0;
			return Play(new Tweener(null, duration, () => from = getter(), k => setter(k >= 1 ? end : from + (end - from) * k)));
		}

		internal static T Play<T>(T t) where T : Tween
		{
			t.born_frame = Time.frameCount;
			_playing.Add(t);
			if (_runner == null) _runner = new GameObject("[DOTween]", typeof(TweenRunner));
			return t;
		}

		internal static void Unplay(Tween t) { _playing.Remove(t); }

		// One frame: every tween made before this frame moves on by dt; those that end are dropped.
		internal static void Update(float dt)
		{
			foreach (var t in _playing.ToArray()) {
				if (t.born_frame >= Time.frameCount || !_playing.Contains(t)) continue;
				bool over;
				try {
					t.elapsed += dt;
					over = t.Goto(t.elapsed);
				}
				catch (Exception e) {
					Debug.LogError("DOTween: a tween failed and was dropped: " + e.GetType().Name + ": " + e.Message);
					over = true;
				}
				if (over) _playing.Remove(t);
			}
		}

		internal static void Fire(TweenCallback cb)
		{
			if (cb == null) return;
			try {
				cb();
			}
			catch (Exception e) {
				Debug.LogError("DOTween: error in a tween callback: " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
			}
		}
	}

	// The hidden behaviour that the engine's frame runs.
	class TweenRunner : MonoBehaviour
	{
		void Update() { DOTween.Update(Time.deltaTime); }
	}

	public abstract class Tween
	{
		// Tolerance on time, so that steps adding up to a duration reach it despite float rounding.
		internal const double EPS = 1e-5;
		public TweenCallback onComplete;
		internal int born_frame;
		internal double elapsed;

		internal abstract double Duration { get; }

		/// <summary>Moves the tween to its local time t; true once it is over (completed or dropped).</summary>
		internal abstract bool Goto(double t);

		protected bool Complete()
		{
			DOTween.Fire(onComplete);
			return true;
		}
	}

	public class Tweener : Tween
	{
		internal Ease ease = Ease.Unset;
		readonly Transform _target;
		readonly float _duration;
		readonly Action _begin;			// reads the start value
		readonly Action<float> _apply;	// sets the value at eased progress k (1: the end value)
		bool _started;

		internal Tweener(Transform target, float duration, Action begin, Action<float> apply)
		{
			_target = target;
			_duration = duration;
			_begin = begin;
			_apply = apply;
		}

		internal override double Duration { get { return _duration; } }

		internal override bool Goto(double t)
		{
			if ((object)_target != null && _target == null) return true;	// target destroyed: dropped
			if (!_started) {
				_started = true;
				_begin();
			}
			if (t >= _duration - EPS) {
				_apply(1);
				return Complete();
			}
			_apply(Curve(ease, (float)(t / _duration)));
			return false;
		}

		static float Curve(Ease e, float k)
		{
			switch (e) {
			case Ease.InOutQuad: return k < 0.5f ? 2 * k * k : 1 - (2 - 2 * k) * (2 - 2 * k) / 2;
			case Ease.InCubic: return k * k * k;
			case Ease.InSine: return 1 - (float)Math.Cos(k * Math.PI / 2);
			case Ease.InBounce: return 1 - OutBounce(1 - k);
			default: return k * (2 - k);	// OutQuad
			}
		}

		static float OutBounce(float k)
		{
			const float n = 7.5625f, d = 2.75f;
			if (k < 1 / d) return n * k * k;
			if (k < 2 / d) { k -= 1.5f / d; return n * k * k + 0.75f; }
			if (k < 2.5f / d) { k -= 2.25f / d; return n * k * k + 0.9375f; }
			k -= 2.625f / d;
			return n * k * k + 0.984375f;
		}
	}

	public sealed class Sequence : Tween
	{
		class Item { public double at; public Tween tween; public TweenCallback call; public bool done; }
		readonly List<Item> _items = new List<Item>();
		double _duration;

		internal Sequence() { }

		internal override double Duration { get { return _duration; } }

		/// <summary>The tween plays inside the sequence, after what is already there.</summary>
		public Sequence Append(Tween t)
		{
			DOTween.Unplay(t);
			_items.Add(new Item { at = _duration, tween = t });
			_duration += t.Duration;
			return this;
		}

		public Sequence AppendInterval(float interval)
		{
			_duration += interval;
			return this;
		}

		public Sequence AppendCallback(TweenCallback cb)
		{
			_items.Add(new Item { at = _duration, call = cb });
			return this;
		}

		internal override bool Goto(double t)
		{
			for (int i = 0; i < _items.Count; i++) {
				var it = _items[i];
				if (it.done) continue;
				if (t < it.at - EPS) break;
				if (it.call != null) {
					it.done = true;
					DOTween.Fire(it.call);
				}
				else it.done = it.tween.Goto(t - it.at);
				if (!it.done) break;
			}
			return t >= _duration - EPS && _items.All(x => x.done) && Complete();
		}
	}

	public static class TweenExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tweener
		{
			t.ease = ease;
			return t;
		}

		/// <summary>Moves the world position's y.</summary>
		public static Tweener DOMoveY(this Transform t, float end, float duration)
		{
			float from = 0;
			return DOTween.Play(new Tweener(t, duration, () => from = t.position.y, k => {
				var p = t.position;
				p.y = k >= 1 ? end : from + (end - from) * k;
				t.position = p;
			}));
		}

		public static Tweener DOMove(this Transform t, Vector3 end, float duration)
		{
			var from = Vector3.zero;
			return DOTween.Play(new Tweener(t, duration, () => from = t.position, k => t.position = k >= 1 ? end : from + (end - from) * k));
		}

		public static Tweener DOScale(this Transform t, Vector3 end, float duration)
		{
			var from = Vector3.zero;
			return DOTween.Play(new Tweener(t, duration, () => from = t.localScale, k => t.localScale = k >= 1 ? end : from + (end - from) * k));
		}
	}
}
