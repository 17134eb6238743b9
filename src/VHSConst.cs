public static class VHSConst {
	/// <summary>
	/// Debug switch: log every dropped resource.
	/// </summary>
	public const bool LOG_DROP_RES = false;
}
