namespace PrideLor.Client.Network.Amusement
{
    /// <summary>
    /// The action bytes the time egg setting window tells apart. Em_Type_UseItem is the device-use
    /// change it reacts to by reading a leave (StopUseItem) body, so it has the leave value.
    /// </summary>
    public enum EmAmusementType : byte
    {
        Em_Type_UseItem = AmusementActionType.StopUseItem,
        Em_Type_CommitTimeEggInfo = AmusementActionType.CommitTimeEggInfo,
        Em_Type_GetTimeEggGiftList = AmusementActionType.GetTimeEggGiftList,
        Em_Type_EnterCoupleRoom = AmusementActionType.EnterCoupleRoom,
    }
}
