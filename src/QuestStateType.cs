/// <summary>
/// Guide quest state of the add-friend guide: a friend was added when the quest is completed.
/// </summary>
public static class QuestStateType
{
    public const byte Idle_Suc = 4;
}
