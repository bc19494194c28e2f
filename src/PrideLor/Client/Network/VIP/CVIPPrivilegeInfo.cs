/*
 * Holds a player's VIP level, experience and privilege limits as sent by the server, and DoDecode
 * fills it from a network read buffer. DoDecode reads values in wire order, which differs from the
 * field declaration order, so the reads must keep that sequence to match the sender's layout.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.VIP
{
	public class CVIPPrivilegeInfo
	{
		public ushort m_nLevel;//VIP等级
		public int m_nExp;//当前VIP 经验
		public bool m_bSpeakerFontEffe;//世界喇叭字体特效
		public bool m_bCanKickRoomPlayer;//房主踢场
		public bool m_bExclusiveSelfInfoBoard;//专属印记
		public bool m_bExclusiveRoomAction;//专属房间动作
		public bool m_bEnterRoomSoundEffe;//进入房间音效
		public byte m_nExpRateBonus = 0;// 经验加成比例(百分比)
		public byte m_nRoleNameColor;//角色名字颜色
		public bool m_bVIPOnlineAnnounce;// 玩家上线vip专属广播
		public ushort m_nMaxFriendCount;//最大好友数
		public ushort m_nBlackMaxCount;//黑名单上限
		public ushort m_nBuyVitCount;//购买体力次数
		public ushort m_nBindMB;//绑定美币会员成长
		public int m_nMoney;//绑定美币加奖励
		public ushort m_nChallengeChance;//挑战赛挑战次数
		public uint m_nFairyChallengeCount;//仙女大赛挑战次数
		public uint m_nFairyVipBuff;//仙女厅学习buff次数
		/// <summary>
		/// Starts at 100 and keeps that value until DoDecode overwrites it with the byte read from
		/// the server.
		/// </summary>
		public byte m_nMallDiscount = 100;//商城折扣
		public byte m_nStarShowRefreshCount;//明星电台刷新次数
		public byte m_nStarShowExecuteCount;// 明星电台执行上限
		public string m_strEnterRoomViewEffe = string.Empty;//进入房间动画
		public int m_nStorageCapacity; // 1件物品格子数量
		public int m_nClothGroupCount; // 套装组个数
		// The catwalk outfit sets use the same VIP bonus as the cloth groups.
		public int m_nMaxCatWalkClothCount { get { return m_nClothGroupCount; } }
		public uint m_nMaxCrystalAdd; //兑换水晶每日最大增加量
		//物品信息列表
		public List<RewardItemElem> m_DailyRewards = new List<RewardItemElem>();
		public List<RewardItemElem> m_listItem = new List<RewardItemElem>();

		/// <summary>
		/// Each read advances DataIn, so inserting, removing or reordering a read shifts every
		/// later field. It returns true whenever it finishes.
		/// </summary>
		public bool DoDecode( NetReadBuffer DataIn )
		{
			m_nLevel = DataIn.GetUShort();
			m_nExp = DataIn.GetInt();
			m_bSpeakerFontEffe = DataIn.GetBool();
			m_bCanKickRoomPlayer = DataIn.GetBool();
			m_bExclusiveSelfInfoBoard = DataIn.GetBool();
			m_bExclusiveRoomAction = DataIn.GetBool();
			m_bEnterRoomSoundEffe = DataIn.GetBool();
			m_nExpRateBonus = DataIn.GetByte();
			m_nRoleNameColor = DataIn.GetByte();
			m_strEnterRoomViewEffe = DataIn.GetPerfixString();
			// Emptied first so that a reused instance holds only the items from this decode.
			m_listItem.Clear();
			// The count is a ushort, so the list holds at most 65535 entries. A count of 0 leaves
			// the list empty and goes straight on to m_nMoney.
			ushort nCount = DataIn.GetUShort();
			for ( int nIndex = 0; nIndex < nCount; ++nIndex )
			{
				RewardItemElem element = new RewardItemElem();
				// Each element reads its own bytes from the shared buffer, so the next read starts
				// right after it.
				element.doDecode( DataIn );
				m_listItem.Add( element );
			}
			m_nMoney = DataIn.GetInt();
			m_bVIPOnlineAnnounce = DataIn.GetBool();
			m_nMaxFriendCount = DataIn.GetUShort();
			m_nBlackMaxCount = DataIn.GetUShort();
			m_nBuyVitCount = DataIn.GetUShort();
			m_nBindMB = DataIn.GetUShort();
			// The same count-then-elements pattern, here filling the daily rewards list.
			nCount = DataIn.GetUShort();
			for ( int nIndex = 0; nIndex < nCount; ++nIndex )
			{
				RewardItemElem element = new RewardItemElem();
				element.doDecode( DataIn );
				m_DailyRewards.Add( element );
			}
			m_nChallengeChance = DataIn.GetUShort();
			m_nFairyChallengeCount = DataIn.GetUInt();
			m_nFairyVipBuff = DataIn.GetUInt();
			m_nMallDiscount = DataIn.GetByte();
			m_nStarShowRefreshCount = DataIn.GetByte();
			m_nStarShowExecuteCount = DataIn.GetByte();
			m_nStorageCapacity = DataIn.GetInt();
			m_nClothGroupCount = DataIn.GetInt();
			m_nMaxCrystalAdd = DataIn.GetUInt();

			return true;
		}
	}

}
