using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network.DanceGroup;

namespace PrideLor.Client.Logic.DanceGroup
{
    /// <summary>
    /// The dance group hall's list: the groups fetched so far (the full list or a search by name),
    /// how far it has been fetched, the search mode and the player's open applications.
    /// </summary>
    public static class DanceGroupHallData
    {
        private static List<DanceGroupInfo> s_DanceGroupList = new List<DanceGroupInfo>();

        /// <summary>How many groups have been fetched; the next page starts here.</summary>
        public static int m_RequestIndex = 0;
        /// <summary>How many groups the server has in the current list.</summary>
        public static int m_MaxCount = 0;
        public static bool m_IsFindState = false;
        public static int m_ApplyCount = 0;
        public static DanceGroupFindType FindType = DanceGroupFindType.FindByID;

        public static List<DanceGroupInfo> GetDanceGroupList()
        {
            return s_DanceGroupList;
        }

        public static void AddDanceGroupInfoList(GameMsg_S2C_SendDanceGroupInfoList msg)
        {
            m_MaxCount = (int)msg.m_nTotal;
            _AddInfos(msg.m_GroupInfoList);
        }

        public static void AddFindInfoList(GameMsg_S2C_GetDanceGroupInfoByNameResult msg)
        {
            m_MaxCount = (int)msg.m_nTotal;
            _AddInfos(msg.m_GroupInfoList);
        }

        /// <summary>
        /// A group looked up by id: replaces the kept entry of that group, or is appended.
        /// </summary>
        public static void AddNewInfo(DanceGroupInfo info)
        {
            if (info == null)
            {
                return;
            }
            for (int i = 0; i < s_DanceGroupList.Count; i++)
            {
                if (s_DanceGroupList[i].m_nGroupID == info.m_nGroupID)
                {
                    info.m_index = s_DanceGroupList[i].m_index;
                    s_DanceGroupList[i] = info;
                    return;
                }
            }
            info.m_index = s_DanceGroupList.Count;
            s_DanceGroupList.Add(info);
        }

        public static DanceGroupInfo GetDanceGroupInfoById(uint groupId)
        {
            for (int i = 0; i < s_DanceGroupList.Count; i++)
            {
                if (s_DanceGroupList[i].m_nGroupID == groupId)
                {
                    return s_DanceGroupList[i];
                }
            }
            return null;
        }

        public static void ClearDanceGroupHallCache()
        {
            s_DanceGroupList.Clear();
            m_RequestIndex = 0;
            m_MaxCount = 0;
        }

        private static void _AddInfos(List<DanceGroupInfo> infos)
        {
            if (infos == null)
            {
                return;
            }
            for (int i = 0; i < infos.Count; i++)
            {
                infos[i].m_index = s_DanceGroupList.Count;
                s_DanceGroupList.Add(infos[i]);
            }
            m_RequestIndex = s_DanceGroupList.Count;
        }
    }
}
