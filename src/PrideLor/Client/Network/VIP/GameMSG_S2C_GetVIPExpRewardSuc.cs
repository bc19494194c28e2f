using System.Collections.Generic;

namespace PrideLor.Client.Network.VIP
{
    /// <summary>
    /// The daily VIP reward was taken: the growth gained, the bound M coins and the items given.
    /// </summary>
    public class GameMSG_S2C_GetVIPExpRewardSuc : GameMsgBase
    {
        public int m_nDailyExpBonus = 0;
        public int m_nBindMB = 0;
        public List<RewardItemElem> m_RewardList = new List<RewardItemElem>();

        public GameMSG_S2C_GetVIPExpRewardSuc() : base(GameMsgType.MSG_S2C_GetVIPExpRewardSuc)
        {
        }

        /// <summary>
        /// Growth, bound M coins, then the item list (ushort count).
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nDailyExpBonus = DataIn.GetInt();
            m_nBindMB = DataIn.GetInt();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                RewardItemElem item = new RewardItemElem();
                item.doDecode(DataIn);
                m_RewardList.Add(item);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMSG_S2C_GetVIPExpRewardSuc();
        }
    }
}
