/*
 * Chat bubble record: background atlas and sprite, plus an RGBA colour held as four separate ints
 * with no range check.
 */
namespace PrideLor.Client.Data.GeneEffect
{
    /// <summary>
    /// 聊天气泡静态数据
    /// </summary>
    public class ChatPapawInfo
    {
        public ushort m_nPapawID = 0;
        public string m_strBGAtlasName = string.Empty;
        public string m_strGBSpriteName = string.Empty;
        public int m_ColorR = 0;
        public int m_ColorG = 0;
        public int m_ColorB = 0;
        public int m_ColorA = 0;
    }
}
