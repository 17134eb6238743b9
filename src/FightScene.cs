using UnityEngine;

/// <summary>
/// The fight window. When it wakes it lends its effect prefabs to FightEffect.
/// </summary>
public class FightScene : GUIWindow
{
	public static FightEffect prefab_fx_block;
	public static FightEffect prefab_fx_get_hit;

	public FightEffect fx_block;
	public FightEffect fx_get_hit;

	public void Awake()
	{
		prefab_fx_block = fx_block;
		prefab_fx_get_hit = fx_get_hit;
	}
}
