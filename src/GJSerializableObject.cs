using System;

/// <summary>
/// Base of the game's saved objects.
/// </summary>
[Serializable]
public class GJSerializableObject {
}
