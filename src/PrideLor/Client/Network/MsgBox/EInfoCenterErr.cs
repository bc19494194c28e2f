/*
 * Byte error codes for the info center; OK is 0 and MissID is the only failure listed.
 */
namespace PrideLor.Client.Network.MsgBox
{
    public enum EInfoCenterErr : byte
    {
        EInfoCenter_OK = 0,
        EInfoCenter_MissID = 1,
    };

}
