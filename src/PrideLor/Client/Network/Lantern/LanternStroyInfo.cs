/*
 * One story line: a byte NPC id followed by a string, read in that order.
 */
namespace PrideLor.Client.Network.Lantern
{
    public class LanternStroyInfo
    {
        public byte m_NpcID;
        public string m_StroyLine = string.Empty;

        public LanternStroyInfo() { }

        public void DoDecode(NetReadBuffer DataIn)
        {
            m_NpcID = DataIn.GetByte();
            m_StroyLine = DataIn.GetPerfixString();
        }
    }
}
