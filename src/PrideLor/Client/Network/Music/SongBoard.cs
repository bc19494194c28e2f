/*
 * Byte song board kinds: None is 0, Hot 1, New 2, and Max at 3 marks the end of the range.
 */
namespace PrideLor.Client.Network.Music
{
    public enum SongBoard:byte
    {
        None = 0,
        Hot,
        New,
        Max,
    }
    
}
