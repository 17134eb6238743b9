/*
 * Serializable balance record for a goal node and its display settings.
 */
using System;

[Serializable]
public class GoalData : BalanceBase {
	public string[] 	children;
	public bool 		auto_reveal;
	public float 		x_pos;
	public float 		max_int;
	public int 			rate = 3;
}
