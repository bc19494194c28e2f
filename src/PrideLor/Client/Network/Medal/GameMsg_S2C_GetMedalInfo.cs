/*
 * Decodes the details of requested medals into m_listMedalInfo. Each MedalInfo reads its fields
 * from the shared buffer, so the count and the entries must be read in this order.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Medal
{
    /// <summary>
    /// Details of the requested medals: a count, then each MedalInfo.
    /// </summary>
    public class GameMsg_S2C_GetMedalInfo : GameMsgBase
    {
        public List<MedalInfo> m_listMedalInfo = new List<MedalInfo>();

        public GameMsg_S2C_GetMedalInfo()
            : base(GameMsgType.MSG_S2C_GET_MEDALINFO)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // If the body is too short for the count, this reads as 0 and the loop is skipped.
            ushort nCount = DataIn.GetUShort();
            for (int i = 0; i < nCount; i++)
            {
                MedalInfo info = new MedalInfo();
                info.doDecode(DataIn);
                m_listMedalInfo.Add(info);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetMedalInfo();
        }
    }
}
