/*
 * Full info for one zone: name and map strings, fashion value, current stage index and its list of
 * stages. DoDecode reads the scalar fields, then a ushort count and that many
 * LanternZoneStageBriefInfo records. IsActive is worked out from that list.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Lantern
{
    public class LanternInstanceZoneCompleteInfo
    {
        public byte m_ZoneIndex;
        public string m_ZoneName = string.Empty;
        /// <summary>
        /// Unlike the other strings this field has no initializer, so it is null until DoDecode
        /// runs.
        /// </summary>
        public string m_ZoneSubName;
        public string m_ZoneMapName = string.Empty;
        public string m_ZoneMapAtlas = string.Empty;
        public int m_ZoneFashionValue;
        public byte m_CurStageIndex;

        public List<LanternZoneStageBriefInfo> m_StageList = new List<LanternZoneStageBriefInfo>();

        public LanternInstanceZoneCompleteInfo() { }

        /// <summary>
        /// True once any stage has m_IsActived set. The scan goes in list order and stops at the
        /// first match, and an empty list gives false.
        /// </summary>
        public bool IsActive
        {
            get
            {
                bool TempRes = false;
                if (null != m_StageList)
                {
                    LanternZoneStageBriefInfo TempInfo = null;
                    for (int i = 0; i < m_StageList.Count; ++i)
                    {
                        TempInfo = m_StageList[i];
                        if (TempInfo.m_IsActived)
                        {
                            TempRes = true;
                            break;
                        }
                    }
                }
                return TempRes;
            }
        }

        public void DoDecode(NetReadBuffer DataIn)
        {
            m_ZoneIndex = DataIn.GetByte();
            m_ZoneName = DataIn.GetPerfixString();
            m_ZoneSubName = DataIn.GetPerfixString();
            m_ZoneMapName = DataIn.GetPerfixString();
            m_ZoneMapAtlas = DataIn.GetPerfixString();
            m_ZoneFashionValue = DataIn.GetInt();
            m_CurStageIndex = DataIn.GetByte();
            // A received 0 is stored as 1, so after decoding the index is at least 1. For example,
            // 0 becomes 1 while 3 stays 3.
            if (m_CurStageIndex == 0)
            {
                m_CurStageIndex = 1;
            }

            // Stages are appended to the existing list rather than replacing it, so each instance
            // should be decoded once.
            ushort StageCount = DataIn.GetUShort();
            for (int i = 0; i < StageCount; ++i)
            {
                LanternZoneStageBriefInfo Stage = new LanternZoneStageBriefInfo();
                Stage.DoDecode(DataIn);
                m_StageList.Add(Stage);
            }
        }
    }
}
