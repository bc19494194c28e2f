/*
 * Runs the VIP card panel, which shows the selected card with how many the player holds, a
 * dropdown of the other cards, and a confirm path that either uses a held card or buys one.
 * Confirm sends a use-item request when the player holds the selected card. Otherwise NeedBuyVip
 * prices the card from loaded mall data, or asks the server for it and continues in
 * OnGetVipGoodsResult. A yes/no box then leads through RequestBuyVip and PayOff to OnBuyGoods.
 * Server replies reach three handlers registered in Start, and m_bIsBuyVip, reset by ShowUI and
 * set by OnBuyGoods, decides whether a VIP update shows the success box.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.VIP;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Logic.Loading;

public class VIPUI_BuyCard : NetMonoBehaviour
{
    [SerializeField]
    private VIPUI_Control m_UIVIPCtrl;
    [SerializeField]
    private UIDraggablePanel m_DropdownPanel;
    [SerializeField]
    private UISimpleGrid m_DropdownGrid;
    [SerializeField]
    private GameObject m_VIPCardItemPrefab;
    [SerializeField]
    private UILabel m_lblShowText;
    [SerializeField]
    private UILabel m_lblTitleText;

    [SerializeField]
    private PlayMakerFSM m_FSMCard;

    /// <summary>
    /// Index into m_listCardID of the card shown in the main label, while the other cards fill the
    /// dropdown; every ID lookup here uses it, so it must stay within 0..Count-1.
    /// </summary>
    private int m_nSelectIndex = 0;
    /// <summary>
    /// Card item IDs in dropdown order, filled once by InitWnd; each dropdown row carries its
    /// position in this list back through OnChangeItem.
    /// </summary>
    private List<uint> m_listCardID = new List<uint>();
    /// <summary>
    /// Pool of dropdown rows, reused by position across refreshes so reselecting or reopening does
    /// not instantiate new rows.
    /// </summary>
    private List<VIPUI_CardItem> m_listCardItem = new List<VIPUI_CardItem>();
    private bool m_bInited = false;

    /// <summary>
    /// OnBuyGoods sets this after sending a purchase, so a later OnUpdateVIPInfo does not show a
    /// second success box beside the one from OnGetBuyVipResult; OnUpdateVIPInfo also sets it after
    /// its own box, so it shows at most one box per opening.
    /// </summary>
    private bool m_bIsBuyVip = false;
    
	void Start()
    {
        // Registered once at Start; each handler reads the current m_nSelectIndex and title label
        // when its reply arrives.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateVIPInfo, OnUpdateVIPInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestBuyVipRes, OnGetBuyVipResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_GETSOMEGOODSRESULT, OnGetVipGoodsResult);

        GlobalFunc.SetFont(gameObject);
    }

    public void ShowUI(bool bShow)
    {
        gameObject.SetActive(bShow);
        if (bShow)
        {
            InitWnd();
        }
        else
        {
            OnHideUI();
        }

        // The purchase flag is reset on both show and hide, so each opening starts with no
        // purchase pending.
        m_bIsBuyVip = false;
    }

    private void InitWnd()
    {
        if (!m_bInited)
        {
            // The four card IDs are added only on the first InitWnd, guarded by m_bInited, so
            // repeated openings do not duplicate them.
            m_listCardID.Add(31005);
            m_listCardID.Add(31006);
            m_listCardID.Add(31007);
            m_listCardID.Add(31008);

            m_bInited = true;
        }

        // Title and card texts are rebuilt on every opening from the current VIPInfo and
        // inventory.
        RefreshTitleLabel();
        RefreshCardItem();
    }

    private void RefreshTitleLabel()
    {
        CVIPInfo VIPInfo = VIPData.Instance.VIPInfo;
        if (VIPInfo != null)
        {
            // A level above zero selects the renewal wording; this title text is later inserted
            // into the purchase and success tips.
            if (VIPInfo.m_nLevel > 0)
            {
                m_lblTitleText.text = SystemTips.GetTipsContent("VIP_BuyVIP_Renewal");
            }
            else
            {
                m_lblTitleText.text = SystemTips.GetTipsContent("VIP_BuyVIP_New");
            }
        }
        else
        {
            Debug.LogError("VIPInfo can not be null,please check it.");
        }
    }

    private void RefreshCardItem()
    {
        // The main label shows the selected card's name and the player's total count of that item.
        CItemInfo info = PrideLor.Client.Data.StaticData.ItemDataMgr.GetByID(m_listCardID[m_nSelectIndex]);
        if (info != null)
        {
            PlayerBase player = CommonLogicData.MainPlayer;
            if (player != null && player.RoleItem != null)
            {
                uint nCount = player.RoleItem.GetAllItemTotalCount(m_listCardID[m_nSelectIndex]);
                m_lblShowText.text = SystemTips.GetTipsContent("VIP_CardItemInfo", new string[] { string.Empty, info.m_strName, nCount.ToString()});
            }
            else
            {
                Debug.LogError("MainPlayer or RoleItem can not be null, please check it.");
            }
        }
        else
        {
            Debug.LogError("Can not find item, itemId: " + m_listCardID[m_nSelectIndex]);
        }

        // Rows are filled in list order, skipping the selected card, so row positions stay packed:
        // with four IDs and selection 2, rows 0, 1 and 2 get list indices 0, 1 and 3. Each row
        // keeps i rather than its row position, so a click selects the right card.
        int nOffsetY = 0;
        for (int i = 0; i < m_listCardID.Count; ++i)
        {
            if (i == m_nSelectIndex)
            {
                continue;
            }

            VIPUI_CardItem cardItem = CreateVIPCardItem(nOffsetY);
            if (cardItem != null)
            {
                cardItem.SetItemInfo(i, m_listCardID[i], this);
            }
            else
            {
                Debug.LogError("Can not create a vip card item.");
            }

            ++nOffsetY;
        }
		
        // Resets the scroll panel after the rows are refilled.
        m_DropdownPanel.ResetPosition();
    }

    /// <summary>
    /// Returns the pooled row at nIndex, or instantiates the prefab and appends it; rows are
    /// requested with indices rising from 0, so a new row lands at nIndex, and with four cards at
    /// most three rows exist.
    /// </summary>
    private VIPUI_CardItem CreateVIPCardItem(int nIndex)
    {
        if (nIndex < 0)
        {
            return null;
        }

        if (nIndex < m_listCardItem.Count)
        {
            return m_listCardItem[nIndex];
        }

        VIPUI_CardItem cardItem = null;
        GameObject itemCard = GameObject.Instantiate(m_VIPCardItemPrefab, m_VIPCardItemPrefab.transform.position, m_VIPCardItemPrefab.transform.rotation) as GameObject;
        if (itemCard != null)
        {
            cardItem = itemCard.GetComponent<VIPUI_CardItem>();
            if (cardItem != null)
            {
                m_DropdownGrid.AddItemToGrid(itemCard);
                m_listCardItem.Add(cardItem);

                GlobalFunc.SetFont(itemCard);
            }
            else
            {
                // An instance without the row component is destroyed and null is returned, leaving
                // the pool unchanged.
                GameObject.Destroy(itemCard);
            }
        }

        return cardItem;
    }

    private void OnConfirmClick(GameObject obj)
    {
        PlayerBase player = CommonLogicData.MainPlayer;
		if (player == null) {
			
			Debug.LogError("VIPUI_BuyCard OnConfirmClick, PlayerBase can ont be null.");
			return;
		}
		
        // A held card of the selected type is consumed directly; otherwise the flow switches to
        // buying one.
        CItemBase item = player.RoleItem.GetItemByType(m_listCardID[m_nSelectIndex]);
		if (item != null) {

			// Uses exactly one card from the stack found at its column and slot.
			GameMsg_C2S_UseMutipleItem msg = new GameMsg_C2S_UseMutipleItem() {
				nColumn = item.m_nColumn,
				nIndex = item.m_nIndex,
				nItemId = item.m_ItemInfo.m_nType,
				nCount = 1
			};
			
			NetworkMgr.SendMsg(msg);
			
			// Waits for either the failure reply or the success reply to the use request.
			MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_UseItemFailed, GameMsgType.MSG_S2C_UseMutipleItemSuc);
		} else {

			NeedBuyVip();
		}      
    }

    private void OnUpdateVIPInfo(GameMsgBase msg)
    {
        // Clears the VIP window's PreWndID on every VIP update, before the flag check.
        m_UIVIPCtrl.DoNotReturnLastUI();

        // Only the first update in an opening with no purchase sent shows the success box, for
        // example after using a held card; its OK button hides the panel.
        if (!m_bIsBuyVip)
        {
            CVIPInfo info = VIPData.Instance.VIPInfo;
            // The expiry is shown on a 24-hour clock, like the countdown in VIPUI_Control.
            System.DateTime dt = PrideLor.Client.Common.CommonFunc.GetDateTimeByInt64From1970(info.m_nExpiredTime);

            string strTips = SystemTips.GetTipsContent("VIP_BuyVIP_Success", new string[4] { string.Empty, m_lblTitleText.text, info.m_nLevel.ToString(), dt.ToString("yyyy-MM-dd HH:mm") });
            TipsBoxMgr.ShowOKTipsBox(strTips, delegate { HideUIOnly(); });
            m_bIsBuyVip = true;
        }
    }

    private void OnGetBuyVipResult(GameMsgBase msg)
    {
        GameMsg_S2C_RequestBuyVipRes resMsg = msg as GameMsg_S2C_RequestBuyVipRes;
        if (resMsg != null)
        {
            // Error type 0 is success, whose box shows the title, the new level and the expiry,
            // and whose OK hides the panel; any other value uses m_strErrorTips as a tips key,
            // with the title text as its argument.
            if (resMsg.m_nErrorType == 0)
            {
                m_UIVIPCtrl.DoNotReturnLastUI();

                CVIPInfo info = VIPData.Instance.VIPInfo;
                System.DateTime dt = PrideLor.Client.Common.CommonFunc.GetDateTimeByInt64From1970(info.m_nExpiredTime);

                string strTips = SystemTips.GetTipsContent("VIP_BuyVIP_Success", new string[4] { string.Empty, m_lblTitleText.text, info.m_nLevel.ToString(), dt.ToString("yyyy-MM-dd HH:mm") });
                TipsBoxMgr.ShowOKTipsBox(strTips, delegate { HideUIOnly(); });
            }
            else
            {
                string strTip = SystemTips.GetTipsContent(resMsg.m_strErrorTips, new string[] { string.Empty, m_lblTitleText.text });
                TipsBoxMgr.ShowOKTipsBox(strTip);
            }
        }
    }

    private void OnGetVipGoodsResult(GameMsgBase msg)
    {
        MallGood mallGood = null;

        GameMsg_S2C_MallSomeGoodsResult aMsg = msg as GameMsg_S2C_MallSomeGoodsResult;
        if (aMsg != null)
        {
            // Only the first entry of the goods map is used; the loop breaks after one read.
            foreach (uint key in aMsg.aGoodMap.Keys)
            {
                mallGood = aMsg.aGoodMap[key] as MallGood;
                break;
            }

            if (mallGood != null) 
            {
                // Goods without item info get it from static item data, and validity is checked
                // again; if they are still invalid, nothing is shown.
                if (!mallGood.IsValid())
                {
                    CItemInfo info = PrideLor.Client.Data.StaticData.ItemDataMgr.GetByID(mallGood.m_nType);
                    if (info != null)
                    {
                        mallGood.m_ItemInfo = info;
                    }
                }

                if (mallGood.IsValid()) 
                {
                    string  strTips = SystemTips.GetTipsContent("VIP_BuyVIP_Tips",new string[4]{string.Empty, mallGood.m_ItemInfo.m_strName, mallGood.ShowPrice.ToString(), m_lblTitleText.text});
                    // The price object becomes the yes-callback argument, and RequestBuyVip
                    // continues only when it is a CartUnit.GoodsPrice.
                    TipsBoxMgr.ShowYesNoTipsBox(strTips, RequestBuyVip, mallGood.ShowPrice);
                }
            } 
            else
            {
                Debug.LogError("No VIP Card In Mall Data !");
            }
        }
    }

    private void NeedBuyVip()
    {
        // Set when the card's mall entry is not available locally; the server is then asked, and
        // the prompt appears later in OnGetVipGoodsResult.
        bool bNeedReqEEquipMentInfo = false;
        if (MallGoodsData.IsGoodsLoaded)
        {
            MallGood mallGood = MallGoodsData.GetMallGoods(m_listCardID[m_nSelectIndex]);
            if (mallGood != null)
            {
                // The computed price is both shown in the prompt and handed to RequestBuyVip when
                // Yes is chosen.
                CartUnit.GoodsPrice actualGP = GetActualGP(mallGood);
                string strTips = SystemTips.GetTipsContent("VIP_BuyVIP_Tips", new string[4] { string.Empty, mallGood.m_ItemInfo.m_strName, GetMallPriceTxt(actualGP), m_lblTitleText.text });

                TipsBoxMgr.ShowYesNoTipsBox(strTips, RequestBuyVip, actualGP);
            }
            else
            {
                bNeedReqEEquipMentInfo = true;
            }
        }
        else
        {
            bNeedReqEEquipMentInfo = true;
        }

        if (bNeedReqEEquipMentInfo)
        {
            RequestVipItemMallData();
        }
    }
    
    /// <summary>
    /// Splits the list price by the good's payment mode into three price slots, in the slot order
    /// PayOff uses for the player's balance. Rebate modes scale the price by m_nDiscount percent
    /// and set the fourth constructor flag. An unknown mode logs an error and returns null.
    /// </summary>
    private CartUnit.GoodsPrice GetActualGP(MallGood mallGoods)
    {
        CartUnit.GoodsPrice result = null;
        uint totalPriceM = mallGoods.m_nPrice;
        uint priceM = totalPriceM;
        uint priceG = totalPriceM;
        uint nVoucherDiscountGP = mallGoods.m_nUseChangePercent;
        uint nRaffleDiscountM = mallGoods.m_nDiscount;

        if (MallUtil.IsCoupon(mallGoods))
        {
            // In the coupon split, the m_nUseChangePercent share goes to the second slot and the
            // rest to the third: price 100 at 30 percent gives priceG 30 and priceM 70, with the
            // float product truncated by the cast.
            priceG = (uint)(priceM * nVoucherDiscountGP / 100f);
            priceM -= priceG;

            // A zero share is replaced by uint.MaxValue in the second slot, so 0 percent on price
            // 100 gives (0, uint.MaxValue, 100).
            if (priceG == 0)
            {
                priceG = uint.MaxValue;
            }

            result = new CartUnit.GoodsPrice(0, priceG, priceM);
        }
        // 假如只能用M币
        else if (MallUtil.IsOnlyM(mallGoods))
        {
            if (MallUtil.IsRebate(mallGoods))
            {
                // Rebate example: price 200 at 80 percent gives 160, truncated by the cast.
                priceM = (uint)(priceM * nRaffleDiscountM / 100f);
                result = new CartUnit.GoodsPrice(priceM, 0, 0, true);
            }
            else
            {
                result = new CartUnit.GoodsPrice(priceM, 0, 0);
            }
        }
        else if (MallUtil.CanUseAllGoldCoin(mallGoods))
        {
            if (MallUtil.IsRebate(mallGoods))
            {
                priceM = (uint)(priceM * nRaffleDiscountM / 100f);
                result = new CartUnit.GoodsPrice(0, priceM, 0, true);
            }
            else
            {
                result = new CartUnit.GoodsPrice(0, priceM, 0);
            }
        }
        else if (MallUtil.CanUseAllMBbind(mallGoods))
        {
            if (MallUtil.IsRebate(mallGoods))
            {
                priceM = (uint)(priceM * nRaffleDiscountM / 100f);
                result = new CartUnit.GoodsPrice(0, 0, priceM, true);
            }
            else
            {
                result = new CartUnit.GoodsPrice(0, 0, priceM);
            }
        }
        else
        {
            Debug.LogError("UnKnown pay type in cartUnit,MallGood id=" + mallGoods.m_nType);
        }

        return result;
    }

    /// <summary>
    /// Joins the non-zero amounts in the order M, bound, gold, each followed by its currency word;
    /// a gold-only price of 160 yields 160 plus the Goods_Gold text, and an all-zero price yields
    /// an empty string.
    /// </summary>
    string GetMallPriceTxt(CartUnit.GoodsPrice actualGP)
    {
        string strText = string.Empty;

        if (actualGP.PriceM > 0)
        {
            strText += actualGP.PriceM + SystemTips.GetTipsContent("Goods_Mcoin");
        }

        if (actualGP.PriceMbind > 0)
        {
            strText += actualGP.PriceMbind + SystemTips.GetTipsContent("Goods_MbindCoin");
        }

        if (actualGP.PriceG > 0)
        {
            strText += actualGP.PriceG + SystemTips.GetTipsContent("Goods_Gold");
        }

        return strText;
    }

    private void RequestBuyVip(object ob)
    {
        PlayerBase player = CommonLogicData.MainPlayer;
		if (player == null) {
			
			Debug.LogError("VIPUI_BuyCard RequestBuyVip, PlayerBase can ont be null.");
			return;
		}
		
        // The yes-callback argument must be a GoodsPrice; anything else, or a missing RoleAttr,
        // ends here without a message.
        CartUnit.GoodsPrice shoppingGoodsPrice = ob as CartUnit.GoodsPrice;
        if(shoppingGoodsPrice != null && player != null && player.RoleAttr!=null)
        {
            PayOff(shoppingGoodsPrice);
        }
    }

    private void PayOff(CartUnit.GoodsPrice goodsPrice)
    {
        PlayerBase player = CommonLogicData.MainPlayer;
		if (player == null) {
			
			Debug.LogError("VIPUI_BuyCard PayOff, PlayerBase can ont be null.");
			return;
		}
		
        // The player's balance is packed into the same three slots as the goods price, so the two
        // line up slot for slot.
        CartUnit.GoodsPrice playerPrice = new CartUnit.GoodsPrice(player.RoleAttr.Pt, player.RoleAttr.Money, player.RoleAttr.PtBind);
        // PayUtility.OnPayOff receives QueryWhetherNeedCharge and OnBuyGoods as its two callbacks.
        PayUtility.OnPayOff(goodsPrice, playerPrice, QueryWhetherNeedCharge, OnBuyGoods);
    }

    private void QueryWhetherNeedCharge()
    {
        string strMsgTips = string.Empty;
        strMsgTips = SystemTips.GetTipsContent("VIP_BuyVIP_NotEnoughMoney");
        string strMsgCaption = SystemTips.GetTipsContent("Goods_Recharge");
        // Choosing Yes on this box starts a recharge through MainLogic.
        TipsBoxMgr.ShowYesNoTipsBox(strMsgTips, strMsgCaption, RequestRecharge);
    }

    private void OnBuyGoods(object o)
    {
        // The purchase request carries the selected card ID; setting the flag makes any later
        // OnUpdateVIPInfo in this opening skip its box, so only OnGetBuyVipResult reports the
        // purchase.
        NetworkMgr.SendMsg(new GameMsg_C2S_RequestBuyVip() { m_nVipCardID = m_listCardID[m_nSelectIndex] });
        m_bIsBuyVip = true;
    }

    private void RequestRecharge()
    {
        MainLogic.RequestRecharge();
    }

    private void RequestVipItemMallData()
    {
        // Asks the mall for the selected card alone and waits for the goods reply, which
        // OnGetVipGoodsResult handles.
        MallUtil.RequestSomeGoods(new List<uint> { m_listCardID[m_nSelectIndex] });
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_MALL_GETSOMEGOODSRESULT);
    }

    private void OpenMallCart()
    {
        // Opens the special mall cart with the selected card, then hides this panel.
        CartControl.CallMallCart(CartControl.CartType.Special, new List<uint> { m_listCardID[m_nSelectIndex] });
        ShowUI(false);
    }

    private void HideUIOnly()
    {
        ShowUI(false);
    }

    private void OnCancelClick(GameObject obj)
    {
        ShowUI(false);
    }

    private void OnHideUI()
    {
        HideCardList();
    }

    /// <summary>
    /// A dropdown row calls this with its list index; it closes the dropdown, switches the
    /// selection and rebuilds the label and rows, but leaves the title unchanged.
    /// </summary>
    public void OnChangeItem(int nIndex)
    {
        HideCardList();

        m_nSelectIndex = nIndex;
        RefreshCardItem();
    }

    private void HideCardList()
    {
        // The card list is hidden by sending the OnClick event to m_FSMCard.
        m_FSMCard.SendEvent("OnClick");
    }

    private void OnFinishPopUpEvent()
    {
    }

    private void OnFinishWithdrewEvent()
    {
    }
}
