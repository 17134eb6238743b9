/// <summary>
/// The player's settings. Volumes run from 0 to 100.
/// </summary>
public class GameSettings {
	public static GameSettings me = new GameSettings();

	public int music_volume = 100;
	public int sound_volume = 100;
}
