namespace PrideLor.Client.Logic.Mall
{
    /// <summary>
    /// 团购、抢购、竞拍活动数据
    /// </summary>
    public class MallSpecialData
    {
        /// <summary>Pay types of the special mall goods (as the group buying rows show them).</summary>
        public enum SpecialGoodsUnit : byte
        {
            PayByM = 1,
            PayByGold = 3,
            PayByBM = 4,
        }

        public static byte m_GroupBuyingState = 0; // 团购活动状态
        public static string m_GroupBuyingTitle = string.Empty; // 团购标题
        public static float m_GroupBuyingCD = 0; // 团购倒计时

        public static byte m_LimitedEditionState = 0; // 抢购活动状态
        public static string m_LimitedEditionTitle = string.Empty; // 抢购标题
        public static float m_LimitedEditionCD = 0; // 抢购倒计时

        public static byte m_AuctionState = 0; // 竞拍活动状态
        public static string m_AuctionTitle = string.Empty; // 竞拍标题
        public static string m_AuctionRule = string.Empty; // 竞拍规则
        public static float m_AuctionCD = 0; // 竞拍倒计时

        /// <summary>
        /// m_TempAuctionStartBid tells whether the index and price hold a pending bid. Both are 0
        /// whenever it is false.
        /// </summary>
        public static bool m_TempAuctionStartBid = false;
        public static ushort m_TempAuctionIndex = 0;
        public static uint m_TempAuctionBidPrice = 0;

        /// <summary>
        /// Every event goes back to state 0, which also stops all three countdowns in UpdateCDTime.
        /// </summary>
        public static void ClearMallSpecialData()
        {
            m_GroupBuyingState = 0;
            m_GroupBuyingTitle = string.Empty;
            m_GroupBuyingCD = 0;

            m_LimitedEditionState = 0;
            m_LimitedEditionTitle = string.Empty;
            m_LimitedEditionCD = 0;

            m_AuctionState = 0;
            m_AuctionTitle = string.Empty;
            m_AuctionCD = 0;
            m_AuctionRule = string.Empty;

            m_TempAuctionStartBid = false;
            m_TempAuctionIndex = 0;
            m_TempAuctionBidPrice = 0;
        }

        /// <summary>
        /// elapsedTime uses the same unit as the CD fields. A countdown runs only while its state
        /// is neither 0 nor AfterShowtime and time remains, and it stops at 0. For example, 0.5
        /// left minus 0.8 elapsed gives 0, never a negative value.
        /// </summary>
        public static void UpdateCDTime(float elapsedTime)
        {
            if (m_GroupBuyingState != 0 &&
                m_GroupBuyingState != (int)MallSpecialOpenState.AfterShowtime &&
                m_GroupBuyingCD > 0)
            {
                m_GroupBuyingCD -= elapsedTime;
                if (m_GroupBuyingCD < 0)
                {
                    m_GroupBuyingCD = 0;
                }
            }

            if (m_LimitedEditionState != 0 &&
                m_LimitedEditionState != (int)MallSpecialOpenState.AfterShowtime &&
                m_LimitedEditionCD > 0)
            {
                m_LimitedEditionCD -= elapsedTime;
                if (m_LimitedEditionCD < 0)
                {
                    m_LimitedEditionCD = 0;
                }
            }

            if (m_AuctionState != 0 &&
                m_AuctionState != 3 &&
                m_AuctionCD > 0)
            {
                m_AuctionCD -= elapsedTime;
                if (m_AuctionCD < 0)
                {
                    m_AuctionCD = 0;
                }
            }
        }

        public static void StartBid(ushort index, uint price)
        {
            // Only one pending bid is held, so starting a new one replaces the previous one.
            FinishBid();
            m_TempAuctionStartBid = true;
            m_TempAuctionIndex = index;
            m_TempAuctionBidPrice = price;
        }
        public static void FinishBid()
        {
            m_TempAuctionStartBid = false;
            m_TempAuctionIndex = 0;
            m_TempAuctionBidPrice = 0;
        }
    }
}
