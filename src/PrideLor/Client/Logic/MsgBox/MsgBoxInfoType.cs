/*
 * Byte-sized message box content kinds; the default is None, 0.
 */
namespace PrideLor.Client.Logic.MsgBox
{
    public enum MsgBoxInfoType : byte
    {
        None,
        Message,
        Function,
    }
}
