namespace PrideLor.Client.Logic.MagicArray
{
    /// <summary>
    /// A single draw or a ten-draw, as sent in GameMsg_C2S_RequestCallMagicArray.
    /// </summary>
    public enum MagicArrayCallType : byte
    {
        Once = 0,
        Ten = 1,
    }
}
