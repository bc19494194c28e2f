/*
 * Groups one page number with the brief stage entries shown on that page. The list starts empty
 * rather than null.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Logic.Lantern
{
    public class LanternZoneStagePageInfo
    {
        public LanternZoneStagePageInfo()
        {
        }

        public int m_Page;

        public List<PrideLor.Client.Network.Lantern.LanternZoneStageBriefInfo> m_PageStageList = new List<PrideLor.Client.Network.Lantern.LanternZoneStageBriefInfo>();
    }
}
