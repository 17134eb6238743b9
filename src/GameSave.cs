using System.Collections.Generic;

/// <summary>
/// The saved game: the player and the state of the story.
/// </summary>
public class GameSave : GJSerializableObject {
	public enum GlobalStoryPhase {
		Normal,
		Prison,
		Russia,
		Island
	}

	public CharacterBase 		ch = new CharacterBase();
	public string 				cur_scene = string.Empty;
	public GlobalStoryPhase 	story_phase = GlobalStoryPhase.Normal;
	/// <summary>
	/// Names of the removable goods the player has unlocked.
	/// </summary>
	public List<string> 		unlocked_goods = new List<string>();
	/// <summary>
	/// Read by ManagerGUI.GetManagerType.
	/// </summary>
	public int 					manager_type = 0;
	/// <summary>
	/// League standings by league id.
	/// </summary>
	public Dictionary<int, int> league_places = new Dictionary<int, int>();
	public Dictionary<int, int> league_scores = new Dictionary<int, int>();

	public bool IsGoodUnlocked(ObjectData obj) {
		return unlocked_goods.Contains(obj.name);
	}
}
