/// <summary>
/// Guide quest state as MallGoodsUnit compares it; 4 is the state of a completed quest, as in
/// NewGuideQuestState and QuestSubState.
/// </summary>
public enum BitTag
{
    Finished = 4,
}
