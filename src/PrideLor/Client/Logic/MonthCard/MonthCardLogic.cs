/*
 * Copies the month card server replies into MonthCardData's static fields. The status reply fills
 * the state, dates, gift flag, daily gift, rule text and prices; opening and renewing fill the
 * state, dates and what they gave, and only opening also sets the gift flag; claiming today's gift
 * updates just the gift flag. The three failure replies share one handler that keeps the error
 * type of the last failure.
 */
using PrideLor.Client.Network;
using PrideLor.Client.Network.MonthCard;

namespace PrideLor.Client.Logic.MonthCard
{
    /// <summary>
    /// Routes the month card replies into MonthCardData before the month card screen redraws.
    /// </summary>
    public class MonthCardLogic : BaseLogic
    {
        public MonthCardLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {
        }

        public static MonthCardLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new MonthCardLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestMonthCardRes, OnRequestMonthCardRes);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DredgeMonthCardSuc, OnDredgeMonthCardSuc);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RenewMonthCardSuc, OnRenewMonthCardSuc);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetMonthCardRewardsSuc, OnGetMonthCardRewardsSuc);
            // All three failure types go to one handler, which tells them apart by runtime type.
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DredgeMonthCardFail, OnFail);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RenewMonthCardFail, OnFail);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetMonthCardRewardsFail, OnFail);
        }

        private void OnRequestMonthCardRes(GameMsgBase msg)
        {
            GameMsg_S2C_RequestMonthCardRes m = msg as GameMsg_S2C_RequestMonthCardRes;
            if (m != null)
            {
                MonthCardData.m_MonthCardState = m.m_MonthCardState;
                MonthCardData.m_StartTime = m.m_StartTime;
                MonthCardData.m_EndTime = m.m_EndTime;
                MonthCardData.m_GetGift = m.m_GetGift;
                // The message's list is stored as the same reference, not copied, so MonthCardData
                // and the message share it.
                MonthCardData.m_DailyReward = m.m_RewardList;
                MonthCardData.m_DailyBindMBill = m.m_nBindMBill;
                MonthCardData.m_DailyMoney = m.m_Money;
                MonthCardData.m_RuleText = m.m_RuleText;
                MonthCardData.m_OpenUseMB = m.m_OpenUseMB;
                MonthCardData.m_AfterOpenGain = m.m_AfterOpenGain;
            }
        }

        private void OnDredgeMonthCardSuc(GameMsgBase msg)
        {
            GameMsg_S2C_DredgeMonthCardSuc m = msg as GameMsg_S2C_DredgeMonthCardSuc;
            if (m != null)
            {
                MonthCardData.m_MonthCardState = m.m_MonthCardState;
                MonthCardData.m_StartTime = m.m_StartTime;
                MonthCardData.m_EndTime = m.m_EndTime;
                MonthCardData.m_GetGift = m.m_GetGift;
                // Opening and renewing write the same dredge reward fields, so these hold the
                // result of whichever succeeded last.
                MonthCardData.m_DredgeReward = m.m_RewardList;
                MonthCardData.m_DredgeBindMBill = m.m_nBindMBill;
                MonthCardData.m_DredgeMoney = m.m_Money;
            }
        }

        private void OnRenewMonthCardSuc(GameMsgBase msg)
        {
            GameMsg_S2C_RenewMonthCardSuc m = msg as GameMsg_S2C_RenewMonthCardSuc;
            if (m != null)
            {
                // Unlike opening, renewing leaves m_GetGift as it was.
                MonthCardData.m_MonthCardState = m.m_MonthCardState;
                MonthCardData.m_StartTime = m.m_StartTime;
                MonthCardData.m_EndTime = m.m_EndTime;
                MonthCardData.m_DredgeReward = m.m_RewardList;
                MonthCardData.m_DredgeBindMBill = m.m_nBindMBill;
                MonthCardData.m_DredgeMoney = m.m_Money;
            }
        }

        private void OnGetMonthCardRewardsSuc(GameMsgBase msg)
        {
            GameMsg_S2C_GetMonthCardRewardsSuc m = msg as GameMsg_S2C_GetMonthCardRewardsSuc;
            if (m != null)
            {
                // Only the gift flag changes; the claimed reward itself is not recorded here.
                MonthCardData.m_GetGift = m.m_GetGift;
            }
        }

        private void OnFail(GameMsgBase msg)
        {
            // A message of any other type leaves m_errorTypes unchanged, and the success handlers
            // here do not reset it, so it keeps the last failure's reason.
            if (msg is GameMsg_S2C_DredgeMonthCardFail)
            {
                MonthCardData.m_errorTypes = ((GameMsg_S2C_DredgeMonthCardFail)msg).m_errorTypes;
            }
            else if (msg is GameMsg_S2C_RenewMonthCardFail)
            {
                MonthCardData.m_errorTypes = ((GameMsg_S2C_RenewMonthCardFail)msg).m_errorTypes;
            }
            else if (msg is GameMsg_S2C_GetMonthCardRewardsFail)
            {
                MonthCardData.m_errorTypes = ((GameMsg_S2C_GetMonthCardRewardsFail)msg).m_errorTypes;
            }
        }
    }
}
