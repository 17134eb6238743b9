using System;

[Serializable]
public class ActionData : BalanceBase {
	/// <summary>
	/// Name of the looped action sound under Sounds/Actions; empty for an action with no sound.
	/// </summary>
	public string 	sound_id = string.Empty;
	public bool 	is_inventory_action;
	/// <summary>
	/// The inventory item the action consumes.
	/// </summary>
	public int 		inventory_item_id;
	public bool 	can_cancel = true;
}
