/// <summary>
/// Runs once at start, from the preloader: the balance, then the sounds (which read the balance's
/// actions), then Steam.
/// </summary>
public static class GameInitializer {
	public static void Init() {
		GameBalance.LoadGameBalance();
		Sound.Load();
		PlatformSpecific.Init();
	}
}
