/*
 * Holds the client's medal state in static fields that MedalLogic fills from server replies and
 * the medal screens read back. Medal details are cached by ID, and worn medals are kept per kind,
 * so wearing a medal replaces the one of the same kind. Replies that bring a whole list replace
 * the stored list with a new list of the same items, while SetConditionGot and UseMedal change
 * state in place. Screens take pages of the stored lists through GetRange, and ClearAllMedalData
 * resets everything except the lazily built slot kinds.
 */
using System.Collections.Generic;
using PrideLor.Client.Network.Medal;

namespace PrideLor.Client.Logic.Medal
{
    /// <summary>
    /// Keeps what the medal replies set: the cached medal details, the worn medal of each kind, the
    /// shown medals, the goals, the handbook, the exchange list and the score.
    /// </summary>
    public static class MedalData
    {
        /// <summary>
        /// Entries are added or overwritten by ID and are removed only by ClearAllMedalData.
        /// </summary>
        private static Dictionary<int, MedalInfo> s_dicMedalInfo = new Dictionary<int, MedalInfo>();
        /// <summary>
        /// Maps a medal kind to the ID worn in that kind's slot; a missing key is an empty slot.
        /// </summary>
        private static Dictionary<byte, int> s_dicUsingMedal = new Dictionary<byte, int>();
        private static List<int> s_listMedalOnShow = new List<int>();
        /// <summary>
        /// The goals as the last condition reply listed them; SetConditionGot marks entries in
        /// place.
        /// </summary>
        private static List<MedalConditionInfo> s_listGettingMedal = new List<MedalConditionInfo>();
        private static List<MedalLibraryInfo> s_listLibrary = new List<MedalLibraryInfo>();
        private static List<int> s_listExchangeIDs = new List<int>();
        /// <summary>
        /// Built lazily by ListEquipMedalTypes and not emptied by ClearAllMedalData.
        /// </summary>
        private static List<byte> s_listEquipMedalTypes = new List<byte>();

        /// <summary>
        /// Set from HasFinishMedal whenever the goal list changes, and directly by MedalLogic on
        /// the init and completed-medal messages.
        /// </summary>
        public static bool IsShowTips = false;
        public static bool HasGetLibrary = false;
        public static bool HasGetScore = false;
        public static bool HasGetDescribe = false;
        public static int MedalScore = 0;
        public static string ScoreDescribe = string.Empty;

        /// <summary>
        /// The wearing slots, one per medal kind, in kind order.
        /// </summary>
        public static List<byte> ListEquipMedalTypes
        {
            get
            {
                // Filled only on the first read; after that the same list instance is returned
                // every time, so a caller that changes it changes the slots for every reader.
                if (s_listEquipMedalTypes.Count == 0)
                {
                    for (byte i = (byte)MedalKindEnum.VIP; i < (byte)MedalKindEnum.MAX; i++)
                    {
                        s_listEquipMedalTypes.Add(i);
                    }
                }
                return s_listEquipMedalTypes;
            }
        }

        public static List<int> ListMedalOnShow
        {
            get { return s_listMedalOnShow; }
        }

        /// <summary>
        /// The number of slots that hold a medal.
        /// </summary>
        public static int AlreadyHasCount
        {
            // A slot counts only when its worn ID is nonzero; a new key list is built on each
            // read.
            get { return GetEquipKeys().Count; }
        }

        public static int MedalGettingCount
        {
            get { return s_listGettingMedal.Count; }
        }

        public static int ExchangeIDCount
        {
            get { return s_listExchangeIDs.Count; }
        }

        public static MedalInfo GetMedalInfo(int nID)
        {
            MedalInfo info = null;
            // An unknown ID gives null, which UseMedal relies on to skip medals whose details are
            // not cached.
            s_dicMedalInfo.TryGetValue(nID, out info);
            return info;
        }

        public static void AddMedalInfos(List<MedalInfo> listInfos)
        {
            // An ID repeated in the list or across replies keeps the last details seen.
            for (int i = 0; i < listInfos.Count; i++)
            {
                s_dicMedalInfo[listInfos[i].m_nID] = listInfos[i];
            }
        }

