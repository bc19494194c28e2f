/*
 * Open-time-egg action: the client sends a single open-type byte. The reply decodes into both
 * participants' ids, the partner name, the words, three reward lists and two money amounts.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace PrideLor.Client.Network.Amusement
{
    public class AmusementActionParam_OpenTimeEgg : AmusementActionParam
    {
        public override byte ActionType
        {
            get { return (byte)AmusementActionType.OpenTimeEgg; }
        }

        public byte		m_bOpenType;
        public UInt32	m_nSelfID;
        public UInt32	m_nPartnerID;
        public string	m_strPartnerName = string.Empty;
        public string   m_strWords = string.Empty;

        public List<RewardItemElem> m_listFixedReward = new List<RewardItemElem>();
        public List<RewardItemElem> m_listExtraReward = new List<RewardItemElem>();
        public List<RewardItemElem> m_listGiftReward = new List<RewardItemElem>();
        public int m_nFixedMoneyReward = 0;
        public int m_nExtraMoneyReward = 0;

        /// <summary>
        /// Decode order is: open type byte, self id, partner id, two prefixed strings, then three
        /// ushort-counted RewardItemElem lists (fixed, extra, gift), and finally the fixed and
        /// extra money as ints. The lists are appended to rather than cleared, so each decode
        /// expects a freshly constructed object.
        /// </summary>
        public override void DoDecode(NetReadBuffer DataIn)
        {
            m_bOpenType = DataIn.GetByte();

            m_nSelfID = DataIn.GetUInt();
            m_nPartnerID = DataIn.GetUInt();

            m_strPartnerName = DataIn.GetPerfixString();
            m_strWords = DataIn.GetPerfixString();

            UInt16 fixedRewardCount = DataIn.GetUShort();
            for (int i = 0; i < fixedRewardCount; i++)
            {
                RewardItemElem newreward = new RewardItemElem();
                newreward.doDecode(DataIn);
                m_listFixedReward.Add(newreward);
            }
            UInt16 extraRewardCount = DataIn.GetUShort();
            for (int i = 0; i < extraRewardCount; i++)
            {
                RewardItemElem newreward = new RewardItemElem();
                newreward.doDecode(DataIn);
                m_listExtraReward.Add(newreward);
            }
            UInt16 giftRewardCount = DataIn.GetUShort();
            for (int i = 0; i < giftRewardCount; i++)
            {
                RewardItemElem newreward = new RewardItemElem();
                newreward.doDecode(DataIn);
                m_listGiftReward.Add(newreward);
            }

            m_nFixedMoneyReward = DataIn.GetInt();
            m_nExtraMoneyReward = DataIn.GetInt();
        }

        public override void DoEncode(NetWriteBuffer DataOut)
        {			
			// Only the open type goes out. All the other fields are filled only by decoding the
			// reply.
			DataOut.PutByte( m_bOpenType );            
        }
    }
}
