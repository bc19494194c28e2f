/*
 * Byte-sized scene kinds; None is 0 and CatWalkPK, the last, is 6.
 */
namespace PrideLor.Client.Logic
{
    public enum ScenceType : byte
    {
        None,
        CeremonyOut_Scene,
        CeremonyIn_Scene,
        Divorce_Scene,
        Fairy_Scene,
        StarShow_Scene,
        CatWalkPK
    }
}
