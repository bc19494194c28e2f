using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Network.VIP;

namespace PrideLor.Client.Logic.VIP
{
    /// <summary>
    /// The player's VIP state and the privileges of every VIP level, from the VIP block of the
    /// role data and the VIP update messages.
    /// </summary>
    public class VIPData
    {
        private static VIPData s_Instance = null;
        public static bool HasOpenVIP = false;

        private CVIPInfo m_VIPInfo = new CVIPInfo();
        private List<CVIPPrivilegeInfo> m_VIPPrivilegeData = new List<CVIPPrivilegeInfo>();
        private List<byte> m_ListRewardFrom = new List<byte>();

        public int DailyExpBouns = 0;
        public int ConsumedPtExpBounsRate = 0;

        public static VIPData Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = new VIPData();
                }
                return s_Instance;
            }
        }

        public CVIPInfo VIPInfo
        {
            get { return m_VIPInfo; }
            set { m_VIPInfo = value ?? new CVIPInfo(); }
        }

        public List<CVIPPrivilegeInfo> VIPPrivilegeData
        {
            get { return m_VIPPrivilegeData; }
        }

        public int VIPMaxLevel
        {
            get
            {
                int max = 0;
                for (int i = 0; i < m_VIPPrivilegeData.Count; ++i)
                {
                    max = Mathf.Max(max, m_VIPPrivilegeData[i].m_nLevel);
                }
                return max;
            }
        }

        /// <summary>
        /// Where the VIP window was opened from, sent back to the server when it opens.
        /// </summary>
        public List<byte> ListRewardFrom
        {
            get { return m_ListRewardFrom; }
        }

        /// <summary>
        /// VIP block of the role data: the player's VIP info, the two exp bonuses, then a ushort
        /// count of privilege levels.
        /// </summary>
        public void LoadVIPData(NetReadBuffer DataIn)
        {
            if (DataIn == null)
            {
                return;
            }
            m_VIPInfo = new CVIPInfo();
            m_VIPInfo.doDecode(DataIn);
            DailyExpBouns = DataIn.GetInt();
            ConsumedPtExpBounsRate = DataIn.GetInt();
            m_VIPPrivilegeData.Clear();
            ushort count = DataIn.GetUShort();
            for (ushort i = 0; i < count; ++i)
            {
                CVIPPrivilegeInfo info = new CVIPPrivilegeInfo();
                info.DoDecode(DataIn);
                m_VIPPrivilegeData.Add(info);
            }
        }

        public void DestroyData()
        {
            m_VIPInfo = new CVIPInfo();
            m_ListRewardFrom.Clear();
            DailyExpBouns = 0;
            HasOpenVIP = false;
        }

        public CVIPPrivilegeInfo GetVIPPrivilegeInfoByLevel(int level)
        {
            for (int i = 0; i < m_VIPPrivilegeData.Count; ++i)
            {
                if (m_VIPPrivilegeData[i].m_nLevel == level)
                {
                    return m_VIPPrivilegeData[i];
                }
            }
            return null;
        }

        public CVIPPrivilegeInfo GetVIPPrivilegeInfoByLevel(uint level)
        {
            return GetVIPPrivilegeInfoByLevel((int)level);
        }

        public void PushRewardFromToList(byte from)
        {
            if (!m_ListRewardFrom.Contains(from))
            {
                m_ListRewardFrom.Add(from);
            }
        }

        public void RemoveRewardFrom(byte from)
        {
            m_ListRewardFrom.Remove(from);
        }

        /// <summary>
        /// VIP names are drawn gold; others keep the given colour (white when none is given).
        /// </summary>
        public static Color GetVIPNameColor(int vipLevel)
        {
            return GetVIPNameColor(vipLevel, Color.white);
        }

        public static Color GetVIPNameColor(int vipLevel, Color normalColor)
        {
            if (vipLevel > 0)
            {
                return new Color(1f, 0.84f, 0f);
            }
            return normalColor;
        }

        public static string GetVIPSpriteName(bool valid, int vipLevel)
        {
            if (vipLevel <= 0)
            {
                return string.Empty;
            }
            return (valid ? "vip_" : "vip_gray_") + vipLevel;
        }
    }
}
