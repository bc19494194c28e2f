using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Network.Item;

namespace PrideLor.Client.Logic.CoolDownData
{
    /// <summary>
    /// The item cooldowns the server reports, by cooldown tag. Each entry keeps the seconds left
    /// when it arrived and the time it arrived, so the time left runs down on its own.
    /// </summary>
    public class CoolDownData
    {
        private class CoolDownEntry
        {
            public int m_nDuration;
            public float m_fRecvTime;
        }

        private static Dictionary<ushort, CoolDownEntry> m_DicCoolDown = new Dictionary<ushort, CoolDownEntry>();
        private static bool m_bLoaded = false;

        /// <summary>
        /// True once the full list has come; the bag asks for it only until then.
        /// </summary>
        public static bool IsCoolDownDataLoaded
        {
            get { return m_bLoaded; }
        }

        /// <summary>
        /// Replaces every cooldown with the full list from the server.
        /// </summary>
        public static void SerializeCoolDownData(List<CoolDownInfo> listCoolDown)
        {
            m_DicCoolDown.Clear();
            if (listCoolDown != null)
            {
                for (int i = 0; i < listCoolDown.Count; i++)
                {
                    UpdateCoolDown(listCoolDown[i]);
                }
            }
            m_bLoaded = true;
        }

        public static void UpdateCoolDown(CoolDownInfo info)
        {
            if (info == null)
            {
                return;
            }
            CoolDownEntry entry = new CoolDownEntry();
            entry.m_nDuration = info.m_nDuration;
            entry.m_fRecvTime = Time.realtimeSinceStartup;
            m_DicCoolDown[info.m_nType] = entry;
        }

        /// <summary>
        /// Seconds left for the tag, 0 when none is running.
        /// </summary>
        public static int GetCoolDownTime(ushort type)
        {
            CoolDownEntry entry;
            if (m_DicCoolDown.TryGetValue(type, out entry))
            {
                int left = entry.m_nDuration - (int)(Time.realtimeSinceStartup - entry.m_fRecvTime);
                return left > 0 ? left : 0;
            }
            return 0;
        }

        public static void ClearData()
        {
            m_DicCoolDown.Clear();
            m_bLoaded = false;
        }
    }
}
