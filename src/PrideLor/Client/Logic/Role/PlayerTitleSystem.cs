using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Title;
using PrideLor.Client.Network;

namespace PrideLor.Client.Logic.Role
{
    /// <summary>
    /// The titles a role owns, the one it shows (CurrentTitle, 0 for none) and how long each has
    /// left: -1 for a permanent title, otherwise seconds counted down from when it was read.
    /// </summary>
    public class PlayerTitleSystem
    {
        private uint m_CurrentTitle = 0;
        private Dictionary<uint, int> m_Titles = new Dictionary<uint, int>();
        private float m_ReadTime = 0f;

        public uint CurrentTitle
        {
            get { return m_CurrentTitle; }
            set { m_CurrentTitle = value; }
        }

        /// <summary>
        /// Reads the titles: the shown title (uint), a count (ushort), then per title its id (uint)
        /// and seconds left (int, -1 permanent).
        /// </summary>
        public void SerializeTitle(NetReadBuffer DataIn)
        {
            m_Titles.Clear();
            m_ReadTime = Time.realtimeSinceStartup;
            if (DataIn == null)
            {
                return;
            }
            m_CurrentTitle = DataIn.GetUInt();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count && !DataIn.ReadError; i++)
            {
                uint id = DataIn.GetUInt();
                int seconds = DataIn.GetInt();
                m_Titles[id] = seconds;
            }
        }

        public void AddTitle(uint id, int seconds)
        {
            m_Titles[id] = seconds < 0 ? seconds : seconds + (int)(Time.realtimeSinceStartup - m_ReadTime);
        }

        public void RemoveTitle(uint id)
        {
            m_Titles.Remove(id);
            if (m_CurrentTitle == id)
            {
                m_CurrentTitle = 0;
            }
        }

        /// <summary>
        /// Every title of the title table.
        /// </summary>
        public List<CTitleInfo> TitleInfoList()
        {
            return StaticData.TitleDataMgr.TitleInfoList();
        }

        /// <summary>
        /// 0 when the role owns the title, 1 when not.
        /// </summary>
        public int FindTitleResult(uint id)
        {
            return GetSurplusTime(id) != 0 ? 0 : 1;
        }

        public bool IsSelected(uint id)
        {
            return id != 0 && m_CurrentTitle == id;
        }

        /// <summary>
        /// 0: not owned (or run out); -1: permanent; else the seconds left.
        /// </summary>
        public float GetSurplusTime(uint id)
        {
            int seconds;
            if (!m_Titles.TryGetValue(id, out seconds))
            {
                return 0f;
            }
            if (seconds < 0)
            {
                return -1f;
            }
            float left = seconds - (Time.realtimeSinceStartup - m_ReadTime);
            return left > 0f ? left : 0f;
        }
    }
}
