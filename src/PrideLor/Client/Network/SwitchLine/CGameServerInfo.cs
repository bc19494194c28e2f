/*
 * Plain data holder for one game server line. m_nServerType starts at 2, while every other field
 * takes its type's default.
 */
namespace PrideLor.Client.Network.SwitchLine
{
    public class CGameServerInfo
    {
        public byte m_nServerType = 2;
        public int m_nLineId;
        public string m_strServerName;
        public int m_nOnlinePlayersNum;
        public int m_nLimitNum;
        public bool m_bIsAuditionLine;
    }
}
