/*
 * Brief info for one stage: index, name, boss and active flags, stars, x and y floats, story flag,
 * then current and maximum sweep counts. DoDecode does not read m_Page, so it stays 0 unless set
 * directly.
 */
namespace PrideLor.Client.Network.Lantern
{
    public class LanternZoneStageBriefInfo
    {
        public byte m_StageIndex;
        public string m_StageName = string.Empty;
        public bool m_IsBossStage;
        public bool m_IsActived;
        public byte m_StarGained;
        public float m_Pos_x;
        public float m_Pos_y;
        public bool m_HasStory;
        public int m_Page;
        public uint m_CurSweepCount;
        public uint m_MaxSweepCount;

        public LanternZoneStageBriefInfo() { }

        public void DoDecode(NetReadBuffer DataIn)
        {
            m_StageIndex = DataIn.GetByte();
            m_StageName = DataIn.GetPerfixString();
            m_IsBossStage = DataIn.GetBool();
            m_IsActived = DataIn.GetBool();
            m_StarGained = DataIn.GetByte();
            m_Pos_x = DataIn.GetFloat();
            m_Pos_y = DataIn.GetFloat();
            m_HasStory = DataIn.GetBool();
            m_CurSweepCount = DataIn.GetUInt();
            m_MaxSweepCount = DataIn.GetUInt();
        }
    }
}
