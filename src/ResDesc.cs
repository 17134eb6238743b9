using System;

/// <summary>
/// How a resource behaves, looked up by the resource's name.
/// </summary>
[Serializable]
public class ResDesc : BalanceBase {
	public bool 	equal_spend;
	public bool 	no_dialog;

	/// <summary>
	/// Never null: a type the balance does not describe, or no balance at all, gives an empty
	/// default ResDesc.
	/// </summary>
	public static ResDesc GetResDesc(string type) {
		if (GameBalance.me == null) {
			return new ResDesc();
		}
		return GameBalance.me.GetData<ResDesc>(type);
	}
}
