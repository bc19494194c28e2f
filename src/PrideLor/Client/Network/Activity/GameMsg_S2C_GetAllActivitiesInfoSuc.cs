/*
 * Requests and receives every activity's state in one message. The request body is empty. The
 * success reply owns one preallocated info object per activity. doDecode hands the same buffer to
 * each object in turn, and each consumes its own section. The failure reply carries only an error
 * string.
 */
using PrideLor.Client.Network;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Activity
{
	public class GameMsg_C2S_GetAllActivitiesInfo : GameMsgBase
	{
		public GameMsg_C2S_GetAllActivitiesInfo()
			: base(GameMsgType.MSG_C2S_GetAllActivitiesInfo) { }

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			return true;
		}
	}

	public class GameMsg_S2C_GetAllActivitiesInfoSuc : GameMsgBase
    {
		/// <summary>
		/// Each section object is created once per message instance and filled in place by its own
		/// doDecode.
		/// </summary>
		public ChargeRewardActivityInfo m_ChargeReward = new ChargeRewardActivityInfo();
		public ItemRewardActivityInfo m_ItemReward = new ItemRewardActivityInfo();
		public HourlyOnlineActivityInfo m_HourlyOnline = new HourlyOnlineActivityInfo();
		public PlainTextActivityInfo m_PlainText = new PlainTextActivityInfo();
		public OnLineTimeRewardInfo m_OnLineTime = new OnLineTimeRewardInfo();
		public FresherRewardData m_FresherRewardDataInfo = new FresherRewardData();
		public ProprietaryActivityInfo m_proprietaryInfo = new ProprietaryActivityInfo();
        public SpendRewardActivityInfo m_SpendReward = new SpendRewardActivityInfo();
        public CMallShareActivityInfo m_MallShareActivityInfo = new CMallShareActivityInfo();		//商城分享推广活动
		public CStudioShareActivityInfo m_StudioShareActivitiInfo = new CStudioShareActivityInfo();  //舞室分享推广活动
		public CumulativeSpendForMedalActivityData m_MedalSpendActivitiInfo = new CumulativeSpendForMedalActivityData();     //举办活动，押章 累消费送道具活动
		public BuyItemGotMedalActivityData m_MedalBuyItemActivitiInfo = new BuyItemGotMedalActivityData();   //举办活动，押章购买道具送道具活动
		public DanceGroupRedEnvelopeInfo m_RedEnvelopeInfo = new DanceGroupRedEnvelopeInfo();//舞群红包活动消息处理
		public ExchangeSealInfo m_ExchangeSealInfo = new ExchangeSealInfo(); //公章兑换点赞卡活动
		public ExpenseAndRechargeDay m_ExpenseAndRechargeDay = new ExpenseAndRechargeDay(); //消费和充值类型活动
		public GameMsg_S2C_GetAllActivitiesInfoSuc()
            : base(GameMsgType.MSG_S2C_GetAllActivitiesInfoSuc) { }

        /// <summary>
        /// The call order is the wire order, and it differs from the order of the field
        /// declarations. For example, the proprietary section is decoded after the medal buy-item
        /// section. Swapping any two calls misaligns every section read after them. For the
        /// activity classes in this namespace, each section reads its type and then reads its body
        /// only when that type matches.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ChargeReward.doDecode(DataIn);
            m_ItemReward.doDecode(DataIn);
			m_HourlyOnline.doDecode(DataIn);
			m_PlainText.doDecode(DataIn);
			m_OnLineTime.doDecode(DataIn);
			m_FresherRewardDataInfo.doDecode(DataIn);
            m_SpendReward.doDecode(DataIn);
            m_MallShareActivityInfo.doDecode(DataIn);
			m_StudioShareActivitiInfo.doDecode(DataIn);
			m_MedalSpendActivitiInfo.doDecode(DataIn);
			m_MedalBuyItemActivitiInfo.doDecode(DataIn);
			m_proprietaryInfo.doDecode(DataIn);
			m_RedEnvelopeInfo.doDecode(DataIn);
			m_ExchangeSealInfo.doDecode(DataIn);
			m_ExpenseAndRechargeDay.doDecode(DataIn);
            return true;
        }
        /// <summary>
        /// The factory is declared to return the GameMsgBase base type, so callers must cast to
        /// reach the section fields.
        /// </summary>
        public static GameMsgBase CreateMsg() { return new GameMsg_S2C_GetAllActivitiesInfoSuc(); }
    }

	public class GameMsg_S2C_GetAllActivitiesInfoFail : GameMsgBase
    {
        public string m_strError = string.Empty;
        public GameMsg_S2C_GetAllActivitiesInfoFail()
            : base(GameMsgType.MSG_S2C_GetAllActivitiesInfoFail) { }
        /// <summary>
        /// The failure body is a single prefixed error string.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            return true;
        }
        public static GameMsgBase CreateMsg() { return new GameMsg_S2C_GetAllActivitiesInfoFail(); }
    }
}
