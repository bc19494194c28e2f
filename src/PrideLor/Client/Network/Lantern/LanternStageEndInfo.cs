/*
 * One end-of-stage ranking row. DoDecode reads the int position, the uint score and then the name,
 * which differs from the field order.
 */
namespace PrideLor.Client.Network.Lantern
{
    public class LanternStageEndInfo
    {
        public int m_Pos;
        public string m_Name = string.Empty;
        public uint m_Score;

        public LanternStageEndInfo() { }

        public void DoDecode(NetReadBuffer DataIn)
        {
            m_Pos = DataIn.GetInt();
            m_Score = DataIn.GetUInt();
            m_Name = DataIn.GetPerfixString();
        }
    }
}
