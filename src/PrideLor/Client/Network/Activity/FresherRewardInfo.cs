/*
 * Decodes one newcomer reward entry: a byte ID, a byte state cast to FresherRewardState, an
 * unsigned short count, then that many RewardItemAndMoney records. Each record decodes itself from
 * the same buffer in sequence, and the results are appended to m_ListReward.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;

namespace  PrideLor.Client.Network.Activity
{
    public class FresherRewardInfo
    {
        public byte m_nID;
        public FresherRewardState m_bState;
        public List<RewardItemAndMoney> m_ListReward = new List<RewardItemAndMoney>();

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nID = DataIn.GetByte();
            m_bState = (FresherRewardState)DataIn.GetByte();

            UInt16 nNum = DataIn.GetUShort();
            for (int i = 0; i < nNum; ++i)
            {
                RewardItemAndMoney temp = new RewardItemAndMoney();
                temp.doDecode(DataIn);
                m_ListReward.Add(temp);
            }
            
        }
    }
}
