/*
 * Plain data holder shared by badges and badge effects: type, id, name, sprite and atlas, plus
 * nine int parameters whose meaning this class does not define. No field is checked, and each
 * starts at 0 or empty.
 */
namespace PrideLor.Client.Data.GeneEffect
{
    /// <summary>
    /// 团徽与团徽特效的公共信息；m_nType 为 1 表示团徽，2 表示特效
    /// </summary>
    public class CTuanhuiInfoBase
    {
        public byte m_nType = 0;
        public ushort m_nId = 0;
        public string m_name = string.Empty;
        public string m_spriteName = string.Empty;
        public string m_atlasName = string.Empty;
        public int nParam1 = 0;
        public int nParam2 = 0;
        public int nParam3 = 0;
        public int nParam4 = 0;
        public int nParam5 = 0;
        public int nParam6 = 0;
        public int nParam7 = 0;
        public int nParam8 = 0;
        public int nParam9 = 0;
    }
}
