/*
 * Defines the exchange for claiming month card rewards: the client request has no payload, and the
 * server answers with either a success reply holding the gift flag or a failure reply holding one
 * error byte. Both replies decode a single byte and offer CreateMsg to make an empty instance.
 */
namespace PrideLor.Client.Network.MonthCard
{
    public class GameMsg_S2C_GetMonthCardRewardsSuc : GameMsgBase
    {
        public GameMsg_S2C_GetMonthCardRewardsSuc()
            : base(GameMsgType.MSG_S2C_GetMonthCardRewardsSuc)
        {
        }

        public byte m_GetGift;          //该月卡是否领取过礼品 1 是  0否
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_GetGift = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetMonthCardRewardsSuc();
        }
    }

    public class GameMsg_S2C_GetMonthCardRewardsFail : GameMsgBase
    {
        public GameMsg_S2C_GetMonthCardRewardsFail()
            : base(GameMsgType.MSG_S2C_GetMonthCardRewardsFail)
        {
        }

        public byte m_errorTypes; //失败原因  1 未购买月卡 2 vip等级不足 3 不属于vip玩家  4 20级后才可领取每日礼包
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_errorTypes = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetMonthCardRewardsFail();
        }
    }

    public class GameMsg_C2S_GetMonthCardRewards : GameMsgBase
    {
        public GameMsg_C2S_GetMonthCardRewards()
            : base(GameMsgType.MSG_C2S_GetMonthCardRewards)
        {
        }

        /// <summary>
        /// Writes no payload and returns true; the message type alone marks the claim request.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }

}
