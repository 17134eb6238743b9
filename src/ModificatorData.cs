using System;

/// <summary>
/// A change a perk makes to one of the character's resources.
/// </summary>
[Serializable]
public class ModificatorData {
	public enum Action {
		AddScript
	}

	public Action 	act = Action.AddScript;
	public string 	param;
	public string 	formula;

	/// <summary>
	/// The formula is evaluated over the params already set on the parser.
	/// </summary>
	public float ApplyModificator(MathFunctions.MathParser parser, float current) {
		return current + (float)parser.Parse(formula);
	}
}
