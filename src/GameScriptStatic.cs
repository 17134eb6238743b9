/// <summary>
/// Which uScript graph is running.
/// </summary>
public static class GameScriptStatic {
	/// <summary>
	/// The name of the uScript running, or empty when none is.
	/// </summary>
	public static string cur_uscript = string.Empty;

	public static void OnuScriptStopped(string name) {
		if (cur_uscript == name) {
			cur_uscript = string.Empty;
		}
	}
}
