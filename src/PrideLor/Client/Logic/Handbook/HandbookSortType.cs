/*
 * Byte-sized handbook sort orders, NewFront 0 through Collect 4.
 */
namespace PrideLor.Client.Logic.Handbook
{
    public enum HandbookSortType : byte
    {
        NewFront,
        OldFront,
        Like,
        Dislike,
        Collect
    }
}
