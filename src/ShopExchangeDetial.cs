/*
 * Detail panel for one mall exchange offer, used for the dance group, lantern and star show malls.
 * InitExchangeDetial fills a row of requirement slots in fixed order: MB, bound MB and gold costs,
 * then each required item, then dance group contribution. Each slot gets a have/need label, and
 * the exchange button is enabled only when items and contribution suffice. Pressing exchange runs
 * an equip check, a confirmation box and a payment check, then sends the request matching the mall
 * type.
 */
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Network.StarShow;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Data.Tips;
using UnityEngine;

  public class ShopExchangeDetial : MonoBehaviour
  {
    [SerializeField]
    private UILabel m_LabelItemInfo;

    /// <summary>
    /// The three slot lists are indexed together: slot i uses the i-th icon, count label and forbid
    /// sprite. Any list may be shorter, and that part of the slot is then skipped.
    /// </summary>
    [SerializeField]
    private List<UILabel> m_ListLabelItemCount;

    [SerializeField]
    private GlobUI_GoodsItem m_ItemExchange;

    [SerializeField]
    private List<GlobUI_GoodsItem> m_ListItemRequest;

    /// <summary>
    /// After init, forbid sprites are hidden on used slots and shown on unused ones;
    /// ClearExchangeDetial hides them all.
    /// </summary>
    [SerializeField]
    private List<UISprite> m_ListSpriteForbid;

    [SerializeField]
    private UIImageButton m_BtnExchange;

    [SerializeField]
    private GameObject m_GoTips;
    
    [SerializeField]
    private LanternMallGuide m_LanternMallGuide;


    /// <summary>
    /// Offer index sent by DoExchange; set by InitExchangeDetial.
    /// </summary>
    private uint m_nExchangeIndex;
    private MallExchangeInfoBase m_ExchangeInfo;
    private MallType m_CurMallType;

    /// <summary>
    /// Invoked by the close button before the panel clears and hides itself.
    /// </summary>
    private Callback m_OnCloseCB;

    public void SetOnClose(Callback onCloseCB)
    {
      m_OnCloseCB = onCloseCB;
    }

    public void InitExchangeDetial(MallExchangeInfoBase exchangeInfo, uint requestContribution, MallType mallType)
    {
      // Becomes false when any required item or contribution is short, or when the offer is
      // already owned. A money shortfall only changes its label; money is checked later by
      // CheckMoney.
      bool bCanExchange = true;
      PlayerBase mainPlayer = CommonLogicData.MainPlayer;
      m_ExchangeInfo = exchangeInfo;
      m_nExchangeIndex = exchangeInfo.m_nIndex;
      m_CurMallType = mallType;
      CItemInfo itemInfo = ItemDataMgr.GetByID(exchangeInfo.m_ExchangeItem.m_nItemID);
      if (itemInfo != null)
      {
        m_LabelItemInfo.text = itemInfo.m_strIntro;
      }
      m_ItemExchange.gameObject.SetActive(true);
      m_ItemExchange.InitGlobItem(exchangeInfo.m_ExchangeItem.m_nItemID, exchangeInfo.m_ExchangeItem.m_nCount, exchangeInfo.m_ExchangeItem.m_nMatune);
      // Next free slot. Currency costs take the first slots in MB, bound MB, gold order and skip
      // any zero cost. For example, MB 100, bound MB 0 and gold 50 fill slots 0 and 1, so the
      // first item goes in slot 2.
      int tempIndex = 0;
      if (exchangeInfo.m_nMBCount > 0)
      {
        InitExchangeMoney(Money_Type.MB, exchangeInfo.m_nMBCount, tempIndex);
        tempIndex++;
      }
      if (exchangeInfo.m_nBindMBCount > 0)
      {
        InitExchangeMoney(Money_Type.MBbind, exchangeInfo.m_nBindMBCount, tempIndex);
        tempIndex++;
      }
      if (exchangeInfo.m_nGoldCoin > 0)
      {
        InitExchangeMoney(Money_Type.GoldCoin, exchangeInfo.m_nGoldCoin, tempIndex);
        tempIndex++;
      }
      for (int i = 0; i < exchangeInfo.m_ListRequestItem.Count; ++i)
      {
        RewardItemElem item = exchangeInfo.m_ListRequestItem[i];
        // Null entries are skipped without using a slot.
        if (item != null)
        {
          if (tempIndex < m_ListItemRequest.Count && m_ListItemRequest[tempIndex] != null)
          {
            m_ListItemRequest[tempIndex].gameObject.SetActive(true);
            m_ListItemRequest[tempIndex].InitGlobItem(exchangeInfo.m_ListRequestItem[i].m_nItemID);
          }
          if (tempIndex < m_ListLabelItemCount.Count && m_ListLabelItemCount[tempIndex] != null)
          {
            uint count = 0;
            if (mainPlayer != null && mainPlayer.RoleItem != null)
            {
              // Without a main player or item store the owned count stays 0, so the slot shows as
              // short.
              count = mainPlayer.RoleItem.GetAllItemTotalCount(exchangeInfo.m_ListRequestItem[i].m_nItemID);
            }
            // An owned count equal to the requirement counts as enough; for example, 5 owned for 5
            // needed shows the Enough tip.
            if (count >= exchangeInfo.m_ListRequestItem[i].m_nCount)
            {
              m_ListLabelItemCount[tempIndex].text = SystemTips.GetTipsContent("DanceGroup_ShopItemEnough", string.Empty, count.ToString(), exchangeInfo.m_ListRequestItem[i].m_nCount.ToString());
            }
            else
            {
              bCanExchange = false;
              m_ListLabelItemCount[tempIndex].text = SystemTips.GetTipsContent("DanceGroup_ShopItemShort", string.Empty, count.ToString(), exchangeInfo.m_ListRequestItem[i].m_nCount.ToString());
            }
          }
          if (tempIndex < m_ListSpriteForbid.Count && m_ListSpriteForbid[tempIndex] != null)
          {
            m_ListSpriteForbid[tempIndex].gameObject.SetActive(false);
          }
          tempIndex++;
        }
      }
      // Contribution, when required, takes the slot after the items and is compared against the
      // player's dance group contribution.
      if (requestContribution > 0)
      {
        if (tempIndex < m_ListItemRequest.Count && m_ListItemRequest[tempIndex] != null)
        {
          m_ListItemRequest[tempIndex].gameObject.SetActive(true);
          m_ListItemRequest[tempIndex].InitGlobItem(ItemNumerical_Type.CONTRIBUTE, (int)requestContribution);
        }
        if (tempIndex < m_ListLabelItemCount.Count && m_ListLabelItemCount[tempIndex] != null)
        {
          uint myContri = MyDanceGroupData.m_MyContribution;
          if (myContri >= requestContribution)
          {
            m_ListLabelItemCount[tempIndex].text = SystemTips.GetTipsContent("DanceGroup_ShopItemEnough", string.Empty, myContri.ToString(), requestContribution.ToString());
          }
          else
          {
            bCanExchange = false;
            m_ListLabelItemCount[tempIndex].text = SystemTips.GetTipsContent("DanceGroup_ShopItemShort", string.Empty, myContri.ToString(), requestContribution.ToString());
          }
        }
        if (tempIndex < m_ListSpriteForbid.Count && m_ListSpriteForbid[tempIndex] != null)
        {
          m_ListSpriteForbid[tempIndex].gameObject.SetActive(false);
        }
        tempIndex++;
      }
      // Slots past the last used one have their icons hidden and their forbid sprites shown.
      for (int i = tempIndex; i < m_ListItemRequest.Count; ++i)
      {
        m_ListItemRequest[i].gameObject.SetActive(false);
      }
      for (int i = tempIndex; i < m_ListSpriteForbid.Count; i++)
      {
        m_ListSpriteForbid[i].gameObject.SetActive(true);
      }
      // The tips object starts almost invisible and is tweened to full x and y scale after a 0.3 s
      // delay over 0.5 s, with easeOutBack overshooting before it settles. ClearExchangeDetial
      // shrinks it again, so the next init replays the pop.
      m_GoTips.transform.localScale = new Vector3(0.001f, 0.001f, 1);
      Hashtable args = new Hashtable();
      args["delay"] = 0.3f;
      args["time"] = 0.5f;
      args["easetype"] = iTween.EaseType.easeOutBack;
      args["x"] = 1;
      args["y"] = 1;
      iTween.ScaleTo(m_GoTips, args);
      // An owned offer disables the button even when every requirement is met.
      if (exchangeInfo.m_nAlreadyHave)
      {
        bCanExchange = false;
      }
      m_BtnExchange.isEnabled = bCanExchange;
    }

    /// <summary>
    /// Resets the panel to empty: no intro text, button disabled, and all slots and forbid sprites
    /// hidden.
    /// </summary>
    public void ClearExchangeDetial()
    {
      m_LabelItemInfo.text = string.Empty;
      m_BtnExchange.isEnabled = false;
      m_ItemExchange.gameObject.SetActive(false);
      for (int i = 0; i < m_ListItemRequest.Count; ++i)
      {
        m_ListItemRequest[i].gameObject.SetActive(false);
      }
      for (int i = 0; i < m_ListSpriteForbid.Count; i++)
      {
        m_ListSpriteForbid[i].gameObject.SetActive(false);
      }
      m_GoTips.transform.localScale = new Vector3(0.001f, 0.001f, 1);
    }

    /// <summary>
    /// Fills one currency slot: the icon comes from the init method matching the type, and the
    /// have/need label from the player's Pt, PtBind or Money. Owned defaults to 0 when there is no
    /// player, so the slot then shows as short. Unlike item slots, this never changes the button
    /// state.
    /// </summary>
    private void InitExchangeMoney(Money_Type type, uint count, int tempIndex)
    {
      if (tempIndex < m_ListItemRequest.Count && m_ListItemRequest[tempIndex] != null)
      {
        m_ListItemRequest[tempIndex].gameObject.SetActive(true);
        if (type == Money_Type.MB)
        {
          m_ListItemRequest[tempIndex].InitMcoin((int)count);
        }
        else if (type == Money_Type.MBbind)
        {
          m_ListItemRequest[tempIndex].InitMbindcoin((int)count);
        }
        else if (type == Money_Type.GoldCoin)
        {
          m_ListItemRequest[tempIndex].InitMoney((int)count);
        }
      }
      if (tempIndex < m_ListLabelItemCount.Count && m_ListLabelItemCount[tempIndex] != null)
      {
        uint ownedMoney = 0;
        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        if (mainPlayer != null && mainPlayer.RoleAttr != null)
        {
          if (type == Money_Type.MB)
          {
            ownedMoney = mainPlayer.RoleAttr.Pt;
          }
          else if (type == Money_Type.MBbind)
          {
            ownedMoney = mainPlayer.RoleAttr.PtBind;
          }
          else if (type == Money_Type.GoldCoin)
          {
            ownedMoney = mainPlayer.RoleAttr.Money;
          }
        }

        if (ownedMoney >= count)
        {
          m_ListLabelItemCount[tempIndex].text = SystemTips.GetTipsContent("DanceGroup_ShopItemEnough", string.Empty, ownedMoney.ToString(), count.ToString());
        }
        else
        {
          m_ListLabelItemCount[tempIndex].text = SystemTips.GetTipsContent("DanceGroup_ShopItemShort", string.Empty, ownedMoney.ToString(), count.ToString());
        }
      }
      if (tempIndex < m_ListSpriteForbid.Count && m_ListSpriteForbid[tempIndex] != null)
      {
        m_ListSpriteForbid[tempIndex].gameObject.SetActive(false);
      }
    }

    void OnClickCloseBtn()
    {
      // Advances the lantern guide only when the guide is running and the component is set.
      if (LanternData.IsLanternMallGuide && m_LanternMallGuide != null)
      {
        m_LanternMallGuide.FinishGuide(LanternMallGuideStep.ExchageBack);
      }
      if (m_OnCloseCB != null)
      {
        m_OnCloseCB();
      }

      // The callback runs first, while the panel still holds the current offer.
      ClearExchangeDetial();
      gameObject.SetActive(false);
    }

    void OnClickExchangeBtn()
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

    /// <summary>
    /// If a requested item is currently equipped, only an OK box with that warning is shown and no
    /// exchange follows. Otherwise a yes/no box lists the cost, and yes continues to CheckMoney.
    /// </summary>
    void ExchangePoint()
    {
      if (m_ExchangeInfo != null)
      {
        string tips = GetItemEquipTips(m_ExchangeInfo.m_ListRequestItem);
        if (!string.IsNullOrEmpty(tips))
        {
          TipsBoxMgr.ShowOKTipsBox(tips);
        }
        else
        {
          // tips is null or empty at this point, so this only sets it to the cost summary.
          tips += GlobalFunc.GetExchangeTips(m_ExchangeInfo.m_ListRequestItem, m_ExchangeInfo.m_nGoldCoin, m_ExchangeInfo.m_nMBCount, m_ExchangeInfo.m_nBindMBCount, true);
          TipsBoxMgr.ShowYesNoTipsBox(tips, CheckMoney);
        }
      }
      else
      {
        Debug.LogError("DanceGroup_ShopExchangeDetial ExchangePoint m_ExchangeInfo is null.");
      }
    }

    /// <summary>
    /// Returns the warning for the first requested item whose clothing slot currently holds an
    /// equip of the same item id, or null when none does.
    /// </summary>
    string GetItemEquipTips(List<RewardItemElem> itemList)
    {
      string tips = null;
      CItemInfo itemInfo = null;
      for (int i = 0; i < itemList.Count; ++i)
      {
        RewardItemElem item = itemList[i];
        if (item != null)
        {
          itemInfo = ItemDataMgr.GetByID(item.m_nItemID);
          if (itemInfo != null)
          {
            PlayerBase mainPlayer = CommonLogicData.MainPlayer;
            if (mainPlayer != null && mainPlayer.RoleItem != null)
            {
              // The item's cloth position selects which equip slot to inspect.
              PrideLor.Client.Network.Item.CEquipItem equipItem = mainPlayer.RoleItem.GetCurrentEquip((ItemCloth_Type)itemInfo.GetClothPos());
              if (equipItem != null && equipItem.ItemInfo != null && equipItem.ItemInfo.m_nType == item.m_nItemID)
              {
                tips = SystemTips.GetTipsContent("DanceGroup_ShopEquipItem", string.Empty, itemInfo.m_strName);
                break;
              }
            }
          }
        }
      }
      return tips;
    }

    /// <summary>
    /// Sends the exchange request for the mall type set at init; any other mall type sends nothing.
    /// Only the star show request also starts waiting for its reply message.
    /// </summary>
    void DoExchange(object ob)
    {
      if (m_CurMallType == MallType.DanceGroupMall)
      {
        GameMsg_C2S_DanceGroupShopExchange msg = new GameMsg_C2S_DanceGroupShopExchange();
        msg.m_nIndex = m_nExchangeIndex;
        NetworkMgr.SendMsg(msg);
      }
      else if (m_CurMallType == MallType.LanternMall)
      {
        GameMsg_C2S_ExchangeLanternItem msg = new GameMsg_C2S_ExchangeLanternItem();
        msg.m_nIndex = m_nExchangeIndex;
        NetworkMgr.SendMsg(msg);
      }
      else if (m_CurMallType == MallType.StarShow)
      {
        GameMsg_C2S_StarShow_ExchangeItem msg = new GameMsg_C2S_StarShow_ExchangeItem();
        msg.m_nIndex = m_nExchangeIndex;
        NetworkMgr.SendMsg(msg);
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_StarShow_ExchangeItemRes);
      }
    }

    /// <summary>
    /// Builds the price and the player's balances in the same argument order (MB, gold, bound MB)
    /// and passes RequestRecharge and DoExchange to PayUtility as its two outcomes. Nothing happens
    /// without a main player.
    /// </summary>
    void CheckMoney()
    {
      PlayerBase mainPlayer = CommonLogicData.MainPlayer;
      if (mainPlayer != null && mainPlayer.RoleAttr != null)
      {
        PayInfo toPay = new PayInfo(m_ExchangeInfo.m_nMBCount, m_ExchangeInfo.m_nGoldCoin, m_ExchangeInfo.m_nBindMBCount);
        PayInfo ownerPay = new PayInfo(mainPlayer.RoleAttr.Pt, mainPlayer.RoleAttr.Money, mainPlayer.RoleAttr.PtBind);
        PayUtility.OnPayOff(toPay, ownerPay, RequestRecharge, DoExchange);
      }
    }

    /// <summary>
    /// When recharge is enabled by both the function switch and the system setting, this offers a
    /// recharge box whose yes runs DoRecharge. Otherwise it only shows a not-enough-money notice.
    /// </summary>
    void RequestRecharge()
    {
      string contentStr = string.Empty;
      if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge) && SystemSetting.IsOpenCharge())
      {
        contentStr = SystemTips.GetTipsContent("DanceGroupShop_NotEnoughMB");
        string strRecharge = SystemTips.GetTipsContent("Goods_Recharge");
        TipsBoxMgr.ShowYesNoTipsBox(contentStr, strRecharge, DoRecharge);
      }
      else
      {
        contentStr = SystemTips.GetTipsContent("DanceGroupShop_NotEnoughMoney");
        TipsBoxMgr.ShowOKTipsBox(contentStr);
      }
    }

    void DoRecharge()
    {
      MainLogic.RequestRecharge();
    }
  }
