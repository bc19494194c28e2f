/*
 * Decodes the daily expense-and-recharge activity. After the shared header and a type match, the
 * activity reads name, content, start and end times, recharge and expense totals, and a counted
 * list of tiers. Each ExpenseAndRechargeInfo tier reads its thresholds, rewards and a claimed
 * flag. GetAwardType then classifies the tier from its two thresholds.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Activity
{
	/// <summary>
	/// One reward tier: recharge and spend thresholds, the money and bound-coin rewards, the items,
	/// and whether the tier was already claimed.
	/// </summary>
	public class ExpenseAndRechargeInfo
	{
		public int m_nIndex;
		public uint m_nRechargeValue;
		public uint m_nSpendValue;
		public uint m_nMoney;
		public uint m_nBindMCoin;
		public List<RewardItemElem> m_ListItem = new List<RewardItemElem>();
		public bool m_bAlreadyGet;
		
		public void doDecode( NetReadBuffer DataIn)
		{
			m_nIndex = DataIn.GetInt();
			m_nRechargeValue = DataIn.GetUInt();
			m_nSpendValue = DataIn.GetUInt();
			m_nMoney = DataIn.GetUInt();
			m_nBindMCoin = DataIn.GetUInt();
			// Clearing makes a second decode of the same tier replace its items.
			m_ListItem.Clear();
			ushort nCount = DataIn.GetUShort();
			for(int i = 0; i < nCount; ++i)
			{
				RewardItemElem itemElem = new RewardItemElem();
				itemElem.doDecode(DataIn);
				m_ListItem.Add(itemElem);
			}
			
			// The claimed flag comes after the item list, so it is read last.
			m_bAlreadyGet = DataIn.GetBool();
		}
		
		/// <summary>
		/// The result depends only on which thresholds are nonzero. With recharge 100 and spend 0
		/// the result is Recharge. With recharge 100 and spend 50 it is RechargeSpend. With
		/// recharge 0 and spend 50 it is Spend. When both are 0 it stays None.
		/// </summary>
		public AwardType GetAwardType()
		{
			AwardType type = AwardType.None;
			
			if (0 != m_nRechargeValue)
			{
				if (0 == m_nSpendValue)
				{
					type = AwardType.Recharge;
				}
				else
				{
					type = AwardType.RechargeSpend;
				}
			}
			else if (0 != m_nSpendValue)
			{
				type = AwardType.Spend;
			}
			
			return type;
		}
	}
	
	/// <summary>
	/// 消费和充值活动
	/// </summary>
	public class ExpenseAndRechargeDay : CActivityCommonInfo
	{
		public uint m_StartTime;
		public uint m_EndTime;
		public uint m_Recharge;
		public uint m_Expense;
		public string m_strActivityName = string.Empty;
		public string m_strContent = string.Empty;
		public List<ExpenseAndRechargeInfo> m_ListRewardElem = new List<ExpenseAndRechargeInfo>();
		
		public override void doDecode( NetReadBuffer DataIn )
		{
			base.doDecode(DataIn);
			
			if (CheckSelfActivityType())
			{
				m_strActivityName = DataIn.GetPerfixString();
				m_strContent = DataIn.GetPerfixString();
				m_StartTime = DataIn.GetUInt();
				m_EndTime = DataIn.GetUInt();
				m_Recharge = DataIn.GetUInt();
				m_Expense = DataIn.GetUInt();
				
				// Tiers are appended to the existing list, which this method does not clear.
				ushort nCount = DataIn.GetUShort();
				for (int i = 0; i < nCount; ++i)
				{
					ExpenseAndRechargeInfo itemElem = new ExpenseAndRechargeInfo();
					itemElem.doDecode(DataIn);
					m_ListRewardElem.Add(itemElem);
				}
			}
		}
		
		public override bool CheckSelfActivityType()
		{
			return m_ActivityType == (byte)ActivityType.ExpenseAndRechargeDayActivity;
		}
	}
}
