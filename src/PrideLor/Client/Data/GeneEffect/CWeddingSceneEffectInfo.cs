/*
 * Scene effect entries that order by minimum bless value through CompareTo, so a sort puts them in
 * rising bless order.
 */
using System;

namespace PrideLor.Client.Data.GeneEffect
{
    /// <summary>
    /// 婚礼场景特效，按祝福值下限升序排列
    /// </summary>
    public class CWeddingSceneEffectInfo : IComparable<CWeddingSceneEffectInfo>
    {
        public int m_EffectID = 0;
        public string m_EffectName = string.Empty;
        public int m_MinBlessValue = 0;

        public int CompareTo(CWeddingSceneEffectInfo other)
        {
            // A null other ranks before this entry, so nulls sort first.
            if (other == null)
            {
                return 1;
            }
            return m_MinBlessValue.CompareTo(other.m_MinBlessValue);
        }
    }
}
