using System;
using System.Collections.Generic;

/// <summary>
/// Ascending amounts at which levels 2, 3, ... start.
/// </summary>
[Serializable]
public class LevelGrades {
	public List<int> grades = new List<int>();

	/// <summary>
	/// 1 plus the number of grades the amount reaches: with grades 10, 20, an amount of 15 is level 2.
	/// </summary>
	public int GetLevel(int amount) {
		int level = 1;
		foreach(var grade in grades) {
			if (amount >= grade) {
				++level;
			}
		}
		return level;
	}
}
