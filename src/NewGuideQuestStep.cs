/// <summary>
/// Guide quest state of the magic array guide: the battle is done when the quest is completed.
/// </summary>
public static class NewGuideQuestStep
{
    public const byte QuestStepFinishBattleOK = 4;
}
