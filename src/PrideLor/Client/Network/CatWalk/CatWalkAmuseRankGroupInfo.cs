namespace PrideLor.Client.Network.CatWalk
{
    /// <summary>
    /// One ranking grid row: up to two entries with their indexes in the ranking list. A missing
    /// right entry stays null.
    /// </summary>
    public class CatWalkAmuseRankGroupInfo
    {
        public TShowTopInfo m_leftInfo;
        public int m_nLeftIndex;
        public TShowTopInfo m_rightInfo;
        public int m_nRightIndex;
    }
}
