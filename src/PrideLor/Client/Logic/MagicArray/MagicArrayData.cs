/*
 * Stores the magic array settings and the exchange list as plain static lists, each replaced whole
 * on every server update. Free-draw cooldowns are turned into end times on
 * Time.realtimeSinceStartup by SetFreeCallCD, and GetFreeCallCD turns them back into seconds left.
 * GetMagicArrayInfoByIndex writes that remaining time into the stored info before returning it, so
 * readers never see the value the server first sent.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Network.MagicArray;

namespace PrideLor.Client.Logic.MagicArray
{
    /// <summary>
    /// The magic array settings, exchange list and free-draw cooldowns as the server last sent
    /// them. A cooldown is kept as the time it ends, so the info handed out always holds the time
    /// still left.
    /// </summary>
    public class MagicArrayData
    {
        public static byte m_nExchangeMoneyType = 0;
        public static int m_nExchangeMoneyCount = 0;
        public static uint m_nExchangeItemID = 0;

        public static List<MagicArrayInfo> m_ListMagicArray = new List<MagicArrayInfo>();
        public static List<MagicArrayExchangeInfo> m_ListExchangeInfo = new List<MagicArrayExchangeInfo>();

        private static Dictionary<ushort, float> m_FreeCallEndTime = new Dictionary<ushort, float>();

        public static void SetMagicArrayConfig(GameMsg_S2C_SyncMagicArrayConfig msg)
        {
            m_nExchangeMoneyType = msg.m_nExchangeMoneyType;
            m_nExchangeMoneyCount = msg.m_mExchangeMoneyCount;
            m_ListMagicArray.Clear();
            // End times are cleared along with the list, so each array's cooldown is rebuilt only
            // from this message.
            m_FreeCallEndTime.Clear();
            for (int i = 0; i < msg.m_ListMagicArray.Count; ++i)
            {
                MagicArrayInfo info = msg.m_ListMagicArray[i];
                m_ListMagicArray.Add(info);
                SetFreeCallCD(info.m_nIndex, info.m_nFreeChanceCD);
            }
        }

        public static void SetExchangeList(GameMsg_S2C_RequestExchangeListRes msg)
        {
            m_nExchangeItemID = msg.m_nLwCoinID;
            m_ListExchangeInfo.Clear();
            m_ListExchangeInfo.AddRange(msg.m_ListExchangeItem);
        }

        /// <summary>
        /// The entries of one zero-based page of the exchange list; a page past the end is empty.
        /// </summary>
        public static List<MagicArrayExchangeInfo> GetExchangListBytePage(int page, int count)
        {
            List<MagicArrayExchangeInfo> list = new List<MagicArrayExchangeInfo>();
            // A negative page or a count of zero or less returns an empty list. For example, page
            // 2 with count 5 covers indices 10 to 14, and the loop stops early at the end of the
            // list.
            if (page >= 0 && count > 0)
            {
                int begin = page * count;
                for (int i = begin; i < begin + count && i < m_ListExchangeInfo.Count; ++i)
                {
                    list.Add(m_ListExchangeInfo[i]);
                }
            }
            return list;
        }

        /// <summary>
        /// Returns the stored object itself, so the cooldown written into it is visible to anyone
        /// holding it. Returns null for an unknown index.
        /// </summary>
        public static MagicArrayInfo GetMagicArrayInfoByIndex(ushort index)
        {
            for (int i = 0; i < m_ListMagicArray.Count; ++i)
            {
                MagicArrayInfo info = m_ListMagicArray[i];
                if (info.m_nIndex == index)
                {
                    info.m_nFreeChanceCD = GetFreeCallCD(index);
                    return info;
                }
            }
            return null;
        }

        /// <summary>
        /// The byte index widens to ushort. The draw is free only when the array is listed and its
        /// cooldown has run out.
        /// </summary>
        public static bool HasFreeCallByIndex(byte index)
        {
            return GetMagicArrayInfoByIndex(index) != null && GetFreeCallCD(index) <= 0.0f;
        }

        /// <summary>
        /// A cooldown of zero or less ends now. For example, a cd of 30 given at realtime 100
        /// stores 130, and a read at 110 gives 20.
        /// </summary>
        public static void SetFreeCallCD(ushort index, float cd)
        {
            m_FreeCallEndTime[index] = Time.realtimeSinceStartup + (cd > 0.0f ? cd : 0.0f);
        }

        /// <summary>
        /// Returns 0 when there is no end time or the end time has passed, so an index never set
        /// counts as ready.
        /// </summary>
        private static float GetFreeCallCD(ushort index)
        {
            float endTime;
            if (m_FreeCallEndTime.TryGetValue(index, out endTime))
            {
                float left = endTime - Time.realtimeSinceStartup;
                return left > 0.0f ? left : 0.0f;
            }
            return 0.0f;
        }
    }
}
