/// <summary>
/// State of the lobby and friend guide quests; 4 is the quest state of a completed quest.
/// </summary>
public enum GuideQuestState
{
    Completed = 4,
    GuideFinish = 4,
}
