/*
 * Byte-sized tempo item sides; None is 0, left 1, right 2.
 */
namespace PrideLor.Client.Logic.CatWalk
{
    public enum TempoItemType : byte
    {
        None,
        left,
        right
    }
}
