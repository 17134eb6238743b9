using System;
using System.Collections.Generic;

/// <summary>
/// A scene state that zones link to, with the actions it offers.
/// </summary>
[Serializable]
public class SceneData : BalanceBase {
	public List<ActionData> linked_action = new List<ActionData>();
}
