using UnityEngine;

public class CharacterAnimator
{
	/// <summary>
	/// Where the last fight hit landed: fight effects appear there.
	/// </summary>
	public static Vector2 damage_fx_pos;
}
