/*
 * Decodes the dance-group red-envelope activity section. The base class reads the shared header.
 * When the type matches, this class reads title, content, start and end times, and then a
 * ushort-counted list of envelope entries. Each entry decodes its three uint fields from the same
 * buffer, one after another.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Activity
{
	public class RedEnvelopeElem
	{
		public uint m_RealMoney;  //实际金额
		public uint m_MoneyType;  //金钱类型
		public uint m_MoneyCount;	//金钱个数
		/// <summary>
		/// Reads three consecutive uints in the fixed order real money, money type, money count.
		/// Each entry therefore consumes 12 bytes if GetUInt reads four bytes.
		/// </summary>
		public void doDecode(NetReadBuffer DataIn)
		{
			m_RealMoney = DataIn.GetUInt();
			m_MoneyType = DataIn.GetUInt();
			m_MoneyCount = DataIn.GetUInt();
		}
	}
	 /// <summary>
	 /// 舞群红包活动消息处理
	 /// </summary>
	public class DanceGroupRedEnvelopeInfo : CActivityCommonInfo
    {
        public uint m_nStartTime = 0;     //红包活动开始时间
        public uint m_nEndTime = 0;      //红包活动结束时间
        public string m_Title = string.Empty;
        public string m_Content = string.Empty;
		public List<RedEnvelopeElem> m_ListRedEnvelopeElem = new List<RedEnvelopeElem>();//红包列表
		
        public override void doDecode(NetReadBuffer DataIn)
        {
            base.doDecode(DataIn);

			// If the type does not match, nothing past the base header is read. Title, content,
			// times and list keep whatever they held before.
			if (CheckSelfActivityType()) //舞群红包 活动类型为18
            {
                m_Title = DataIn.GetPerfixString();
                m_Content = DataIn.GetPerfixString();
                m_nStartTime = DataIn.GetUInt();
                m_nEndTime = DataIn.GetUInt();
				// The count is a ushort, so at most 65535 entries follow. A count of zero leaves
				// the list as it was. New entries are appended to whatever the list already holds,
				// because it is not cleared here.
				ushort nCount = DataIn.GetUShort();
                for (int i = 0; i < nCount; ++i)
                {
                    RedEnvelopeElem itemElem = new RedEnvelopeElem();
                    itemElem.doDecode(DataIn);
                    m_ListRedEnvelopeElem.Add(itemElem);
                }
            }
        }

        public override bool CheckSelfActivityType()
        {
			return m_ActivityType == (byte)ActivityType.GroupRedEnvelopeActivity;
        }
    }
}
