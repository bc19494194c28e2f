/*
 * Decodes the server's full month card status: the fields of the opening reply in the same order,
 * followed by the rule text, the price to open and the amount gained after opening.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.MonthCard
{
    public class GameMsg_S2C_RequestMonthCardRes : GameMsgBase
    {
        public GameMsg_S2C_RequestMonthCardRes()
            : base(GameMsgType.MSG_S2C_RequestMonthCardRes)
        {
        }

        public byte m_MonthCardState;
        public int m_StartTime;
        public int m_EndTime;
        public byte m_GetGift;          //该月卡是否领取过礼品 1 是  0否
        public List<RewardItemElem> m_RewardList = new List<RewardItemElem>();  //礼包列表
        public int m_nBindMBill;    //扣取的绑定米比
        public int m_Money;         //扣取的对应RMB
        public string m_RuleText = string.Empty;    //规则说明
        public int m_OpenUseMB;     //开通需要的米币金额
        public int m_AfterOpenGain; //开通了月卡后才可获得
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_MonthCardState = DataIn.GetByte();
            m_StartTime = DataIn.GetInt();
            m_EndTime = DataIn.GetInt();
            m_GetGift = DataIn.GetByte();
            // With a count of 0 no RewardItemElem is decoded and the reads move straight on to the
            // two charged amounts.
            ushort num = DataIn.GetUShort();
            for (int i = 0; i < num; ++i)
            {
                RewardItemElem elem = new RewardItemElem();
                elem.doDecode(DataIn);
                m_RewardList.Add(elem);
            }

            m_nBindMBill = DataIn.GetInt();
            m_Money = DataIn.GetInt();

            // The rule text sits between the money int and the two trailing ints, so it must be
            // read here for the later ints to line up.
            m_RuleText = DataIn.GetPerfixString();

            m_OpenUseMB = DataIn.GetInt();
            m_AfterOpenGain = DataIn.GetInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestMonthCardRes();
        }
    }
}
