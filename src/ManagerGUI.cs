public static class ManagerGUI {
	/// <summary>
	/// The save's manager type, which picks the upgrades that apply.
	/// </summary>
	public static int GetManagerType() {
		return MainGame.save.manager_type;
	}
}
