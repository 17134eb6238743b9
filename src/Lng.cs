public static class Lng {
	/// <summary>
	/// The localized name of a resource: the text for "res_" + type, or "res_short_" + type.
	/// </summary>
	public static string GetCharacteristicName(GameRes.ResType type, bool short_name) {
		return GJL.L((short_name ? "res_short_" : "res_") + type);
	}
}
