/*
 * Extends the network battle-player record with client-side additional points, total score and
 * loading progress.
 */
using PrideLor.Client.Network.CatWalk;

namespace PrideLor.Client.Logic.CatWalk
{
    public class CatWalkBattlePlayerInfo : PrideLor.Client.Network.CatWalk.CatWalkBattlePlayerInfo
    {
        public int m_nTotalAdditional;
        public int m_nCurRoundAdditional;
        public float m_nTotalScore;
        public byte m_nLoadingProgress;
    }
}
