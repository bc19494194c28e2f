namespace PrideLor.Client.Logic.MagicArray
{
    /// <summary>
    /// Server index of each magic array: 1 is the gold array, 2 the M-coin one.
    /// </summary>
    public enum MagicArrayType : byte
    {
        None = 0,
        Gold = 1,
        MBind = 2,
    }
}
