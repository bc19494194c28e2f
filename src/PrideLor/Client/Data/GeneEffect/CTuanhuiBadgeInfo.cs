/*
 * A badge: the shared badge fields plus an unlock level.
 */
namespace PrideLor.Client.Data.GeneEffect
{
    /// <summary>
    /// 团徽
    /// </summary>
    public class CTuanhuiBadgeInfo : CTuanhuiInfoBase
    {
        public ushort m_nUnlockLevel = 0;
    }
}
