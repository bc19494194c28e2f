using System.Collections.Generic;

namespace PrideLor.Client.Network.Medal
{
    /// <summary>
    /// The IDs of the medals that can be exchanged: a count, then each ID.
    /// </summary>
    public class GameMsg_S2C_MedalExchangeInfo : GameMsgBase
    {
        public List<int> m_listIDs = new List<int>();

        public GameMsg_S2C_MedalExchangeInfo()
            : base(GameMsgType.MSG_S2C_MEDAL_EXCHANGE_INFO)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            ushort nCount = DataIn.GetUShort();
            for (int i = 0; i < nCount; i++)
            {
                m_listIDs.Add(DataIn.GetInt());
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_MedalExchangeInfo();
        }
    }
}
