/*
 * Decodes the reward items of a user-centre VIP level: two ints, mLevel then mLowLevel, then a
 * ushort count, then that many RewardItemElem entries, each reading its own fields from the same
 * buffer.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.VIP
{
    /// <summary>
    /// The reward items of one user-centre VIP level.
    /// </summary>
    public class GameMsg_S2C_GetUCVIPRewardDetailSuc : GameMsgBase
    {
        public int mLevel = 0;
        public int mLowLevel = 0;
        public List<RewardItemElem> mRewardItems = new List<RewardItemElem>();

        public GameMsg_S2C_GetUCVIPRewardDetailSuc() : base(GameMsgType.MSG_S2C_GetUCVIPRewardDetailSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            mLevel = DataIn.GetInt();
            mLowLevel = DataIn.GetInt();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                RewardItemElem item = new RewardItemElem();
                item.doDecode(DataIn);
                // Items are appended in wire order without clearing the list first, so a count of
                // zero leaves a fresh message's list empty.
                mRewardItems.Add(item);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetUCVIPRewardDetailSuc();
        }
    }
}
