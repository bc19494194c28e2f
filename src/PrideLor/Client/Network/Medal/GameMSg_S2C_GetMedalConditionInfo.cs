/*
 * Decodes the server's list of medal goals and their progress into m_listConditionInfo. It reads a
 * ushort count, then one MedalConditionInfo per entry, and each entry reads its own fields from
 * the same buffer in order.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Medal
{
    /// <summary>
    /// The medal goals with their progress: a count, then each MedalConditionInfo.
    /// </summary>
    public class GameMSg_S2C_GetMedalConditionInfo : GameMsgBase
    {
        /// <summary>
        /// Only doDecode fills this list, and it appends without clearing, so decoding the same
        /// object twice adds to the earlier entries.
        /// </summary>
        public List<MedalConditionInfo> m_listConditionInfo = new List<MedalConditionInfo>();

        public GameMSg_S2C_GetMedalConditionInfo()
            : base(GameMsgType.MSG_S2C_MEDAL_CONDITIONINFO)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            ushort nCount = DataIn.GetUShort();
            for (int i = 0; i < nCount; i++)
            {
                MedalConditionInfo info = new MedalConditionInfo();
                info.doDecode(DataIn);
                m_listConditionInfo.Add(info);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMSg_S2C_GetMedalConditionInfo();
        }
    }
}
