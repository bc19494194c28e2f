/*
 * Byte-sized guide display styles; DialogNormal aliases Dialog, so DialogWithArrow is 1.
 */
namespace PrideLor.Client.Logic.Guide
{
    public enum FunctionGuideShowType : byte
    {
        Dialog,
        DialogNormal = Dialog,
        DialogWithArrow,
        DialogWithFinger,
        DialogWithLongPress
    }
}
