/// <summary>
/// Quest state values compared with the guide quest state.
/// </summary>
public static class QuestSubState
{
    public const byte COMPLETED = 4;
}
