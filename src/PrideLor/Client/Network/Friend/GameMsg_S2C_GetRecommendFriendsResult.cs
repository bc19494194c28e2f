using System.Collections.Generic;

namespace PrideLor.Client.Network.Friend
{
    /// <summary>
    /// A batch of recommended players: the error code (RecommendFriendsError), the seconds until
    /// the next refresh, the refreshes left, then a ushort-counted list of players.
    /// </summary>
    public class GameMsg_S2C_GetRecommendFriendsResult : GameMsgBase
    {
        public byte m_nErrorType;
        public int m_nRefreshCDTime;
        public byte m_nRefreshChance;
        public List<PlayerInfo> m_ListPlayerInfos = new List<PlayerInfo>();

        public GameMsg_S2C_GetRecommendFriendsResult()
            : base(GameMsgType.MSG_S2C_GetRecommendFriendsResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetByte();
            m_nRefreshCDTime = DataIn.GetInt();
            m_nRefreshChance = DataIn.GetByte();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                PlayerInfo info = new PlayerInfo();
                info.doDecode(DataIn);
                m_ListPlayerInfos.Add(info);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetRecommendFriendsResult();
        }
    }
}
