/*
 * Decodes the reward state of each user-centre VIP level into m_StatusDic: a ushort count, then
 * for each entry an int level and a status byte cast to UCVIPRewardStatus.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.VIP
{
    /// <summary>
    /// The reward state of each user-centre VIP level.
    /// </summary>
    public class GameMsg_S2C_UCVIPStateSuc : GameMsgBase
    {
        public Dictionary<int, UCVIPRewardStatus> m_StatusDic = new Dictionary<int, UCVIPRewardStatus>();

        public GameMsg_S2C_UCVIPStateSuc() : base(GameMsgType.MSG_S2C_GetUCVIPRewardStatueSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                int level = DataIn.GetInt();
                // Indexer assignment is used, so a level sent twice keeps its later status instead
                // of throwing, and the byte is cast without any check.
                m_StatusDic[level] = (UCVIPRewardStatus)DataIn.GetByte();
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UCVIPStateSuc();
        }
    }
}
