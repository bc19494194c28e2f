/*
 * Byte-sized device invite scopes, None 0 through DiffSex 3.
 */
namespace PrideLor.Client.Logic.Amusement
{
    public enum DeviceInviteType : byte
    {
        None,
        All,
        SameSex,
        DiffSex
    }
}
