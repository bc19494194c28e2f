namespace PrideLor.Client.Logic.Lantern
{
    /// <summary>
    /// How the lantern zone window opens: the stage played, the next stage, the stars got, how it
    /// was entered (a LanternWndOpenType) and whether the next stage starts by itself.
    /// </summary>
    public class LanternZoneWndParam
    {
        public byte m_CurStage;
        public byte m_NextStage;
        public byte m_StarCount;
        public byte m_EnterZoneType;
        public bool m_AutoStart;
    }
}