        /// <summary>
        /// The IDs of the list whose details are not cached yet, each once; ID 0 means no medal.
        /// </summary>
        public static List<int> CheckEmptyIDs(List<int> listIDs)
        {
            List<int> listEmpty = new List<int>();
            if (listIDs == null)
            {
                return listEmpty;
            }
            for (int i = 0; i < listIDs.Count; i++)
            {
                int nID = listIDs[i];
                // Example: [5, 0, 7, 5] with only 7 cached gives [5]; 0 is skipped, 7 is cached
                // and the second 5 is already listed.
                if (nID != 0 && !s_dicMedalInfo.ContainsKey(nID) && !listEmpty.Contains(nID))
                {
                    listEmpty.Add(nID);
                }
            }
            return listEmpty;
        }

        /// <summary>
        /// The medal worn in the slot of this kind, or 0 when the slot is empty.
        /// </summary>
        public static int GetMedalIDOnUsingPos(byte nType)
        {
            int nID = 0;
            // On a miss TryGetValue sets nID to 0, which callers read as an empty slot.
            s_dicUsingMedal.TryGetValue(nType, out nID);
            return nID;
        }

        public static void SetUsingMedals(List<MedalInfoCardKeys> listActive, List<int> listShow)
        {
            // Clearing first drops slots the reply no longer lists; two entries for one kind keep
            // the later medal.
            s_dicUsingMedal.Clear();
            for (int i = 0; i < listActive.Count; i++)
            {
                s_dicUsingMedal[(byte)listActive[i].m_nType] = listActive[i].m_nMedalId;
            }
            s_listMedalOnShow = new List<int>(listShow);
        }

        /// <summary>
        /// Wears the medal in the slot of its kind, when its details are known.
        /// </summary>
        public static void UseMedal(int nMedalID)
        {
            MedalInfo info = GetMedalInfo(nMedalID);
            if (info != null)
            {
                // Overwrites whatever medal of the same kind was worn before.
                s_dicUsingMedal[info.m_nType] = nMedalID;
            }
        }

        public static void SetMedalOnShow(List<int> listShow)
        {
            s_listMedalOnShow = new List<int>(listShow);
        }

        public static bool CheckMedalOnShow(int nMedalID)
        {
            return s_listMedalOnShow.Contains(nMedalID);
        }

        public static List<byte> GetRangeEquipKeys(int nStart, int nCount)
        {
            // Pages over the filled slots only, in kind order.
            return GetRange(GetEquipKeys(), nStart, nCount);
        }

        public static MedalConditionType SwitchConditionType(int nType)
        {
            // Values outside 0 to MAX - 1 map to MAX, which is not Rank, so HasFinishMedal judges
            // them as ordinary progress goals.
            if (nType < 0 || nType >= (int)MedalConditionType.MAX)
            {
                return MedalConditionType.MAX;
            }
            return (MedalConditionType)nType;
        }

        public static void SetGettingMedal(List<MedalConditionInfo> listInfos)
        {
            s_listGettingMedal = new List<MedalConditionInfo>(listInfos);
            // The tip flag is recomputed from the new goals each time the list is replaced.
            IsShowTips = HasFinishMedal();
        }

        public static List<MedalConditionInfo> GetRangeGettingMedal(int nStart, int nCount)
        {
            return GetRange(s_listGettingMedal, nStart, nCount);
        }

        /// <summary>
        /// Marks the goal claimed and wears its medal.
        /// </summary>
        public static void SetConditionGot(int nConditionID)
        {
            // Every goal with this ID is marked, not only the first; an ID not in the list changes
            // nothing but still recomputes the tip flag.
            for (int i = 0; i < s_listGettingMedal.Count; i++)
            {
                if (s_listGettingMedal[i].m_nConditionID == nConditionID)
                {
                    s_listGettingMedal[i].m_isHaveGot = true;
                    // Wearing the reward does nothing when that medal's details are not cached.
                    UseMedal(s_listGettingMedal[i].m_nRewardMedalID);
                }
            }
            IsShowTips = HasFinishMedal();
        }

