namespace PrideLor.Client.Network.MagicArray
{
    /// <summary>
    /// Prize tier asked for in GameMsg_C2S_RequestPreviewReward: the advanced prizes or the rest.
    /// </summary>
    public enum MagicArrayRewardLevel : byte
    {
        Advance = 0,
        Preview = 1,
    }
}
