/*
 * Holds the client's copies of the friend, black, chat-mate and play-mate lists and the
 * find-friend search state. It also sends the remove-friend and follow-into-room requests. Friends
 * are kept twice: in m_FriendList for order and in m_FriendMap for lookup by role ID. Adds and
 * removes change both, and every lookup goes through the map. The black and temporary lists are
 * plain lists searched linearly. Adding a role that is already present copies the new info into
 * the existing object instead of inserting it, so no duplicates appear and existing references see
 * the update.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Network.Room;

namespace PrideLor.Client.Logic.Friend
{
    /// <summary>
    /// The friend, black, chat-mate and play-mate lists the friend messages fill, and the search
    /// settings of the find-friend screen.
    /// </summary>
    public class FriendData
    {
        public static List<FriendInfo> m_FriendList = new List<FriendInfo>();
        /// <summary>
        /// Mirrors m_FriendList by role ID; the two must hold the same objects.
        /// </summary>
        public static Dictionary<uint, FriendInfo> m_FriendMap = new Dictionary<uint, FriendInfo>();
        public static List<FriendInfo> m_BlackList = new List<FriendInfo>();
        public static List<FriendInfo> m_ChatMateList = new List<FriendInfo>();
        public static List<FriendInfo> m_PlayMateList = new List<FriendInfo>();

        public static int m_nMaxFriendCount = 0;

        public static List<SearchItemInfo> m_SearchFirst = new List<SearchItemInfo>();
        /// <summary>
        /// The options offered for each second-level search condition.
        /// </summary>
        public static Dictionary<FindFriendNameType, List<SearchItemInfo>> m_DicSearchSecondLevel = new Dictionary<FindFriendNameType, List<SearchItemInfo>>();
        public static FindFriendType m_searchCurrentType = FindFriendType.RoleId;
        /// <summary>
        /// One selected byte per condition, indexed by FindFriendNameType: four slots, for Level,
        /// Sex, Age and Constellation.
        /// </summary>
        public static byte[] m_searchCurrentItems = new byte[(int)FindFriendNameType.Max];

        public static List<NearbyPlayer> m_nearbyPlayerList = new List<NearbyPlayer>();
        public static Vector2 m_OwnPlayerPostion = Vector2.zero;

        public static void ClearFriendCache()
        {
            m_FriendList.Clear();
            m_FriendMap.Clear();
            m_BlackList.Clear();
            m_ChatMateList.Clear();
            m_PlayMateList.Clear();
            // The nearby list and the search selections are replaced with new objects rather than
            // cleared, so a reference taken earlier keeps the old content. m_SearchFirst,
            // m_DicSearchSecondLevel, m_searchCurrentType and m_nMaxFriendCount are left as they
            // are.
            m_nearbyPlayerList = new List<NearbyPlayer>();
            m_OwnPlayerPostion = Vector2.zero;
            m_searchCurrentItems = new byte[(int)FindFriendNameType.Max];
        }

        #region friend list
        public static void AddFriendList(FriendInfo info)
        {
            if (info == null)
            {
                return;
            }
            // The duplicate check goes through the map, so it costs one lookup, not a list scan.
            FriendInfo old = GetFriend(info.m_nRoleID);
            if (old != null)
            {
                // Refreshed in place: its list position stays the same and the map already points
                // at it.
                old.CopyFrom(info);
                return;
            }
            m_FriendList.Add(info);
            m_FriendMap[info.m_nRoleID] = info;
        }

        /// <summary>
        /// Copies new online state into the friend already listed; an unknown role is ignored.
        /// </summary>
        public static void UpdateFriendList(FriendInfo info)
        {
            if (info == null)
            {
                return;
            }
            FriendInfo old = GetFriend(info.m_nRoleID);
            if (old != null)
            {
                old.CopyFrom(info);
            }
        }

        public static FriendInfo RemoveFromFriendList(uint roleID)
        {
            FriendInfo info = GetFriend(roleID);
            if (info != null)
            {
                // Removes the object found in the map from both collections, keeping them in step.
                m_FriendList.Remove(info);
                m_FriendMap.Remove(roleID);
            }
            return info;
        }

        public static FriendInfo GetFriend(uint roleID)
        {
            FriendInfo info = null;
            m_FriendMap.TryGetValue(roleID, out info);
            return info;
        }

        public static bool IsInFriendList(uint roleID)
        {
            return m_FriendMap.ContainsKey(roleID);
        }

        public static bool IsFriendOnline(uint roleID)
        {
            FriendInfo info = GetFriend(roleID);
            // A role that is not a friend counts as offline.
            return info != null && info.IsOnLine;
        }

        public static void RequestRemoveFriend(uint roleID)
        {
            GameMsg_C2S_RemoveFriend msg = new GameMsg_C2S_RemoveFriend();
            msg.m_nRoleId = roleID;
            NetworkMgr.SendMsg(msg);
        }
        #endregion

        #region black list
        public static void AddBlackList(FriendInfo info)
        {
            if (info == null)
            {
                return;
            }
            FriendInfo old = GetBlackFriend(info.m_nRoleID);
            if (old != null)
            {
                old.CopyFrom(info);
            }
            else
            {
                m_BlackList.Add(info);
            }
        }

        public static void UpdateBlackList(FriendInfo info)
        {
            // Unlike UpdateFriendList, an update for an unknown role adds it to the black list.
            AddBlackList(info);
        }

        public static FriendInfo RemoveFromBlackList(uint roleID)
        {
            FriendInfo info = GetBlackFriend(roleID);
            if (info != null)
            {
                m_BlackList.Remove(info);
            }
            return info;
        }

        public static FriendInfo GetBlackFriend(uint roleID)
        {
            for (int i = 0; i < m_BlackList.Count; ++i)
            {
                // Null entries are skipped, and the first matching role is returned.
                if (m_BlackList[i] != null && m_BlackList[i].m_nRoleID == roleID)
                {
                    return m_BlackList[i];
                }
            }
            return null;
        }

        public static bool IsInBlackList(uint roleID)
        {
            return GetBlackFriend(roleID) != null;
        }
        #endregion

        #region temp lists
        public static void UpdatChatMate(FriendInfo info, bool isMainPlayer)
        {
            UpdateTempList(m_ChatMateList, info, isMainPlayer);
        }

        public static void UpdatePlayMate(FriendInfo info, bool isMainPlayer)
        {
            UpdateTempList(m_PlayMateList, info, isMainPlayer);
        }

        /// <summary>
        /// The local player is never kept in a temporary list; a listed role is refreshed in place.
        /// </summary>
        private static void UpdateTempList(List<FriendInfo> list, FriendInfo info, bool isMainPlayer)
        {
            if (info == null || isMainPlayer)
            {
                return;
            }
            for (int i = 0; i < list.Count; ++i)
            {
                if (list[i] != null && list[i].m_nRoleID == info.m_nRoleID)
                {
                    list[i].CopyFrom(info);
                    return;
                }
            }
            // A role not yet listed is appended at the end.
            list.Add(info);
        }
        #endregion

        #region display
        /// <summary>
        /// A friend's note replaces the role name when one is set.
        /// </summary>
        public static string GetFriendDisplayName(uint roleID, string roleName)
        {
            FriendInfo info = GetFriend(roleID);
            // An empty or null note falls back to the passed role name.
            if (info != null && !string.IsNullOrEmpty(info.m_strNotes))
            {
                return info.m_strNotes;
            }
            return roleName;
        }

        public static string GetFriendDisplayName(FriendInfo info)
        {
            if (info == null)
            {
                return string.Empty;
            }
            return GetFriendDisplayName(info.m_nRoleID, info.m_strRoleName);
        }

        public static Sex_Type GetFrindSexType(uint roleID)
        {
            // A role that is not a friend is treated as female.
            return GetFrindSexType(roleID, Sex_Type.Female);
        }

        public static Sex_Type GetFrindSexType(uint roleID, Sex_Type defaultSex)
        {
            FriendInfo info = GetFriend(roleID);
            if (info != null)
            {
                return (Sex_Type)info.m_nSex;
            }
            return defaultSex;
        }

        public static string GetRelNameTipString(FriendRelationName name)
        {
            // The tip key is built from the byte value of the name; for example, a value of 3
            // gives the key "Fri_RelName_3".
            return SystemTips.GetTipsContent("Fri_RelName_" + (byte)name);
        }

        /// <summary>
        /// The sibling relations depend on both sexes: "brother" needs a boy, "sister" a girl.
        /// </summary>
        public static bool IsExitRelationship(FriendRelation relation, bool selfIsBoy, bool friendIsBoy)
        {
            // For example, BrotherAndSister with selfIsBoy true and friendIsBoy false gives true.
            // Any relation other than the four sibling ones, None and Max gives true whatever the
            // sexes.
            switch (relation)
            {
                case FriendRelation.BrotherAndBrother:
                    return selfIsBoy && friendIsBoy;
                case FriendRelation.BrotherAndSister:
                    return selfIsBoy && !friendIsBoy;
                case FriendRelation.SisterAndBrother:
                    return !selfIsBoy && friendIsBoy;
                case FriendRelation.SisterAndSister:
                    return !selfIsBoy && !friendIsBoy;
                case FriendRelation.None:
                case FriendRelation.Max:
                    return false;
                default:
                    return true;
            }
        }
        #endregion

        #region follow
        /// <summary>
        /// Asks to enter the room the friend is in; a friend in no room is not followed.
        /// </summary>
        public static void SendFriendFollowTryEnterRoomMsg(uint roleID)
        {
            FriendInfo info = GetFriend(roleID);
            // A room ID of 0 or below means the friend is in no room. Nothing is sent then, and
            // also when the role is not a friend.
            if (info == null || info.m_nRoomID <= 0)
            {
                return;
            }
            GameMsg_C2S_NewTryEnterRoom msg = new GameMsg_C2S_NewTryEnterRoom();
            msg.m_nPhoneOS = (byte)CommonValue.PhoneOS;
            // The room ID and type are taken from the friend's cached info, not from the server.
            msg.m_nRoomID = (uint)info.m_nRoomID;
            msg.m_nRoomType = (byte)info.m_nRoomType;
            NetworkMgr.SendMsg(msg);
        }

        /// <summary>
        /// Second try after the server asked for the room password.
        /// </summary>
        public static void SendFriendFollowEnterRoomMsg(string pwd, uint roleID)
        {
            FriendInfo info = GetFriend(roleID);
            if (info == null || info.m_nRoomID <= 0)
            {
                return;
            }
            GameMsg_C2S_EnterRoom msg = new GameMsg_C2S_EnterRoom();
            // Enters as a player, not as audience, with the given password. Unlike the first try,
            // this message sends no room type and no phone OS.
            msg.m_bAudience = false;
            msg.m_nRoomID = (uint)info.m_nRoomID;
            msg.m_strRoomPwd = pwd;
            NetworkMgr.SendMsg(msg);
        }
        #endregion
    }
}
