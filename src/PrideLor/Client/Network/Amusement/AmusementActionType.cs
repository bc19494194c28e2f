namespace PrideLor.Client.Network.Amusement
{
    /// <summary>
    /// Same numbering as ACTION_TYPE, with the time egg actions after it.
    /// </summary>
    public enum AmusementActionType : byte
    {
        None = 0,
        UseItem = ACTION_TYPE.USE_ITEM,
        StopUseItem = ACTION_TYPE.STOP_USE_ITEM,
        Invite = ACTION_TYPE.INVITE,
        GetRequest = ACTION_TYPE.GET_REQUEST,
        Response = ACTION_TYPE.RESPONSE,
        Pose = ACTION_TYPE.POSE,
        StopPose = ACTION_TYPE.STOP_POSE,
        CommitTimeEggInfo = 8,
        CreateEgg = 9,
        OpenTimeEgg = 10,
        GetTimeEggGiftList = 11,
        EnterCoupleRoom = 12,
    }
}
