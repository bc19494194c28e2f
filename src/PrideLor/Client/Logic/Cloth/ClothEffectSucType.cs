/*
 * Byte-sized success kinds for a cloth effect: LevelUp 0, Replace 1.
 */
namespace PrideLor.Client.Logic.Cloth
{
    public enum ClothEffectSucType : byte
    {
        LevelUp,
        Replace
    }
}
