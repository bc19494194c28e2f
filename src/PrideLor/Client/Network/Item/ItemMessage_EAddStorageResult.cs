namespace PrideLor.Client.Network.Item
{
    /// <summary>
    /// Error code of GameMsg_S2C_AddStorageFail (storage capacity purchase); 0 is success.
    /// </summary>
    public enum ItemMessage_EAddStorageResult : int
    {
        ItemMessageAddStorageResult_Success = 0,
        ItemMessageAddStorageResult_NoEnoughMoney = 1,
    }
}
