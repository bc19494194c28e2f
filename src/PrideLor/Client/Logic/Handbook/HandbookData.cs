/*
 * Holds per-costume counters in one static dictionary keyed by item type, filled in bulk by
 * SetHandbookCostumeInfo and then adjusted one field at a time by the Change methods. Readers get
 * 0 for a type that has no entry. The Change methods create a zeroed entry when a type is missing,
 * so a click on a costume the server never listed still keeps its own tally. DestroyData empties
 * the dictionary and clears the received flag, so the next server reply starts from scratch.
 */
using System.Collections.Generic;
using PrideLor.Client.Network.Handbook;

namespace PrideLor.Client.Logic.Handbook
{
    /// <summary>
    /// Collect, like and dislike counts of every costume, as the server sent them once per
    /// session and as the player's own clicks change them since.
    /// </summary>
    public class HandbookData
    {
        /// <summary>
        /// Set only by SetHandbookCostumeInfo and cleared by DestroyData, so callers can tell
        /// whether the server's counts have arrived yet.
        /// </summary>
        private static bool m_HasGetHandbookInfo = false;
        private static Dictionary<uint, HandbookCostumeAmount> m_DicCostumeAmount = new Dictionary<uint, HandbookCostumeAmount>();

        public static bool HasGetHandbookInfo
        {
            get { return m_HasGetHandbookInfo; }
        }

        /// <summary>
        /// Drops every entry before loading, including tallies the Change methods made. If two
        /// entries share an item type, the later one wins.
        /// </summary>
        public static void SetHandbookCostumeInfo(List<HandbookCostumeAmount> listAmount)
        {
            m_DicCostumeAmount.Clear();
            for (int i = 0; i < listAmount.Count; ++i)
            {
                m_DicCostumeAmount[listAmount[i].mItemType] = listAmount[i];
            }
            m_HasGetHandbookInfo = true;
        }

        /// <summary>
        /// A type with no entry reads as 0 here and in the two getters below.
        /// </summary>
        public static int GetCollectmount(uint itemType)
        {
            HandbookCostumeAmount amount;
            return m_DicCostumeAmount.TryGetValue(itemType, out amount) ? amount.mCollectAmount : 0;
        }

        public static int GetLikeAmount(uint itemType)
        {
            HandbookCostumeAmount amount;
            return m_DicCostumeAmount.TryGetValue(itemType, out amount) ? amount.mLikeAmount : 0;
        }

        public static int GetDislikeAmount(uint itemType)
        {
            HandbookCostumeAmount amount;
            return m_DicCostumeAmount.TryGetValue(itemType, out amount) ? amount.mDislikeAmount : 0;
        }

        /// <summary>
        /// The change is added as given, so a negative value lowers the count. For example, a
        /// stored count of 5 with a change of -1 becomes 4.
        /// </summary>
        public static void ChangeHandbookCollectAmount(uint itemType, int change)
        {
            GetOrAdd(itemType).mCollectAmount += change;
        }

        public static void ChangeHandbookLikeAmount(uint itemType, int change)
        {
            GetOrAdd(itemType).mLikeAmount += change;
        }

        public static void ChangeHandbookDislikeAmount(uint itemType, int change)
        {
            GetOrAdd(itemType).mDislikeAmount += change;
        }

        public static void DestroyData()
        {
            m_DicCostumeAmount.Clear();
            m_HasGetHandbookInfo = false;
        }

        /// <summary>
        /// A missing type gets a new entry whose item type is set and whose counts start at their
        /// defaults, so a change of +1 on it gives 1.
        /// </summary>
        private static HandbookCostumeAmount GetOrAdd(uint itemType)
        {
            HandbookCostumeAmount amount;
            if (!m_DicCostumeAmount.TryGetValue(itemType, out amount))
            {
                amount = new HandbookCostumeAmount();
                amount.mItemType = itemType;
                m_DicCostumeAmount.Add(itemType, amount);
            }
            return amount;
        }
    }
}
