/*
 * Byte-sized gene kinds; None is 0 and OneTime is 5.
 */
namespace PrideLor.Client.Logic.Role
{
    public enum Gene_Type : byte
    {
        None,
        Duration,
        Matchs,
        InRole,
        Equip,
        OneTime
    }
}
