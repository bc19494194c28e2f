/*
 * Plain record tying a horn type to its item id, button icon and content effect name.
 */
namespace PrideLor.Client.Data.GeneEffect
{
    /// <summary>
    /// 喇叭类型静态数据
    /// </summary>
    public class ChatHornInfo
    {
        public byte m_HornType = 0;
        public uint m_HornItemID = 0;
        public string m_HornBtnIcon = string.Empty;
        public string m_HornContentEffect = string.Empty;
    }
}
