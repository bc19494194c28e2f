/*
 * Describes a purchase condition as a list of items to buy and renders one progress phrase per
 * item. Load reads a count and then that many QuestCompleteItem records. GetCompleteString starts
 * with a prefix, then for each item asks GetBuyDesc for a phrase built from the item's static
 * data, the bought count found in the progress JSON under the mall key, the required quantity and,
 * for equipment, a validity period. Phrases are separated by cs_End, and trailing separator
 * characters are trimmed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Json;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data.Tips;

namespace PrideLor.Client.Data.Quest
{
    public class QuestCompleteBuyItem : IQuestComplete
    {
        private List<QuestCompleteItem> m_ListQuestCompleteItem = new List<QuestCompleteItem>();

        public QuestCompleteBuyItem()
        { }

        public static IQuestComplete Create()
        {
            return new QuestCompleteBuyItem();
        }

        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.Quest_Complete_BuyItem;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            ushort nCount = xFs.ReadUShort();
            for (ushort i = 0; i < nCount; i++)
            {
                QuestCompleteItem completeItem = new QuestCompleteItem();
                completeItem.Load(xFs);
                m_ListQuestCompleteItem.Add(completeItem);
            }
        }

        public override string GetCompleteString(QuestItem item)
        {
            StringBuilder sBuidle = new StringBuilder();            
            sBuidle.Append(CompleteString.Instance.cs_BuyItemPre);

            JsonNode_Object progressJson = Json.Parse(item.m_strJsonProgress) as JsonNode_Object;
            string strMallKey = CompleteString.Instance.jsonkey_MallBuy;

            for (int i = 0; i < m_ListQuestCompleteItem.Count; i++)
            {
                IJsonNode tempNode = null;

                // The mall node is looked up once per item but is the same for every item, since
                // the key does not depend on the item.
                if (progressJson != null && progressJson.ContainsKey(strMallKey))
                {
                    tempNode = progressJson[strMallKey];
                }

                sBuidle.Append(GetBuyDesc(m_ListQuestCompleteItem[i].Item, tempNode));
                sBuidle.Append(CompleteString.Instance.cs_End);
            }

            // TrimEnd removes any run of the separator's characters from the end, not just one
            // separator, so it also strips matching characters that end the last phrase.
            string strResult = sBuidle.ToString().TrimEnd(CompleteString.Instance.cs_End.ToCharArray());
            return strResult;
        }

        #region 获取显示文字信息
        private string GetBuyDesc(CQuestItem questItem, IJsonNode node)
        {
            StringBuilder sBuidle = new StringBuilder();
            string strItemName = String.Empty;
            // An unknown item ID leaves the name empty and falls to the prop format.
            CItemInfo itemInfo = StaticData.ItemDataMgr.GetByID(questItem.ItemID);
            if (itemInfo != null)
            {
                strItemName = itemInfo.m_strName;
            }

            if (itemInfo != null && itemInfo.IsEquip())
            {
                sBuidle.Append(String.Format(CompleteString.Instance.cs_BuyItemCloth, GetCompleteCount(questItem.ItemID, node), questItem.QuantityRequired, GetValidTime(questItem), strItemName));
            }
            else
            {
                sBuidle.Append(String.Format(CompleteString.Instance.cs_BuyItemProp, GetCompleteCount(questItem.ItemID, node), questItem.QuantityRequired, strItemName));
            }
            return sBuidle.ToString();
        }

        /// <summary>
        /// 获取有效时间
        /// </summary>
        private string GetValidTime(CQuestItem questItem)
        {
            string strItemValidTime = String.Empty;

            // -1 marks a permanent item and a positive value counts seconds; e.g. 172800 / 86400
            // gives 2 days, while 3600 gives 0 days and an empty string. Zero or any other
            // negative value shows "--".
            if (questItem.ValidTime == -1)
            {
                strItemValidTime = SystemTips.GetTipsContent("ItemBag_Forever");
            }
            else if (questItem.ValidTime > 0)
            {
                int dayNum = questItem.ValidTime / (24 * 60 * 60);
                if (dayNum > 0)
                {
                    strItemValidTime = dayNum.ToString() + SystemTips.GetTipsContent("ItemBag_Day");
                }
            }
            else
            {
                strItemValidTime = "--";
            }

            return strItemValidTime;
        }
        #endregion

        #region 获取商城购买该物品数量
        private int GetCompleteCount(uint itemId, IJsonNode jsonObj)
        {
            int nNum = 0;
            if (jsonObj != null)
            {
                JsonNode_Array array = jsonObj as JsonNode_Array;
                if (array != null)
                {
                    // Progress is an array of [itemId, count] pairs; pairs with fewer than two
                    // entries or non-number parts are skipped, and if an ID repeats, the last
                    // matching pair wins.
                    foreach (IJsonNode node in array)
                    {
                        JsonNode_Array array2 = node as JsonNode_Array;
                        if (array2 != null && array2.Count > 1)
                        {
                            JsonNode_ValueNumber id = array2[0] as JsonNode_ValueNumber;
                            if (id != null && (uint)id == itemId)
                            {
                                if (array2[1] is JsonNode_ValueNumber)
                                {
                                    nNum = (int)(JsonNode_ValueNumber)array2[1];
                                }
                            }
                        }
                    }
                }
            }
            return nNum;
        }
        #endregion
    }
}
