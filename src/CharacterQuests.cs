using System.Collections.Generic;

/// <summary>
/// The character's quests. Each check looks at the quests with that description id; with none, it
/// is false.
/// </summary>
public class CharacterQuests : GJSerializableObject {
	public List<QuestState> list = new List<QuestState>();

	public bool IsQuestFaild(int quest_id) {
		return HasQuestWithProgress(quest_id, -1);
	}

	public bool IsQuestSucced(int quest_id) {
		return HasQuestWithProgress(quest_id, 1);
	}

	public bool IsQuestCurrent(int quest_id) {
		return HasQuestWithProgress(quest_id, 0);
	}

	/// <summary>
	/// progress as QuestState.CheckQuestProgress gives it: -1 failed, 1 done, 0 in progress.
	/// </summary>
	bool HasQuestWithProgress(int quest_id, int progress) {
		foreach(var quest in list) {
			if (quest.description != null && quest.description.id == quest_id && quest.CheckQuestProgress() == progress) {
				return true;
			}
		}
		return false;
	}
}
