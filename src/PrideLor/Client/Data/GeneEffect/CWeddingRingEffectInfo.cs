/*
 * Plain record tying a wedding ring item id to the name of its effect.
 */
namespace PrideLor.Client.Data.GeneEffect
{
    /// <summary>
    /// 婚戒特效
    /// </summary>
    public class CWeddingRingEffectInfo
    {
        public uint m_RingItemID = 0;
        public string m_RingEffectName = string.Empty;
    }
}
