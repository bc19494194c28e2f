/*
 * Byte-sized item progress states, 0 to 2; the default is Waitting.
 */
namespace PrideLor.Client.Logic.CatWalk
{
    public enum TempItemState : byte
    {
        Waitting,
        Running,
        Finish
    }
}
