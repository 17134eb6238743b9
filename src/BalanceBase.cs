using System;

/// <summary>
/// Base of every balance record: GameBalance finds records by id or by name.
/// </summary>
[Serializable]
public class BalanceBase {
	public int 		id;
	public string 	name = string.Empty;
}
