using System.Text.RegularExpressions;
using UnityEngine;

public static class GJCommons {
	public delegate void VoidDelegate();

	// An optional sign, then digits with an optional fraction, or a bare fraction: "3", "-2", "0.5", ".5".
	static readonly Regex _plain_number = new Regex(@"^[+-]?([0-9]+(\.[0-9]*)?|\.[0-9]+)$");

	/// <summary>
	/// Game time in seconds.
	/// </summary>
	public static float GetTicksInSeconds() {
		return Time.time;
	}

	/// <summary>
	/// Trims s, then tells whether it is a plain number that float.Parse reads with the invariant
	/// culture. Empty or null is not.
	/// </summary>
	public static bool IsStringOnlyNumbers(ref string s) {
		if (s == null) {
			return false;
		}
		s = s.Trim();
		return _plain_number.IsMatch(s);
	}

	public static void SetVisible(this GameObject go, bool visible) {
		go.SetActive(visible);
	}
}
