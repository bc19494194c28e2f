namespace PrideLor.Client.Network.Amusement
{
    /// <summary>
    /// The action bytes of the amusement room. The room window treats 1 as using a device and 2 as
    /// leaving it; the time egg actions follow on in AmusementActionType.
    /// </summary>
    public enum ACTION_TYPE : byte
    {
        NONE = 0,
        USE_ITEM = 1,
        STOP_USE_ITEM = 2,
        INVITE = 3,
        GET_REQUEST = 4,
        RESPONSE = 5,
        POSE = 6,
        STOP_POSE = 7,
    }
}
