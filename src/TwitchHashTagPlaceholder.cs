using UnityEngine;

/// <summary>
/// A scene object's hashtag: voting for it clicks the object.
/// </summary>
public class TwitchHashTagPlaceholder : TwitchHashTag
{
}
