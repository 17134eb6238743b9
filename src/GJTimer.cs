using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// One-shot callbacks after a delay in game time. The timers live on a hidden GameObject made on
/// first use, and made again if it has been destroyed (its pending timers go with it).
/// </summary>
public class GJTimer : MonoBehaviour {
	class Timer {
		public float time;
		public GJCommons.VoidDelegate callback;
	}

	static GJTimer _me = null;

	List<Timer> _timers = new List<Timer>();

	/// <summary>
	/// cb runs once, in the first Update at least delay seconds of game time from now.
	/// </summary>
	public static void AddTimer(float delay, GJCommons.VoidDelegate cb) {
		if (_me == null) {
			_me = new GameObject("GJTimer", typeof(GJTimer)).GetComponent<GJTimer>();
		}
		_me._timers.Add(new Timer{time = Time.time + delay, callback = cb});
	}

	/// <summary>
	/// Due timers are taken out before any is called, so a callback may add timers; those run in a
	/// later frame.
	/// </summary>
	void Update() {
		float now = Time.time;
		var due = _timers.FindAll(t => t.time <= now);
		if (due.Count == 0) {
			return;
		}
		_timers.RemoveAll(t => t.time <= now);
		// Earliest first; equal times keep the order they were added in.
		foreach(var t in due.OrderBy(t => t.time)) {
			if (t.callback == null) {
				continue;
			}
			try {
				t.callback();
			}
			catch (Exception e) {
				Debug.LogError("Timer callback failed: " + e);
			}
		}
	}
}
