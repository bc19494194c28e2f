using PrideLor.Client.Network.CatWalk;

namespace PrideLor.Client.Logic.CatWalk
{
    /// <summary>
    /// Holds one player's panel data for a runway round, including running totals and the outfit
    /// shown.
    /// </summary>
    public class CatWalkBattlePlayerInfo
    {
        public bool m_isBoy;
        public string m_strName;
        public int m_nTotalAdditional;
        public int m_nCurRoundAdditional;
        public float m_nTotalScore;
        public byte m_nLoadingProgress;
        public TShowClothGroup m_ClothGroup;
    }
}
