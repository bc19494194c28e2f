/*
 * Holds decoders for the invite-code binding activity. BindInvCodeActivityInfo reads the shared
 * header through the base class. On a type match it reads title, content, a counted reward list
 * and then a money value. BindInvCodeRewardInfo is a separate record: it reads claim flag, level,
 * cumulative count, money and its own counted item list.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using UnityEngine;

namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// 绑定邀请码的活动状态
    /// </summary>
    public class BindInvCodeRewardInfo
    {
        public byte m_nReceivedFlag = 0x02;     //奖励领取状态 0x00未达到领取条件 0x01已达到领取条件但尚未领取 0x02已领取
        public byte m_nLevel = 0;               //被邀请好友达到的等级
        public int m_nCumulation = 0;           //累积绑定邀请码数
        public int m_nMoney = 0;                //奖励充值币
        public List<RewardItemElem> m_listItem = new List<RewardItemElem>();    //奖励道具列表
        /// <summary>
        /// The wire order is flag byte, level byte, cumulation int, money int, ushort count, then
        /// that many reward items. Reading out of this order shifts every later field.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nReceivedFlag = DataIn.GetByte();
            m_nLevel = DataIn.GetByte();
            m_nCumulation = DataIn.GetInt();
            m_nMoney = DataIn.GetInt();
            // The item list is cleared first, so decoding the same instance again replaces the
            // items instead of appending to them.
            m_listItem.Clear();
			ushort nCount = DataIn.GetUShort();
            for (int i = 0; i < nCount; ++i)
            {
                RewardItemElem itemElem = new RewardItemElem();
                itemElem.doDecode(DataIn);
                m_listItem.Add(itemElem);
            }
        }
    }

    /// <summary>
    /// 绑定被邀请新用户的邀请码活动 MSG_S2C_ActivityData_BindInvitationCode_Info
    /// </summary>
    public class BindInvCodeActivityInfo : CActivityCommonInfo
    {
        public string m_Title = string.Empty;
        public string m_Content = string.Empty;
        public List<RewardItemElem> m_ListRewardInfo = new List<RewardItemElem>();//经验奖励列表
        public int m_nMoney = 0;        //金钱奖励 充值币
        public override void doDecode(NetReadBuffer DataIn)
        {
            base.doDecode(DataIn);

            // On a non-matching type the method stops after the base header. The earlier title,
            // content, rewards and money then remain unchanged.
            if (CheckSelfActivityType())
            {
                m_Title = DataIn.GetPerfixString();
                m_Content = DataIn.GetPerfixString();
                m_ListRewardInfo.Clear();
				ushort nCount = DataIn.GetUShort();
                for (int i = 0; i < nCount; ++i)
                {
                    RewardItemElem itemElem = new RewardItemElem();
                    itemElem.doDecode(DataIn);
                    m_ListRewardInfo.Add(itemElem);
                }
                // Money is read only after the whole reward list, so the list must be decoded
                // completely before this value lines up with the stream.
                m_nMoney = DataIn.GetInt();
            }
        }

        public override bool CheckSelfActivityType()
        {
            return m_ActivityType == (byte)ActivityType.BindInvitationCodeActivity;
        }
    }
}
