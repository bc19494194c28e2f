/*
 * Static holder for the player's current line and the last server list. SetCurrentLine overwrites
 * all three line fields together. SetGameServerInfosList swaps in a new list built from the
 * response.
 */
using System.Collections.Generic;
using PrideLor.Client.Network.SwitchLine;

namespace PrideLor.Client.Logic.SwitchLine
{
    /// <summary>
    /// The line the player is on and the last line list the server sent.
    /// </summary>
    public class SwitchLineData
    {
        public static int m_CurrentLineID = 0;
        public static string m_CurrentLineName = string.Empty;
        public static bool m_IsEnableAudition = false;

        private static List<CGameServerInfo> s_GameServerList = new List<CGameServerInfo>();

        public static void SetCurrentLine(int lineId, string lineName, bool enableAudition)
        {
            m_CurrentLineID = lineId;
            m_CurrentLineName = lineName;
            m_IsEnableAudition = enableAudition;
        }

        public static void SetGameServerInfosList(GameMsg_Account_S2C_GetGameServersInfoRes res)
        {
            // Builds a fresh List from the response's entries, so later changes to
            // res.m_ServerList do not reach s_GameServerList.
            s_GameServerList = new List<CGameServerInfo>(res.m_ServerList);
        }

        public static List<CGameServerInfo> GetGameServerList()
        {
            // Hands out the stored list itself, not a copy, so a caller that edits it edits the
            // shared state.
            return s_GameServerList;
        }
    }
}
