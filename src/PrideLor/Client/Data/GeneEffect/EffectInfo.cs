namespace PrideLor.Client.Data.GeneEffect
{
    /// <summary>
    /// 特效静态数据: the effect's name, the bone it attaches to and two parameters.
    /// </summary>
    public class EffectInfo
    {
        public ushort m_nEffectID = 0;
        public string m_strEffectName = string.Empty;
        public ushort m_nBonIndex = 0;
        public int m_param1 = 0;
        public int m_param2 = 0;
    }
}
