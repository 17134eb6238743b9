using System;

[Serializable]
public class UpgradeData : BalanceBase {
	/// <summary>
	/// The manager type (ManagerGUI.GetManagerType) the upgrade belongs to.
	/// </summary>
	public int 		type;
	public int 		n;
	public int 		phase_n;
}
