/// <summary>
/// State of the item bag and room guide quests; 4 is the quest state of a completed quest.
/// </summary>
public enum NewGuideQuestState
{
    GuideSucceed = 4,
    Submitted = 4,
}
