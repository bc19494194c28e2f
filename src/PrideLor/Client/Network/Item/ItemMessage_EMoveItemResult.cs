namespace PrideLor.Client.Network.Item
{
    /// <summary>
    /// Error code of GameMsg_S2C_MoveItemFail (moving items between bag and storage); 0 is success.
    /// </summary>
    public enum ItemMessage_EMoveItemResult : int
    {
        ItemMessageMoveItemResult_Success = 0,
        ItemMessageMoveItemResult_StorageMax = 1,
    }
}
