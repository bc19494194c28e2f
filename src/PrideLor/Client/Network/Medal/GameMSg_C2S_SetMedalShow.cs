using System.Collections.Generic;

namespace PrideLor.Client.Network.Medal
{
    /// <summary>
    /// Sets the medals shown on the info card: a count, then each medal ID.
    /// </summary>
    public class GameMSg_C2S_SetMedalShow : GameMsgBase
    {
        public List<int> m_listIDs = new List<int>();

        public GameMSg_C2S_SetMedalShow()
            : base(GameMsgType.MSG_C2S_SetMedalShow)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_listIDs.Count);
            for (int i = 0; i < m_listIDs.Count; i++)
            {
                DataOut.PutInt(m_listIDs[i]);
            }
            return true;
        }
    }
}
