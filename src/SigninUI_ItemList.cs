/*
 * Builds and updates the grid of day cells for the sign-in window. InitItemList clears the cache,
 * then takes a cell from the cache for each usable param. It fills the cell's goods display by
 * reward type and gives the cell its index and the control. UpdateItemById later restyles one cell
 * by position, and DestroyAllItem resets the cache.
 */
using System.Collections.Generic;
using UnityEngine;

using PrideLor.Client.Data;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Network.SignIn;

public class SigninUI_ItemList : MonoBehaviour
{
    [SerializeField]
    private SigninUI_Control m_UIControl;

    [SerializeField]
    private UISimpleGrid m_ItemsGrid;
    [SerializeField]
    private GameObject m_Preb;

    /// <summary>
    /// Created lazily through DayItemsCache from the prefab, the grid and the offset.
    /// UpdateItemById reads this field directly.
    /// </summary>
    private DragpanelItemCache<SigninUI_DayItem> m_DayItemsCache;

    [SerializeField]
    private Vector3 m_Offset = Vector3.zero;

    private DragpanelItemCache<SigninUI_DayItem> DayItemsCache
    {
        get
        {
            if (m_DayItemsCache == null)
            {
                m_DayItemsCache = new DragpanelItemCache<SigninUI_DayItem>(m_Preb, m_ItemsGrid, m_Offset);
            }
            return m_DayItemsCache;
        }
    }


    /// <summary>
    /// Initialize the signin item list.
    /// </summary>
    /// <param name="dailyAward"></param>
    public void InitItemList(List<SigninParam> dailyAward)
    {
        // Clearing first keeps a repeated info reply from stacking extra cells on the old ones.
        DestroyAllItem();

        SigninParam award = null;
        SigninRewardType rType = SigninRewardType.None;

        for (int i = 0; i < dailyAward.Count; i++)
        {
            award = dailyAward[i];
            // Entries with a null m_Item are skipped for every reward type, money and bind coin
            // included, even though those branches never read it. Only a log line is written for
            // them.
            if (award != null && award.m_Item != null)
            {
                rType = award.m_RewardType;

                //Add to items show list
                SigninUI_DayItem item = DayItemsCache.OccupyItem();

                if (item != null)
                {
                    // The goods display must sit on the same game object as the day cell, or the
                    // cell is taken from the cache but left uninitialised.
                    GlobUI_GoodsItem globItem = item.gameObject.GetComponent<GlobUI_GoodsItem>();
                    if (globItem != null)
                    {
                        //卡片
                        if (rType == SigninRewardType.Cloth)
                        {
                            globItem.InitGlobItem(award.m_Item.m_nItemID,
                                                    award.m_Item.m_nCount, award.m_Item.m_nMatune);
                        }
                        else if (rType == SigninRewardType.Prop)
                        {
                            globItem.InitGlobItem(award.m_Item.m_nItemID, award.m_Item.m_nCount, award.m_Item.m_nMatune);
                        }
                        //游戏金币
                        else if (rType == SigninRewardType.Money)
                        {
                            globItem.InitMoney((int)award.m_nMoney);
                        }
                        //绑定金
                        else if (rType == SigninRewardType.BindCoin)
                        {
                            globItem.InitMbindcoin((int)award.m_nBindCoin);
                        }
                        // A daily award is none!
                        else if (rType == SigninRewardType.None)
                        {
                            Debug.LogError("ID;" + i + ",reward is empty, please check server.");
                        }
                        else if (rType == SigninRewardType.Error)
                        {
                            Debug.LogError("ID;" + i + ",reward type more than one kind, please check server.");
                        }
                        else
                        {
                            Debug.LogError("ID;" + i + ",reward type is error, please check server.");
                        }

                        // InitItem runs after the goods display is filled, even for None or Error
                        // types, so the tags still follow the state. i is the position in
                        // dailyAward, which RequestSign later reuses as its index.
                        if (item != null)
                        {
                            item.InitItem(i, award, m_UIControl);
                        }
                    }
                    else
                    {
                        Debug.LogError("SigninUI_ItemList.InitItemList.item can not be null");
                    }
                }
                else
                {
                    Debug.LogError("SigninUI_ItemList.InitItemList.dayItem can't be null");
                }
            }
            else
            {
                Debug.LogError("Award is null, please check Sign ID" + i);
            }
        }
    }

    public void UpdateItemById(int itemId, SigninState state)
    {
        // Indexes the cache's list in the order cells were taken, checking both bounds before
        // restyling.
        List<SigninUI_DayItem> itemList = this.m_DayItemsCache.ItemList;
        if (itemId < itemList.Count && itemId >= 0)
        {
            itemList[itemId].UpdateTags(state);
        }
        else
        {
            Debug.LogError("Index of Signin Item is out of range. Id:" + itemId + ", Count:" + itemList.Count);
        }
    }

    /// <summary>
    /// Goes through the property, so a call made before any init creates the cache and resets it
    /// empty.
    /// </summary>
    public void DestroyAllItem()
    {
        DayItemsCache.ResetCache();
    }
}
