/*
 * Decodes one server message into a reward list and answers queries on it. doDecode rebuilds
 * mFresherRewardInfo in wire order. The entry whose m_nID is 0 is kept apart from the rest:
 * GetAllSignReward returns it, while GetFresherReward and UnReceivedFresherRewardCount skip it.
 * UpdateInfo and GetStateById both look entries up through GetInfoByID, so they act on the first
 * entry with a matching ID.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using UnityEngine;

namespace PrideLor.Client.Network.Activity
{
    public class FresherRewardData
    {
        /// <summary>
        /// doDecode reads this flag first; when it is false nothing else is read, and the scalar
        /// fields below keep the values from any earlier decode.
        /// </summary>
        public bool m_bIsOpen;
        public string m_strTitle = string.Empty;
        public string m_strContent = string.Empty;
        public byte m_CurrentDay;
        public List<FresherRewardInfo> mFresherRewardInfo = new List<FresherRewardInfo>();
        public int m_nRecvAgainMoney;

        /// <summary>
        /// When open, the wire order is: bool flag, byte day, title, content, int money, ushort
        /// count, then that many FresherRewardInfo records. The list is cleared before anything
        /// else, so a null buffer or a closed flag leaves it empty.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            mFresherRewardInfo.Clear();
            if (DataIn != null)
            {
                m_bIsOpen = DataIn.GetBool();
                if (m_bIsOpen)
                {
                    m_CurrentDay = DataIn.GetByte();
                    m_strTitle = DataIn.GetPerfixString();
                    m_strContent = DataIn.GetPerfixString();
                    m_nRecvAgainMoney = DataIn.GetInt();
                    int nCount = DataIn.GetUShort();
                    if (nCount > 0)
                    {
                        // Counting down only repeats the read nCount times; entries are still
                        // appended in the order they arrive.
                        for (ushort index = (ushort)nCount; index > 0; index--)
                        {
                            FresherRewardInfo info = new FresherRewardInfo();
                            if (info != null)
                            {
                                info.doDecode(DataIn);
                                mFresherRewardInfo.Add(info);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Returns a new list, so a caller can change it without touching mFresherRewardInfo; only
        /// entries with m_nID above 0 are kept.
        /// </summary>
        public List<FresherRewardInfo> GetFresherReward()
        {
            List<FresherRewardInfo> reward = new List<FresherRewardInfo>();
            for (int i = 0; i < mFresherRewardInfo.Count; i++)
            {
                  if (mFresherRewardInfo[i].m_nID > 0)
                  {
                      reward.Add(mFresherRewardInfo[i]);
                  }
            }

            return reward;
        }

        /// <summary>
        /// Returns the first entry whose m_nID is 0, or null when there is none.
        /// </summary>
        public FresherRewardInfo GetAllSignReward()
        {
            for (int i = 0; i < mFresherRewardInfo.Count; i++)
            {
                if (mFresherRewardInfo[i].m_nID == 0)
                {
                    return mFresherRewardInfo[i];
                }
            }

            return null;
        }
        /// <summary>
        /// An unknown ID is ignored; otherwise the first matching entry is marked Received locally,
        /// without any decode.
        /// </summary>
        public void UpdateInfo(int id)
        {
            FresherRewardInfo info = GetInfoByID(id);
            if (null != info)
            {
                info.m_bState = FresherRewardState.Received;
            }
        }
        private FresherRewardInfo GetInfoByID(int id)
        {
            for (int i = 0; i < mFresherRewardInfo.Count; i++)
            {
                if (mFresherRewardInfo[i].m_nID == id)
                {
                    return mFresherRewardInfo[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Counts entries with a non-zero ID whose state is UnReceived or ReceiveAgain. For
        /// example, IDs 0, 1, 2, 3 in states UnReceived, UnReceived, Received, ReceiveAgain give 2.
        /// </summary>
        public ushort UnReceivedFresherRewardCount()
        {
            ushort count = 0;
            for (int i = 0; i < mFresherRewardInfo.Count; i++)
            {
                if (mFresherRewardInfo[i].m_nID != 0)
                {
                    if (mFresherRewardInfo[i].m_bState == FresherRewardState.UnReceived
                        || mFresherRewardInfo[i].m_bState == FresherRewardState.ReceiveAgain)
                    {
                        count++;
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// InValid means that no entry carries this ID.
        /// </summary>
        public FresherRewardState GetStateById(int id)
        {
            FresherRewardInfo info = GetInfoByID(id);
            if (null != info)
            {
                return info.m_bState;
            }
            return FresherRewardState.InValid;
        }
    }
}
