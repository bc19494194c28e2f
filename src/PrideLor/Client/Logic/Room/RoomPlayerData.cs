namespace PrideLor.Client.Logic.Room
{
    /// <summary>
    /// A room player's record and, once the match scene has made it, the character that shows
    /// them.
    /// </summary>
    public class RoomPlayerData
    {
        public RoomPlayer mRoomPlayer;
        public PlayerBase mPlayer;

        public RoomPlayerData(RoomPlayer roomPlayer)
        {
            mRoomPlayer = roomPlayer;
        }
    }
}
