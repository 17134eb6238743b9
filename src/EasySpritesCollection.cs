using UnityEngine;

public class EasySpritesCollection
{
	/// <summary>
	/// The sprite Resources/Sprites/name; null when there is none.
	/// </summary>
	public static Sprite GetSprite(string name)
	{
		return Resources.Load<Sprite>("Sprites/" + name);
	}
}
