namespace PrideLor.Client.Network.CatWalk
{
    /// <summary>
    /// T台。赛季历史记录
    /// </summary>
    public class CatWalkHistoryInfo
    {
        /// <summary>
        /// 过场号
        /// </summary>
        public short m_nSeasonID;

        /// <summary>
        /// 期数
        /// </summary>
        public byte m_nPeriod;

        /// <summary>
        /// 胜利舞团
        /// </summary>
        public CatWalkHistoryGroupInfo	m_winner;

        /// <summary>
        /// 失败舞团
        /// </summary>
        public CatWalkHistoryGroupInfo	m_loser;

        /// <summary>
        /// One past season holds the season number, the period, and then the winner and loser in
        /// that order.
        /// </summary>
        public CatWalkHistoryInfo() { }

        /// <summary>
        /// 解包
        /// </summary>
        /// <param name="DataIn"></param>
        public void doDecode(NetReadBuffer DataIn)
        {
            // The season number is a signed 16-bit value; the period is a single byte.
            m_nSeasonID = DataIn.GetShort();
            m_nPeriod = DataIn.GetByte();
            // The winner must be decoded before the loser, because the two blocks sit back to back
            // with no tag.
            m_winner = new CatWalkHistoryGroupInfo();
            m_winner.doDecode(DataIn);
            m_loser = new CatWalkHistoryGroupInfo();
            m_loser.doDecode(DataIn);
        }
    }
}
