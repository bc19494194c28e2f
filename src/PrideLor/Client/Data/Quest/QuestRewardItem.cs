using System;
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Quest
{
    /// <summary>
    /// An item reward: the boys' items, then the girls' items, each a ushort count followed by
    /// that many item records.
    /// </summary>
    public class QuestRewardItem : IQuestReward
    {
        private Dictionary<UInt32, CQuestItem> m_DicBoyItem = new Dictionary<UInt32, CQuestItem>();
        private Dictionary<UInt32, CQuestItem> m_DicGirlItem = new Dictionary<UInt32, CQuestItem>();

        public override Quest_Reward_Type RewardType
        {
            get { return Quest_Reward_Type.Quest_Reward_Item; }
        }

        public override void Load(XQFileStream xFs)
        {
            LoadItems(xFs, m_DicBoyItem);
            LoadItems(xFs, m_DicGirlItem);
        }

        public Dictionary<UInt32, CQuestItem> GetDicQuestItem(bool bIsBoy)
        {
            return bIsBoy ? m_DicBoyItem : m_DicGirlItem;
        }

        /// <summary>
        /// A repeated item ID keeps the last record.
        /// </summary>
        private static void LoadItems(XQFileStream xFs, Dictionary<UInt32, CQuestItem> dicItem)
        {
            ushort nCount = xFs.ReadUShort();
            for (ushort i = 0; i < nCount; i++)
            {
                CQuestItem item = new CQuestItem();
                item.ReadDoc(ref xFs);
                dicItem[item.ItemID] = item;
            }
        }
    }

    /// <summary>
    /// The item reward of VIP players, in the same layout.
    /// </summary>
    public class QuestVipRewardItem : QuestRewardItem
    {
        public override Quest_Reward_Type RewardType
        {
            get { return Quest_Reward_Type.Quest_VipReward_Item; }
        }
    }
}
