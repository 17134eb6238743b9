using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Localized texts, from the table Resources/localization.txt: one "key=text" per line.
/// </summary>
public static class GJL {
	static Dictionary<string, string> _texts = null;

	/// <summary>
	/// The text for the key; an unknown key gives the key itself.
	/// </summary>
	public static string L(string key) {
		if (key == null) {
			return key;
		}
		if (_texts == null) {
			Load();
		}
		string text;
		return _texts.TryGetValue(key, out text) ? text : key;
	}

	/// <summary>
	/// Runs once. Lines without '=' are skipped; a key given twice keeps its last text.
	/// </summary>
	static void Load() {
		_texts = new Dictionary<string, string>();
		var table = Resources.Load<TextAsset>("localization");
		if (table == null) {
			Debug.LogWarning("Localization table not found");
			return;
		}
		foreach(var raw_line in table.text.Split('\n')) {
			var line = raw_line.TrimEnd('\r');
			int eq = line.IndexOf('=');
			if (eq <= 0) {
				continue;
			}
			var key = line.Substring(0, eq).Trim();
			if (key.Length == 0) {
				continue;
			}
			_texts[key] = line.Substring(eq + 1);
		}
	}
}
