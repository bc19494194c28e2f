namespace PrideLor.Client.Common
{
    /// <summary>
    /// Where a chat screen shows its lines.
    /// </summary>
    public enum ChatType : byte
    {
        Common = 0,
        Top = 1,
        Down = 2
    }
}
