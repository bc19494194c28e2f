/*
 * Fills the detail panel for one dance group shop exchange and carries out the exchange request.
 * InitExchangeDetial shows the reward and then one requirement row per cost, in the order money,
 * required items, guild contribution, each with an owned-versus-needed label; leftover rows are
 * hidden and marked with forbid sprites. The exchange button is enabled only when the item and
 * contribution needs are met. Clicking it first blocks exchanges that involve currently equipped
 * items, then asks for confirmation, checks money through PayUtility, and either sends the
 * exchange message or offers a recharge.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.DanceGroup;

public class DanceGroup_ShopExchangeDetial : MonoBehaviour
{
    [SerializeField]
    private UILabel m_LabelItemInfo; //奖品说明.
    /// <summary>
    /// Count labels, request widgets and forbid sprites are parallel lists indexed by the same row
    /// slot.
    /// </summary>
    [SerializeField]
    private List<UILabel> m_ListLabelItemCount;
    [SerializeField]
    private GlobUI_GoodsItem m_ItemExchange; //要兑换的道具.
    [SerializeField]
    private List<GlobUI_GoodsItem> m_ListItemRequest; //要兑换的道具需要的道具.    
    [SerializeField]
    private List<UISprite> m_ListSpriteForbid; //禁用.    
    [SerializeField]
    private UIImageButton m_BtnExchange;
    [SerializeField]
    private UnityEngine.GameObject m_GoTips; //提示.

    /// <summary>
    /// Shop index of the shown exchange; DoExchange sends it to the server.
    /// </summary>
    private uint m_nExchangeIndex;
    private DanceGroupShopExchangeInfo m_ExchangeInfo;

    public void InitExchangeDetial(DanceGroupShopExchangeInfo exchangeInfo)
    {
        // Becomes false when an item or contribution row falls short. A money shortfall is not
        // counted here and is checked later by CheckMoney.
        bool bAllSuffice = true;

        PlayerBase mainPlayer = CommonLogicData.MainPlayer;

        // The info is kept for the exchange click. The intro label is only updated when the item
        // is found in static data, so a missing item leaves the previous text.
        m_ExchangeInfo = exchangeInfo;
        m_nExchangeIndex = exchangeInfo.m_nIndex;
        CItemInfo itemInfo = StaticData.ItemDataMgr.GetByID(exchangeInfo.m_ExchangeItem.m_nItemID);
        if (itemInfo != null)
        {
            m_LabelItemInfo.text = itemInfo.m_strIntro;
        }
        m_ItemExchange.gameObject.SetActive(true);
        m_ItemExchange.InitGlobItem(exchangeInfo.m_ExchangeItem.m_nItemID, 
            exchangeInfo.m_ExchangeItem.m_nCount, exchangeInfo.m_ExchangeItem.m_nMatune);

        // Next free row slot. With a money cost, two required items and a contribution cost, slots
        // 0 to 3 are filled, and every slot from 4 on is hidden with its forbid sprite shown.
        int nIndex = 0;
        if (exchangeInfo.m_nRequestMoneyCount > 0)
        {
            if (nIndex < m_ListItemRequest.Count && m_ListItemRequest[nIndex] != null)
            {
                m_ListItemRequest[nIndex].gameObject.SetActive(true);
                // Only Pt, PtBind and Money are drawn; for any other type the widget is activated
                // but not initialized.
                if (exchangeInfo.m_nRequestMoneyType == (byte)ItemNumerical_Type.Pt)
                {
                    m_ListItemRequest[nIndex].InitMcoin((int)exchangeInfo.m_nRequestMoneyCount);
                }
                else if (exchangeInfo.m_nRequestMoneyType == (byte)ItemNumerical_Type.PtBind)
                {
                    m_ListItemRequest[nIndex].InitMbindcoin((int)exchangeInfo.m_nRequestMoneyCount);
                }
                else if (exchangeInfo.m_nRequestMoneyType == (byte)ItemNumerical_Type.Money)
                {
                    m_ListItemRequest[nIndex].InitMoney((int)exchangeInfo.m_nRequestMoneyCount);
                }
            }

            if (nIndex < m_ListLabelItemCount.Count && m_ListLabelItemCount[nIndex] != null)
            {
                // Owned amount of the same currency type; it stays 0 for other types or a missing
                // player, so the row reads as short.
                uint nMyMoney = 0;
                if (mainPlayer != null && mainPlayer.RoleAttr != null)
                {
                    if (exchangeInfo.m_nRequestMoneyType == (byte)ItemNumerical_Type.Pt)
                    {
                        nMyMoney = mainPlayer.RoleAttr.Pt;
                    }
                    else if (exchangeInfo.m_nRequestMoneyType == (byte)ItemNumerical_Type.PtBind)
                    {
                        nMyMoney = mainPlayer.RoleAttr.PtBind;
                    }
                    else if (exchangeInfo.m_nRequestMoneyType == (byte)ItemNumerical_Type.Money)
                    {
                        nMyMoney = mainPlayer.RoleAttr.Money;
                    }
                }
                if (nMyMoney >= exchangeInfo.m_nRequestMoneyCount)
                {
                    // Enough and short use separate tip keys; the arguments are an empty first
                    // entry, then the owned amount, then the needed amount.
                    m_ListLabelItemCount[nIndex].text = SystemTips.GetTipsContent("DanceGroup_ShopItemEnough",
                        new string[] {string.Empty, nMyMoney.ToString(), exchangeInfo.m_nRequestMoneyCount.ToString()});
                }
                else
                {
                    m_ListLabelItemCount[nIndex].text = SystemTips.GetTipsContent("DanceGroup_ShopItemShort",
                        new string[] { string.Empty, nMyMoney.ToString(), exchangeInfo.m_nRequestMoneyCount.ToString() });
                }
            }

            if (nIndex < m_ListSpriteForbid.Count && m_ListSpriteForbid[nIndex] != null)
            {
                // Used slots hide their forbid sprite.
                m_ListSpriteForbid[nIndex].gameObject.SetActive(false);
            }
            nIndex++;
        }

        for(int i = 0; i < exchangeInfo.m_ListRequestItem.Count; i++)
        {
            RewardItemElem item = exchangeInfo.m_ListRequestItem[i];
            // Null entries are skipped without using a slot, so the rows stay packed.
            if (item != null)
            {
                if (nIndex < m_ListItemRequest.Count && m_ListItemRequest[nIndex] != null)
                {
                    m_ListItemRequest[nIndex].gameObject.SetActive(true);
                    m_ListItemRequest[nIndex].InitGlobItem(exchangeInfo.m_ListRequestItem[i].m_nItemID);
                }

                if (nIndex < m_ListLabelItemCount.Count && m_ListLabelItemCount[nIndex] != null)
                {
                    uint nHaveCount = 0;
                    if (mainPlayer != null && mainPlayer.RoleItem != null)
                    {
                        // If the player or inventory is missing, the owned count stays 0 and the
                        // row counts as short.
                        nHaveCount = mainPlayer.RoleItem.GetAllItemTotalCount(exchangeInfo.m_ListRequestItem[i].m_nItemID);
                    }
                    // The comparison is inclusive: holding exactly the needed count is enough.
                    if (nHaveCount >= exchangeInfo.m_ListRequestItem[i].m_nCount)
                    {
                        m_ListLabelItemCount[nIndex].text = SystemTips.GetTipsContent("DanceGroup_ShopItemEnough",
                            new string[] { string.Empty, nHaveCount.ToString(), exchangeInfo.m_ListRequestItem[i].m_nCount.ToString() });
                    }
                    else
                    {
                        bAllSuffice = false;
                        m_ListLabelItemCount[nIndex].text = SystemTips.GetTipsContent("DanceGroup_ShopItemShort",
                        new string[] { string.Empty, nHaveCount.ToString(), exchangeInfo.m_ListRequestItem[i].m_nCount.ToString() });
                    }
                }

                if (nIndex < m_ListSpriteForbid.Count && m_ListSpriteForbid[nIndex] != null)
                {
                    m_ListSpriteForbid[nIndex].gameObject.SetActive(false);
                }
                nIndex++;
            }
        }

        if (exchangeInfo.m_nRequestContribution > 0) //需要帮会贡献才允许兑换.
        {
            if (nIndex < m_ListItemRequest.Count && m_ListItemRequest[nIndex] != null)
            {
                m_ListItemRequest[nIndex].gameObject.SetActive(true);
                // The contribution row reuses an item widget, shown with the DanceContribute
                // numerical type and the required amount.
                m_ListItemRequest[nIndex].InitGlobItem(ItemNumerical_Type.DanceContribute,
                    (int)exchangeInfo.m_nRequestContribution);
            }

            if (nIndex < m_ListLabelItemCount.Count && m_ListLabelItemCount[nIndex] != null)
            {
                // Owned contribution is read from the player's dance group data rather than the
                // role attributes.
                uint nMyCont = MyDanceGroupData.m_MyContribution;
                if (nMyCont >= exchangeInfo.m_nRequestContribution)
                {
                    m_ListLabelItemCount[nIndex].text = SystemTips.GetTipsContent("DanceGroup_ShopItemEnough",
                        new string[] { string.Empty, nMyCont.ToString(), exchangeInfo.m_nRequestContribution.ToString() });
                }
                else
                {
                    bAllSuffice = false;
                    m_ListLabelItemCount[nIndex].text = SystemTips.GetTipsContent("DanceGroup_ShopItemShort",
                        new string[] { string.Empty, nMyCont.ToString(), exchangeInfo.m_nRequestContribution.ToString() });
                }
            }

            if (nIndex < m_ListSpriteForbid.Count && m_ListSpriteForbid[nIndex] != null)
            {
                m_ListSpriteForbid[nIndex].gameObject.SetActive(false);
            }
            nIndex++;
        }

        // From the first unused slot on, request widgets are hidden while their forbid sprites are
        // switched on.
        for (int i = nIndex; i < m_ListItemRequest.Count; i++)
        {
            m_ListItemRequest[i].gameObject.SetActive(false);
        }

        for (int i = nIndex; i < m_ListSpriteForbid.Count; i++)
        {
            m_ListSpriteForbid[i].gameObject.SetActive(true);
        }

        // The tips object starts almost invisible and grows to full size after 0.3 s over 0.5 s,
        // with the back ease overshooting slightly before it settles.
        m_GoTips.transform.localScale = new Vector3(0.001f, 0.001f, 1f);
        Hashtable aniTable = new Hashtable();
        aniTable["delay"] = 0.3f;
        aniTable["time"] = 0.5f;
        aniTable["easetype"] = iTween.EaseType.easeOutBack;
        aniTable["x"] = 1;
        aniTable["y"] = 1;
        iTween.ScaleTo(m_GoTips, aniTable);

        m_BtnExchange.isEnabled = bAllSuffice;
    }

    /// <summary>
    /// Resets the panel to empty. Unlike the init path it also hides every forbid sprite, and it
    /// leaves the button disabled until the next InitExchangeDetial.
    /// </summary>
    public void ClearExchangeDetial()
    {
        m_LabelItemInfo.text = string.Empty;
        m_BtnExchange.isEnabled = false;
        m_ItemExchange.gameObject.SetActive(false);
        for (int i = 0; i < m_ListItemRequest.Count; i++)
        {
            m_ListItemRequest[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < m_ListSpriteForbid.Count; i++)
        {
            m_ListSpriteForbid[i].gameObject.SetActive(false);
        }
        m_GoTips.transform.localScale = new Vector3(0.001f, 0.001f, 1f);
    }

    /// <summary>
    /// Closing clears the panel before deactivating it, so the next open starts empty.
    /// </summary>
    private void OnClickCloseBtn()
    {
        ClearExchangeDetial();
        gameObject.SetActive(false);
    }

    private void OnClickExchangeBtn()
    {
        if (m_ExchangeInfo != null)
        {
            ExchangePoint();
        }
        else
        {
            Debug.Log("Exchange Item Error: Exchange Info is null!");
        }
    }

    private void ExchangePoint()
    {
        if (m_ExchangeInfo != null)
        {
            //首先判断兑换列表中是否有自己正在或已经装备的物品
            string strEquipItemTips = GetItemEquipTips(m_ExchangeInfo.m_ListRequestItem);
            //如果没有
            if (string.IsNullOrEmpty(strEquipItemTips))
            {
                //判断钱币是否足够
                string content = GlobalFunc.GetExchangeTips(m_ExchangeInfo.m_ListRequestItem, m_ExchangeInfo.m_nRequestMoneyCount,
                    m_ExchangeInfo.m_nRequestMoneyType, true);
                // The yes callback is CheckMoney, so money is only checked after the player
                // agrees; no callback is given for no.
                TipsBoxMgr.ShowYesNoTipsBox(content, CheckMoney, null);
            }
            //有则返回
            else
            {
                TipsBoxMgr.ShowOKTipsBox(strEquipItemTips, null);
            }
        }
        else
        {
            Debug.LogError("DanceGroup_ShopExchangeDetial ExchangePoint m_ExchangeInfo is null.");
        }
    }

    /// <summary>
    /// Returns a tip naming the first required item that matches what is currently equipped in its
    /// cloth slot, or null when none matches.
    /// </summary>
    private string GetItemEquipTips(List<RewardItemElem> itemList)
    {
        string strEquipItemTips = null;
        CItemInfo itemInfo = null;
        foreach (RewardItemElem element in itemList)
        {
            if (element != null)
            {
                itemInfo = StaticData.ItemDataMgr.GetByID(element.m_nItemID);
                if (itemInfo != null)
                {
                    PlayerBase mainPlayer = CommonLogicData.MainPlayer;
                    if (mainPlayer != null && mainPlayer.RoleItem != null)
                    {
                        // The item's cloth position picks the equipment slot, and a match needs
                        // the equipped item's m_nType to equal the required item ID.
                        CEquipItem equippedItem =
                        mainPlayer.RoleItem.GetCurrentEquip((ItemCloth_Type)itemInfo.GetClothPos());
                        if (equippedItem != null && equippedItem.ItemInfo != null
                            && equippedItem.ItemInfo.m_nType == element.m_nItemID)
                        {
                            strEquipItemTips = SystemTips.GetTipsContent("DanceGroup_ShopEquipItem",
                                new string[] { string.Empty, itemInfo.m_strName });
                            break;
                        }
                    }
                }
            }
        }

        return strEquipItemTips;
    }

    private void DoExchange()
    {
        // Only the shop index is sent in the exchange message.
        GameMsg_C2S_DanceGroupShopExchange msg = new GameMsg_C2S_DanceGroupShopExchange();
        msg.m_nIndex = m_nExchangeIndex;
        NetworkMgr.SendMsg(msg);
    }

    private void CheckMoney()
    {
        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        if (mainPlayer != null && mainPlayer.RoleAttr != null)
        {
            // PayUtility.CheckMoney receives RequestRecharge and DoExchange as callbacks, plus two
            // tip keys for its not-enough messages.
            PayUtility.CheckMoney(m_ExchangeInfo.m_nRequestMoneyType, mainPlayer.RoleAttr,
                m_ExchangeInfo.m_nRequestMoneyCount, RequestRecharge, DoExchange,
                "DanceGroupShop_NotEnoughMBbind", "DanceGroupShop_NotEnoughGlodCoin");
        }
    }

    private void RequestRecharge()
    {
        string strMessage = string.Empty;
        // Recharge is offered only when the recharge function switch is on and charging is open;
        // otherwise a plain notice is shown.
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge) && SystemSetting.IsOpenCharge())
        {
            strMessage = SystemTips.GetTipsContent("DanceGroupShop_NotEnoughMB");
            string content = SystemTips.GetTipsContent("Goods_Recharge");
            TipsBoxMgr.ShowYesNoTipsBox(strMessage, content, DoRecharge, null);
        }
        else
        {
            strMessage = SystemTips.GetTipsContent("DanceGroupShop_NotEnoughMoney");
            TipsBoxMgr.ShowOKTipsBox(strMessage, null);
        }
    }

    private void DoRecharge()
    {
        MainLogic.RequestRecharge();
    }
}
