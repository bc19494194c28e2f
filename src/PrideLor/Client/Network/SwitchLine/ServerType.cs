/*
 * Byte server list filters: All takes the implicit value 2, after Invalid at 0 and New at 1.
 */
namespace PrideLor.Client.Network.SwitchLine
{
    public enum ServerType : byte
    {
        Invalid = 0,
        New = 1, //新
        All    //全部 
    };
}
