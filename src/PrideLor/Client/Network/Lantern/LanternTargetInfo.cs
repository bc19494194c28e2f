/*
 * One target entry: an achieved flag, then three strings for the description, the achieved score
 * and the requested score, read in that order.
 */
namespace PrideLor.Client.Network.Lantern
{
    public class LanternTargetInfo
    {
        public bool m_IsAchieve;
        public string m_TargetDes = string.Empty;
        public string m_ScoreAchieve = string.Empty;
        public string m_ScoreRequest = string.Empty;

        public LanternTargetInfo() { }

        public void DoDecode(NetReadBuffer DataIn)
        {
            m_IsAchieve = DataIn.GetBool();
            m_TargetDes = DataIn.GetPerfixString();
            m_ScoreAchieve = DataIn.GetPerfixString();
            m_ScoreRequest = DataIn.GetPerfixString();
        }
    }
}
