/*
 * Each value equals its number of stars, from 0 up to 3.
 */
namespace PrideLor.Client.Common
{
	public enum SongStar : byte
	{
		None = 0,
        One = 1,
        Two = 2,
        Three = 3
    }
}
