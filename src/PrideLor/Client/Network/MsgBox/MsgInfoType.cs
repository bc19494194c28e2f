/*
 * Byte categories for message box entries; MAX takes the implicit value 2, the count of real
 * categories.
 */
namespace PrideLor.Client.Network.MsgBox
{
    public enum MsgInfoType : byte
    {
        News = 0,
        Sns = 1,
        MAX,
    }
}
