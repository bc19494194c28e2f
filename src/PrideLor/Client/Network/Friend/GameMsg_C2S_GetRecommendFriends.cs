namespace PrideLor.Client.Network.Friend
{
    /// <summary>
    /// Asks for a new batch of recommended players: which kind (all, boys, girls) and how many
    /// the list shows.
    /// </summary>
    public class GameMsg_C2S_GetRecommendFriends : GameMsgBase
    {
        public byte m_nRefreshType;
        public int m_nRefreshCount;

        public GameMsg_C2S_GetRecommendFriends()
            : base(GameMsgType.MSG_C2S_GetRecommendFriends)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nRefreshType);
            DataOut.PutInt(m_nRefreshCount);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_GetRecommendFriends();
        }
    }
}
