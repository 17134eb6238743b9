using UnityEngine;

/// <summary>
/// An object's animations: the sprite it shows when no phase plays.
/// </summary>
public class AnimCollectionVisData : ScriptableObject
{
	public Sprite default_sprite;
}
