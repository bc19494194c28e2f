/// <summary>
/// Byte-backed enums for round kinds, camera rect fields, section progress and guide step text
/// indexes, where the numeric values themselves are the contract.
/// </summary>
public enum HeartBeatRoundType : byte
{
    None = 0,
    HB_Tranditional,
    HB_Taigu,
    /// <summary>
    /// Alias sharing value 1 with HB_Tranditional, so either name compares equal.
    /// </summary>
    Traditional = HB_Tranditional,
};
public enum CameraRectPart : byte
{
    PosX = 0,
    PosY = 1,
    RectX = 2,
    RectY = 3,
    RectW = 4,
    RectH = 5,
}
public enum SectionState : byte
{
    NotOpen = 0,
    InProgress,
    Closed
}
public enum DescripIndex : byte
{
    NpcShowDance = 1,
    NpcShowEnd,

    ShowMusicSheet = 6,
    ShowSingleBall,
    ShowDoubleBall,
    ShowLineBall,
    ShowFinish,
    FirstStep,
    FirstStepSuc,
    FirstStepFail,
    ShowCheckBox,
    ShowTimeLine,
    SecondStep,
    SecondStepSuc,
    SecondStepFail,
    ThirdStep,
    ThirdStepSuc,
    ThirdStepFail,
    StepEnd,
    GuideComplete,
}
