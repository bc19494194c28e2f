namespace PrideLor.Client.Common
{
    /// <summary>
    /// The fairy guide steps in the order they run; SetOptions to QuitRoom are the steps inside the room.
    /// </summary>
    public enum FairyGuideStep : byte
    {
        None = 0,
        StartGuide,
        OpenLevel,
        CheckLevel,
        SetOptions,
        CreateTeam,
        StartRoom,
        Shuffle,
        Challenge,
        CheckScore,
        StayRoom,
        QuitRoom,
        OpenStorage,
        SceneOperator,
        FinishGuide,
        End
    }
}
