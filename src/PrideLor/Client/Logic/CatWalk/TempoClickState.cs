/*
 * Byte-sized click results per tempo item; the default is None, 0.
 */
namespace PrideLor.Client.Logic.CatWalk
{
    public enum TempoClickState : byte
    {
        None,
        Click,
        Miss
    }
}
