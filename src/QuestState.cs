/// <summary>
/// Holds a quest's start time, state and description. CheckQuestProgress checks failure before
/// success, so it returns -1 if the quest has failed, 1 if it has succeeded and 0 otherwise. Its
/// serialization methods do nothing, and ToGJCode returns null.
/// </summary>
public class QuestState:IGJSerializable
{
    public long start_time;
    public int state = 0;
    public QuestDescription description = new QuestDescription();

    //In progress = 0 , done = 1 , fail = -1
    public int CheckQuestProgress()
    {
        if (description.IsFailed())
        {
            return -1;
        }

        if (description.IsSucceed())
        {
            return 1;
        }

        return 0;
    }

    #region IGJSerializable realization

    public void FromGJCode(string gjcode)
    {
    }

    public string ToGJCode()
    {
        return null;
    }

    public void OnDeserialize()
    {

    }

    #endregion
}
