/// <summary>
/// Positions of the arrays in the magic array slider; the server index is the position plus one.
/// </summary>
public class MagicArray_Data
{
    public enum ECoinType : ushort
    {
        Gold = 0,
        MCoin = 1,
    }
}
