/*
 * Decodes the reply to entering the T show, strictly in field order. It reads season, period,
 * stage, cloth attribute type, the sign-up and fighting flags, the unclaimed reward day count, two
 * times, three sign-up values and a title string.
 */
using System;

namespace PrideLor.Client.Network.CatWalk
{
	public class GameMsg_S2C_TShow_EnterRes : GameMsgBase
	{
		// 当前进行时的t台秀赛季
		public Int16 m_nSeasonID;
		
		// 当前赛季的第几期
		public byte m_nPeriod;
		
		// t台秀赛季阶段
		public Client.Common.ETShowStage m_eStage;
		
		public byte m_nClothAttrType;
		
		// 当前角色是否已经报名参加本期t台秀
		public bool m_isAlreadySignUp;

		// 当前所在阶段，本人是否正在比赛中
		public bool m_isFighting;
		
		// 没有领取奖励的天数
		public byte m_nNoReceiveRewardCount;
		
		// 下一阶段开始的时间
		public uint m_nNextStageTime;
		
		// 当前时间
		public uint m_nNow;
		
		public uint m_nSignUpResA;
		
		public uint m_nSignUpResB;
		
		public uint m_nSignUpResC;
		
		public String m_strTitle;		
		
		public GameMsg_S2C_TShow_EnterRes()
			: base(GameMsgType.MSG_S2C_TShow_EnterRes)
		{
		}
		
		override public bool doDecode(NetReadBuffer DataIn)
		{
			m_nSeasonID = DataIn.GetShort();
			m_nPeriod = DataIn.GetByte();
			// The stage byte is cast straight to ETShowStage, so a value with no named member
			// still decodes without error.
			m_eStage = (Client.Common.ETShowStage)(DataIn.GetByte());
			m_nClothAttrType = DataIn.GetByte();
			m_isAlreadySignUp = DataIn.GetBool();
			m_isFighting = DataIn.GetBool();
			m_nNoReceiveRewardCount = DataIn.GetByte();
			m_nNextStageTime = DataIn.GetUInt();
			m_nNow = DataIn.GetUInt();
			
			m_nSignUpResA = DataIn.GetUInt();
			
			m_nSignUpResB = DataIn.GetUInt();
			
			m_nSignUpResC = DataIn.GetUInt();

			// The title is read last. It has no initializer, so it is null until doDecode runs.
			m_strTitle = DataIn.GetPerfixString();
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_TShow_EnterRes();
		}
	}
}
