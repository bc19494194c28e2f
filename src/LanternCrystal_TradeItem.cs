/*
 * Drives one cell of the crystal purchase list. OnCellShow fills the icon, the crystal amount, and
 * the normal and VIP prices from a LanternCrystalTradeInfo, and keeps that object and its trade
 * index. Clicking buy picks the VIP price while LanternData.RemainVipTradeCount is above zero,
 * otherwise the normal price, and asks for a yes/no confirmation. On yes, the price, the player's
 * attributes, RequestRecharge and DoConfirm go to PayUtility.CheckMoney for the currency
 * LanternData.m_CrystallTradeMoneyType. DoConfirm sends the buy request using the stored trade
 * index.
 */
using System.Collections.Generic;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Network.SystemSetting;
using UnityEngine;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Logic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Logic.Guide;

public class LanternCrystal_TradeItem : MonoBehaviour
{
    [SerializeField]
    private UISprite m_TradeIcon;
    [SerializeField]
    private UILabel m_TradeDetial;
    [SerializeField]
    private UILabel m_TradePrice;
    [SerializeField]
    private UILabel m_TradeVipPrice;
    [SerializeField]
    private UIDragPanelContents m_DragContent;
    [SerializeField]
    private UISprite m_TradePriceType;
    [SerializeField]
    private UISprite m_TradeVipPriceType;

    /// <summary>
    /// Copied from the applied info. DoConfirm sends this value, and OnCellShow compares against it
    /// to detect a changed entry.
    /// </summary>
    private byte m_TradeIndex;
    /// <summary>
    /// Null until the first successful SetTradeInfo. OnClickBuyBtn does nothing while it is null.
    /// </summary>
    private LanternCrystalTradeInfo m_TradeInfo = null;

    #region "控件数逻辑"
    private void SetTradeInfo(LanternCrystalTradeInfo info)
    {
        // A null info only logs, so the cell keeps whatever it showed before.
        if (info == null)
        {
            Debug.Log("Set Trade Info Error: info is null:");
            return;
        }

        m_TradeIcon.spriteName = info.m_IconName;
        // The scale is derived from the atlas and sprite name, so it must run after spriteName is
        // assigned.
        m_TradeIcon.cachedTransform.localScale = GlobalFunc.SpriteScale(m_TradeIcon.atlas, m_TradeIcon.spriteName);
        // Counts of zero or more go through the tip template and -1 shows "Max". Any other
        // negative count leaves the previous detail text in place.
        if (info.m_CrystalCount >= 0)
        {


            m_TradeDetial.text =SystemTips.GetTipsContent("LanternCrystal_Crystal",
                new string[]{ string.Empty, info.m_CrystalCount.ToString()});
        }
        else if (info.m_CrystalCount == -1)
        {
            m_TradeDetial.text ="Max" ;
        }

        m_TradePrice.text = info.m_Price.ToString();
        m_TradeVipPrice.text = info.m_VipPrice.ToString();
        m_TradeIndex = info.m_TradeIndex;

        // Both price icons use the same sprite because one currency type from LanternData covers
        // the normal and VIP prices.
        m_TradePriceType.spriteName = GetMoneySpriteName();
        m_TradeVipPriceType.spriteName = GetMoneySpriteName();

        m_TradeInfo = info;
    }

    private void OnCellCreate(List<object> attachData)
    {
        // In LanternCrystal_TradeList.Awake the drag panel is the second object attached to the
        // grid, after the control, which is why index 1 is read here.
        UIDraggablePanel panel = (UIDraggablePanel)attachData[1];
        m_DragContent.draggablePanel = panel;
    }


    private void OnCellAdd()
    {
        GlobalFunc.SetFont(gameObject);
    }

    private void OnCellShow(object refreshData)
    {
        LanternCrystalTradeInfo info = (LanternCrystalTradeInfo)refreshData;
        if (info != null)
        {
            // Redraws only for a different info object or a changed trade index. For example, a
            // recycled cell handed a new entry redraws, while showing the same entry again does
            // nothing.
            if (m_TradeInfo == null || (m_TradeInfo != info || m_TradeIndex != info.m_TradeIndex))
            {
                SetTradeInfo(info);
            }
        }
    }
    #endregion

    /// <summary>
    /// 购买星星
    /// </summary>
    private void OnClickBuyBtn()
    {
        GlobalFunc.SendUmengEventName("mofa_sd_pay_tili");
        if (m_TradeInfo != null)
        {
            // For example, with RemainVipTradeCount at 2 the prompt quotes m_VipPrice, and at 0 it
            // quotes m_Price.
            uint price = LanternData.RemainVipTradeCount >0 ? m_TradeInfo.m_VipPrice:m_TradeInfo.m_Price;
            string tipStr =SystemTips.GetTipsContent("LanternCrystal_BuyCrystal"
                , new string[] { string.Empty, price.ToString(), GetMoneyName(), m_TradeInfo.m_CrystalCount.ToString() });
            // DoBuyCrystal runs only if the player answers yes.
            TipsBoxMgr.ShowYesNoTipsBox(tipStr,DoBuyCrystal);
        }
    }

    private void DoBuyCrystal()
    {
        // The price is worked out again at confirm time, so any change to the VIP count after the
        // click is reflected in the checked amount.
        uint money = LanternData.RemainVipTradeCount > 0 ? m_TradeInfo.m_VipPrice : m_TradeInfo.m_Price;
        PlayerBase player = CommonLogicData.MainPlayer;
        // Without a main player or role attributes, the purchase silently stops here.
        if (player != null && player.RoleAttr != null)
        {
            PayUtility.CheckMoney(LanternData.m_CrystallTradeMoneyType, player.RoleAttr, money,new PrideLor.Client.Common.Callback(RequestRecharge), DoConfirm, "Ceremony_NotEnoughMBbind","Ceremony_NotEnoughGlodCoin");
                
        }
    }

    private void DoConfirm()
    {
        NetworkMgr.SendMsg(new GameMsg_C2S_RequestBuyCrystal() {
            m_TradeIndex = m_TradeIndex
        });
    }

    private string GetMoneyName() {
        Money_Type type = (Money_Type)LanternData.m_CrystallTradeMoneyType;
        return SystemTips.GetTipsContent(CommonFunc.GetMoneyName(type));
    }

    private string GetMoneySpriteName() {
        string spriteName = null;
        Money_Type type = (Money_Type)LanternData.m_CrystallTradeMoneyType;
        spriteName = CommonFunc.GetMallCoinSpriteName(type);
        return spriteName;
    }

    private void RequestRecharge()
    {
        string MsgStr = string.Empty;
        //资源不足充值
		//首先判断充值是否开放
		if(SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge) && SystemSetting.IsOpenCharge())
        {
            MsgStr = SystemTips.GetTipsContent("Ceremony_NotEnoughMB");
            string yesStr =SystemTips.GetTipsContent("Goods_Recharge");
			
			TipsBoxMgr.ShowYesNoTipsBox(MsgStr,yesStr,DoRecharge);
        }
        else
        {
            MsgStr = SystemTips.GetTipsContent("Ceremony_NotEnoughMoney");
			
			TipsBoxMgr.ShowOKTipsBox(MsgStr);
        }  
    }
    /// <summary>
    /// 跳转充值界面.
    /// </summary>
    private void DoRecharge()
    {
		#region ------是MB不足充值功能------
        MainLogic.RequestRecharge();
		#endregion
    }
}
