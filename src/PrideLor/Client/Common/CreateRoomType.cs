namespace PrideLor.Client.Common
{
    /// <summary>
    /// Kind of dance room, as the room messages carry it in their room type byte. Personal to
    /// Other are the live room modes, in the order the live lobby lists them.
    /// </summary>
    public enum CreateRoomType : byte
    {
        Unknown = 0,
        Normal = 1,
        Fairy = 2,
        Personal = 3,
        DanceGroup = 4,
        Other = 5,
        Challenge = 6,
        Lantern = 7,
        BigMama = 8,
        WeddingRoom = 9,
        AmuseRoom = 10,
    }
}
