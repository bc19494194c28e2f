using System.Collections.Generic;

namespace PrideLor.Client.Network.Medal
{
    /// <summary>
    /// Result of setting the shown medals (eSetMedalShowRes), then the shown IDs as the server keeps them.
    /// </summary>
    public class GameMSg_S2C_SetMedalShow : GameMsgBase
    {
        public byte m_nErrorCode;
        public List<int> m_listIDs = new List<int>();

        public GameMSg_S2C_SetMedalShow()
            : base(GameMsgType.MSG_S2C_MEDAL_SHOW)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorCode = DataIn.GetByte();
            ushort nCount = DataIn.GetUShort();
            for (int i = 0; i < nCount; i++)
            {
                m_listIDs.Add(DataIn.GetInt());
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMSg_S2C_SetMedalShow();
        }
    }
}
