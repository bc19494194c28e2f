/// <summary>
/// State of the studio guide quest; the studio is shown once the quest is completed (4).
/// </summary>
public enum NewGuideQuestStates
{
    SHOW_STUDIO = 4,
}
