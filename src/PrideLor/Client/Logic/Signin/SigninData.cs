/*
 * Keeps the daily sign-in state in static fields that are filled from server messages.
 * SetSigninInfo clears the cache, copies the check-in info and then derives each day's state and
 * reward type. UpdateSignIn applies a successful check-in by raising the signed count and
 * recomputing that one day's state. NeedToSign reports whether any day is waiting to be signed.
 * Because all state is static and shared, the most recent info message replaces everything before
 * it.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Network;
using PrideLor.Client.Network.SignIn;
using PrideLor.Client.Network.VIP;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PrideLor.Client.Logic.Signin
{
    public class SigninData
    {
        /// <summary>
        /// The number of days already signed. Days whose list index is below this count are treated
        /// as signed.
        /// </summary>
        public static uint AlreadySigned
        {
            get
            {
                return m_AlreadySigned;
            }
        }

        public static uint Days
        {
            get
            {
                return m_nDays;
            }
        }

        public static List<SigninParam> m_SigninParamList = new List<SigninParam>();
        public static DateTime m_CurTime = DateTime.MinValue;
        public static string m_HelpText = string.Empty;

        private static uint m_AlreadySigned = 0;
        private static uint m_nDays = 0;
        private static DateTime m_LastSigninTime = DateTime.MinValue;

        public static void SetSigninInfo(GameMsg_S2C_GetCheckInInfoResult msg)
        {
            ClearSigninCache();

            // The times and the count are all set before InitSinginParams, because computing each
            // day's state reads m_AlreadySigned, m_LastSigninTime and m_CurTime.
            m_AlreadySigned = msg.m_nDayID;
            m_SigninParamList = msg.m_DailyAwards;
            m_LastSigninTime = CommonFunc.GetDateTimeByUnsignedInt32From1970(msg.m_nCheckInTime);
            m_CurTime = CommonFunc.GetDateTimeByUnsignedInt32From1970(msg.m_nNowTime);
            m_HelpText = msg.m_strHelp;
            m_nDays = msg.m_nDays;
            InitSinginParams();
        }

        public static void UpdateSignIn(GameMsg_S2C_CheckInSuc msg)
        {
            // The count is raised before the state is recomputed, so the just-signed day falls
            // into the signed branch. For example, with a count of 3 the day at index 3 is
            // NeedSign; once the count is 4, index 3 becomes FullSign or PartSign.
            ++m_AlreadySigned;
            // The message carries a day id rather than a list index, so the id is looked up in the
            // awards list first.
            int id = GetIdByDayIdInAwards(msg.m_nDayId);
            if (-1 != id)
            {
                if (id < m_SigninParamList.Count)
                {
                    SetSigninStateById(id, m_SigninParamList[id]);
                }
                else
                {
                    Debug.LogError("Index of SigninAwards is out of range. Day id:" + id + ", Max:" + m_SigninParamList.Count);
                }
            }
            else
            {
                Debug.LogError("Can't find id in DailyAwards");
            }
        }

        /// <summary>
        /// Classifies a reward. An item alone is Cloth or Prop depending on the item data, and an
        /// item with any money or bind coin is Error. Money alone is Money, money together with
        /// bind coin is Error, bind coin alone is BindCoin, and nothing at all is None. A null item
        /// or an unknown item id returns None and logs an error.
        /// </summary>
        public static SigninRewardType GetRewardType(uint money, uint bindCoin, RewardItemElem item)
        {
            SigninRewardType type = SigninRewardType.None;
            if (null != item)
            {
                if (0 != item.m_nItemID)
                {
                    if (0 == money && 0 == bindCoin)
                    {
                        CItemInfo itemInfo = ItemDataMgr.GetByID(item.m_nItemID);
                        if (null != itemInfo)
                        {
                            if (itemInfo.IsCloth())
                            {
                                type = SigninRewardType.Cloth;
                            }
                            else
                            {
                                type = SigninRewardType.Prop;
                            }
                        }
                        else
                        {
                            Debug.LogError("CItemInfo didn't find by ID:" + item.m_nItemID);
                        }
                    }
                    else
                    {
                        type = SigninRewardType.Error;
                    }
                }
                else if (0 != money)
                {
                    if (0 == bindCoin)
                    {
                        type = SigninRewardType.Money;
                    }
                    else
                    {
                        type = SigninRewardType.Error;
                    }
                }
                else if (0 != bindCoin)
                {
                    type = SigninRewardType.BindCoin;
                }
                else
                {
                    type = SigninRewardType.None;
                }
            }
            else
            {
                Debug.LogError("Item is null please check");
            }

            return type;
        }

        /// <summary>
        /// Linear search that returns the index of the first entry with this day id, or -1 if no
        /// entry has it, including when the list is empty.
        /// </summary>
        public static int GetIdByDayIdInAwards(uint dayId)
        {
            int id = -1;
            for (int i = 0; i < m_SigninParamList.Count; ++i)
            {
                if (dayId == m_SigninParamList[i].m_nDayId)
                {
                    id = i;
                    break;
                }
            }

            return id;
        }

        public static void ClearSigninCache()
        {
            m_SigninParamList.Clear();
            m_AlreadySigned = 0;
            m_LastSigninTime = DateTime.MinValue;
            m_CurTime = DateTime.MinValue;
            m_HelpText = string.Empty;
            m_nDays = 0;
        }

        /// <summary>
        /// True as soon as any non-null entry is in the NeedSign state; false for an empty list.
        /// </summary>
        public static bool NeedToSign()
        {
            SigninParam param = null;
            
            if (null != m_SigninParamList)
            {
                for (int i = 0; i < m_SigninParamList.Count; ++i)
                {
                    param = m_SigninParamList[i];
                    if (null != param && SigninState.NeedSign == param.m_SigninState)
                    {
                        return true;
                    }
                }
            }
            
            return false;
        }

        /// <summary>
        /// Computes the state and the reward type for each non-null entry, using the entry's list
        /// position as its id.
        /// </summary>
        private static void InitSinginParams()
        {
            SigninParam param = null;

            for (int i = 0; i < m_SigninParamList.Count; ++i)
            {
                param = m_SigninParamList[i];
                if (null != param)
                {
                    SetSigninStateById(i, param);
                    param.m_RewardType = GetRewardType(param.m_nMoney, param.m_nBindCoin, param.m_Item);
                }
            }
        }

        /// <summary>
        /// Derives a day's state from its index. Indexes below the signed count are FullSign if the
        /// VIP level reaches the day's requirement, otherwise PartSign. The index equal to the
        /// count is NeedSign when the last sign-in fell on an earlier calendar day. Every other
        /// case is NotYet. For example, with a count of 2 and a last sign-in yesterday, indexes 0
        /// and 1 are signed, 2 is NeedSign, and 3 or above is NotYet.
        /// </summary>
        private static void SetSigninStateById(int id, SigninParam param)
        {
            if (null != param)
            {
                SigninState state = SigninState.None;
                if (id < m_AlreadySigned)
                {
                    CVIPInfo vipInfo = VIPData.Instance.VIPInfo;
                    if (null != param && null != vipInfo)
                    {
                        if (vipInfo.m_nLevel >= param.m_nVipLevel)
                        {
                            state = SigninState.FullSign;
                        }
                        else
                        {
                            state = SigninState.PartSign;
                        }
                    }
                    else
                    {
                        state = SigninState.None;
                        Debug.LogError("SigninParam or CVIPInfo is empty , please check");
                    }
                }
                else if (id == m_AlreadySigned)
                {
                    // Only the Date parts are compared, so a sign-in at any time on an earlier day
                    // counts, regardless of the hour.
                    if (m_LastSigninTime.Date < m_CurTime.Date)
                    {
                        state = SigninState.NeedSign;
                    }
                    else if (m_LastSigninTime.Date == m_CurTime.Date)
                    {
                        state = SigninState.NotYet;
                    }
                    else
                    {
                        state = SigninState.NotYet;
                        Debug.LogError("Current time is earlier than Last Signin Time");
                    }
                }
                else
                {
                    state = SigninState.NotYet;
                }

                param.m_SigninState = state;
            }
            else
            {
                Debug.LogError("SigninData.SetSigninStateById.param can not be null");
            }
        }
    }
}
