namespace PrideLor.Client.Logic.MagicArray
{
    /// <summary>
    /// Result of a draw; any other value names a "MagicArray_CallMagicArrayRes_N" tip.
    /// </summary>
    public enum MagicArrayCallErrorType : byte
    {
        Succeeded = 0,
    }
}
