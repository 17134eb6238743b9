using System.Collections.Generic;

public class CharacterInventory : GJSerializableObject {
	/// <summary>
	/// Item id to amount.
	/// </summary>
	public Dictionary<int, int> items = new Dictionary<int, int>();

	/// <summary>
	/// 0 for an item the inventory does not hold.
	/// </summary>
	public int GetAmount(int item_id) {
		int amount;
		return items.TryGetValue(item_id, out amount) ? amount : 0;
	}
}