        /// <summary>
        /// True when a goal has reached its target and its medal is not claimed yet. For rank goals
        /// a nonzero rank at or above the target counts as reached.
        /// </summary>
        public static bool HasFinishMedal()
        {
            for (int i = 0; i < s_listGettingMedal.Count; i++)
            {
                MedalConditionInfo info = s_listGettingMedal[i];
                if (info.m_isHaveGot)
                {
                    continue;
                }
                bool bFinished;
                if (SwitchConditionType(info.m_nConditionType) == MedalConditionType.Rank)
                {
                    // For rank, a smaller number is better and 0 means unranked: with a target of
                    // 10, a current rank of 3 is finished, while 0 or 12 is not.
                    bFinished = info.m_nCurProgress != 0 && info.m_nCurProgress <= info.m_nTotalProtgress;
                }
                else
                {
                    // Example: 8 of 10 is not finished; 10 of 10 or more is.
                    bFinished = info.m_nCurProgress >= info.m_nTotalProtgress;
                }
                if (bFinished)
                {
                    return true;
                }
            }
            return false;
        }

        public static void SetLibrary(List<MedalLibraryInfo> listInfos)
        {
            s_listLibrary = new List<MedalLibraryInfo>(listInfos);
            // Lets screens tell an empty handbook from one that has not arrived.
            HasGetLibrary = true;
        }

        public static int GetLibraryIDCount(byte nKind)
        {
            // For any kind but AllKind a filtered list is built just to be counted.
            return GetLibraryOfKind(nKind).Count;
        }

        public static List<MedalLibraryInfo> GetRangeMedalLibrary(byte nKind, int nStart, int nCount)
        {
            return GetRange(GetLibraryOfKind(nKind), nStart, nCount);
        }

        public static void SetExchangeIDs(List<int> listIDs)
        {
            s_listExchangeIDs = new List<int>(listIDs);
        }

        public static List<int> GetRangeExchangeMedal(int nStart, int nCount)
        {
            return GetRange(s_listExchangeIDs, nStart, nCount);
        }

        public static void ClearAllMedalData()
        {
            s_dicMedalInfo.Clear();
            s_dicUsingMedal.Clear();
            s_listMedalOnShow.Clear();
            s_listGettingMedal.Clear();
            s_listLibrary.Clear();
            s_listExchangeIDs.Clear();
            IsShowTips = false;
            HasGetLibrary = false;
            HasGetScore = false;
            HasGetDescribe = false;
            MedalScore = 0;
            ScoreDescribe = string.Empty;
        }

        private static List<byte> GetEquipKeys()
        {
            List<byte> listKeys = new List<byte>();
            List<byte> listTypes = ListEquipMedalTypes;
            for (int i = 0; i < listTypes.Count; i++)
            {
                if (GetMedalIDOnUsingPos(listTypes[i]) != 0)
                {
                    listKeys.Add(listTypes[i]);
                }
            }
            return listKeys;
        }

        private static List<MedalLibraryInfo> GetLibraryOfKind(byte nKind)
        {
            if (nKind == (byte)MedalKindEnum.AllKind)
            {
                // AllKind returns the stored list itself, other kinds a new filtered list.
                return s_listLibrary;
            }
            List<MedalLibraryInfo> listKind = new List<MedalLibraryInfo>();
            for (int i = 0; i < s_listLibrary.Count; i++)
            {
                if (s_listLibrary[i].m_nType == nKind)
                {
                    listKind.Add(s_listLibrary[i]);
                }
            }
            return listKind;
        }

        private static List<T> GetRange<T>(List<T> list, int nStart, int nCount)
        {
            List<T> listResult = new List<T>();
            // A negative start is moved to 0 without shortening the page; a start past the end or
            // a count of 0 or less gives an empty list. Example: 5 items, start 3, count 4 gives
            // items 3 and 4.
            if (nStart < 0)
            {
                nStart = 0;
            }
            for (int i = nStart; i < list.Count && i < nStart + nCount; i++)
            {
                listResult.Add(list[i]);
            }
            return listResult;
        }
    }
}
