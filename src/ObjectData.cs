using System;
using System.Collections.Generic;

[Serializable]
public class ObjectData : BalanceBase {
	public enum Type {
		Normal,
		RemovableGoods
	}

	/// <summary>
	/// Names of the dialogs that list this object.
	/// </summary>
	public List<string> dialogs = new List<string>();
	public Type 		object_type = Type.Normal;
	public string 		zone_name = string.Empty;
}
