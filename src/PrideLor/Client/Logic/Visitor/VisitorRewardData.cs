/*
 * Static holder for the tourist reward: the item list, gold and bound coin amounts, the last claim
 * result, and flags for showing the reward and for role creation. VisitorLogic fills the reward
 * fields from server replies through SerializeRewardData and sets ResultType. ShowBindReward turns
 * the stored reward into a reward window parameter, clears NeedShowReward, and opens the reward UI
 * with the caller's callback. ClearVisitorData empties only the reward contents; the result type
 * and flags keep their values until set again.
 */
using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Reward;

namespace PrideLor.Client.Logic.Visitor
{
    public class VisitorRewardData
    {
        public class VisitorResultType
        {
            // 0 is a received reward; this one means no answer has come yet.
            public const byte E_NO_RESULT = 0xFF;
        }

        private static List<RewardItemElem> m_ItemList = null;
        private static int m_nMoney = 0;
        private static int m_nBindMB = 0;
        private static bool m_bNeedShowReward = false ;
        private static bool m_bNeedCallBack = false;
        /// <summary>
        /// As an uninitialized static byte it starts at 0, not E_NO_RESULT, until ResultType is
        /// assigned.
        /// </summary>
        private static byte m_ResultType;
        private static bool m_bIsInCreatRole = false;

        public static byte ResultType
        { 
            set
            {
                 m_ResultType= value;
            }
            get
            {
                return m_ResultType;
            }
        }

        public static bool NeedShowReward
        {
            set 
            { 
                m_bNeedShowReward = value; 
            }
            get
            {
                return m_bNeedShowReward;
            }
        }

        public static List<RewardItemElem> ItemList
        {
            get
            {
                return m_ItemList;
            }
        }

        public static int Money
        {
            get
            {
                return m_nMoney;
            }
        }

        public static int BindMCoin
        {
            get
            {
                return m_nBindMB;
            }
        
        }

        public static bool NeedCallBack
        {
            set { m_bNeedCallBack = value; }
            get { return m_bNeedCallBack; }
        }

        public static bool IsInCreatRole
        {
            get 
            { 
                return m_bIsInCreatRole; 
            }
            set 
            {
                m_bIsInCreatRole = value;
            }
        }

        /// <summary>
        /// Keeps the caller's list reference as given, so later changes to that list show through
        /// ItemList; a null list is stored as is.
        /// </summary>
        public static void SerializeRewardData(List<RewardItemElem> itemList, int money, int bindMB)
        {
            m_ItemList = itemList;
            m_nMoney = money;
            m_nBindMB = bindMB;
        }

        /// <summary>
        /// Resets only the reward contents; ResultType, NeedShowReward, NeedCallBack and
        /// IsInCreatRole are not touched.
        /// </summary>
        public static void ClearVisitorData()
        {
             m_ItemList = null;
             m_nMoney = 0;
             m_nBindMB = 0;
        }

        /// <summary>
        /// Builds the reward window from the stored data: items are added only when the list is
        /// non-null, and gold and bound coin only when positive, so an empty reward opens a window
        /// with nothing added. The callback is passed as the window's hide handler.
        /// </summary>
        public static void ShowBindReward(Callback callbackFun)
        {
            RewardWndParam param = new RewardWndParam();
            param.m_type = RewardWndType.VisitorReward;
            param.m_str = string.Empty;
            param.m_OnHideReward = callbackFun;
            if (ItemList != null)
            {
                param.SetReward<RewardItemElem>(ItemList);
            }
            if (Money > 0)
            {
               param.AddMoney(Money_Type.GoldCoin,(uint)Money); 
            }
            if (BindMCoin > 0)
            {
               param.AddMoney(Money_Type.MBbind, (uint)BindMCoin); 
            }
            // Cleared before the window opens, so the reward is marked as shown even if the player
            // closes it at once.
            NeedShowReward = false;
            CommonLogicData.UnityLogic.ShowUISync(UIFlag.ui_reward, param);
        }
    }
}
