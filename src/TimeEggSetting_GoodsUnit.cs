/*
 * Displays one mall good as a selectable cell in a gift-choosing scroll list, showing its icon,
 * name, price layout and whether it is currently chosen. OnCellCreate stores the gift controller
 * and drag panel it is given and records where the currency icons rest. OnCellShow then either
 * rebuilds the cell for a different good or only refreshes the chosen marker for the same one.
 * Icon textures load asynchronously through IconLoader with LoadIconFinish as the callback, and
 * each load is paired with a release under the same icon key, either when the good is replaced or
 * in OnDisable. Clicks are forwarded to the controller, which decides what choosing means.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Loader;
using PrideLor.Client.Network.Mall;   //MallGood
using PrideLor.Client.Logic.Tips;     //ItemInfo
using UnityEngine;

public class TimeEggSetting_GoodsUnit : MonoBehaviour
{
    [SerializeField]
    UILabel m_labelTitle = null;

    [SerializeField]
    UITexture m_iconGoods = null;

    [SerializeField]
    GameObject m_LoadingTexture = null;

    [SerializeField]
    UIDragPanelContents m_DragPanel = null;

    [SerializeField]
    GameObject m_btnBuy = null;

    [SerializeField]
    private Texture2D m_DefaultTexture = null;

    [SerializeField]
    GameObject m_iconRebate = null;

    [SerializeField]
    GameObject m_price1 = null;

    [SerializeField]
    UILabel m_labelValue1 = null;

    [SerializeField]
    GameObject m_price2 = null;

    [SerializeField]
    UILabel m_labelValue2 = null;

    [SerializeField]
    GameObject m_iconMB = null;      //米币
    
    [SerializeField]
    GameObject m_iconMoney = null;   //金币

    [SerializeField]
    GameObject m_iconBindMB = null;  //绑矿

    [SerializeField]
    GameObject m_NoRes = null;       //无法使用

    private TimeEggSettingGift_Ctrl m_GiftCtrl = null;
    /// <summary>
    /// Compared by reference in OnCellShow to tell a new good from a repeat show of the same one;
    /// cleared in OnDisable.
    /// </summary>
    private MallGood m_mallGood = null; //缓存id方便再回头者关联点击事件
    /// <summary>
    /// Icon key of the outstanding load request, kept so the matching ReleaseTexture call can be
    /// made before a different good is shown.
    /// </summary>
    private string m_AssetName = null;

    /// <summary>
    /// Resting positions are captured once in OnCellCreate. InitCoinLabel restores them before
    /// applying any offset, so the 20-unit raise of the gold icon does not pile up (20, 40, 60...)
    /// when a cell is reused.
    /// </summary>
    private Vector3 mOriIconMBPos = Vector3.zero;
    private Vector3 mOriIconMBbindPos = Vector3.zero;
    private Vector3 mOriIconGlodCoinPos = Vector3.zero;

    /// <summary>
    /// These read through m_mallGood, so they are only usable while a good is cached, between
    /// InitGoodUnit and OnDisable.
    /// </summary>
    public CItemInfo ItemInfo { get { return m_mallGood.m_ItemInfo; } }
    public MallGood GoodsData { get { return m_mallGood; } }
    public uint GoodsPrice { get { return m_mallGood.ShowPrice; } }

    /// <summary>
    /// 点击小道具显示信息
    /// </summary>
    void OnClick()
    {
        if (null != m_GiftCtrl)
        {
            m_GiftCtrl.OnChooseGift(this);
        }
    }

    void OnCellCreate(List<object> attachData)
    {
        // attachData must hold the gift controller at index 0 and the parent draggable panel at
        // index 1; another order or type throws on these casts.
        m_GiftCtrl = (TimeEggSettingGift_Ctrl)attachData[0];
        UIDraggablePanel parentPanel = (UIDraggablePanel)attachData[1];
        // Hooking the cell's drag contents to the parent panel lets a drag that starts on the cell
        // scroll the list.
        m_DragPanel.draggablePanel = parentPanel;

        mOriIconMBPos = m_iconMB.transform.localPosition;
        mOriIconMBbindPos = m_iconBindMB.transform.localPosition;
        mOriIconGlodCoinPos = m_iconMoney.transform.localPosition;
    }

    void OnCellAdd()
    {
        GlobalFunc.SetFont(gameObject);
    }

    /// <summary>
    /// 当Cell重新显示时, 刷新信息
    /// </summary>
    /// <param name="refreshData">需要显示的信息, 为MallGood结构</param>
    void OnCellShow(object refreshData)
    {
        // A null payload passes the cast and is ignored below; a payload of any other type throws
        // InvalidCastException.
        MallGood mg = (MallGood)refreshData;
        if (null != mg)
        {
            if (m_mallGood != mg)
            {
                // The previous good's icon is released before a new one is requested, so each load
                // keeps exactly one matching release.
                if (m_AssetName != null)
                {
                    IconLoader.ReleaseTexture(m_AssetName, LoadIconFinish);
                    m_AssetName = null;
                }

                InitGoodUnit(mg);
            }
            else
            {
                // The same good is being shown again, so the icon and prices stay as they are and
                // only the chosen marker is recalculated.
                RefreshItemState(mg);
            }
        }
    }

    private void EnableLoadingTexture(bool isEnable)
    {
        m_LoadingTexture.SetActive(isEnable);
    }

    /// <summary>
    /// 加载图标回调
    /// </summary>
    /// <param name="strKey"></param>
    private void LoadIconFinish(string strKey)
    {
        Texture tx = IconLoader.GetTexture(strKey);
        if (tx != null)
        {
            m_iconGoods.mainTexture = tx;
            // The scale follows the loaded texture so icons of different sizes fit the cell.
            m_iconGoods.transform.localScale = CommonFunc.GetTextureScale(tx);
        }
        else
        {
            //默认图
            SetToDefaultTimeEggGoodIcon();
            Debug.Log("TimeEggSetting_GoodsUnit LoadIconFinish, There is no texture : " + strKey);
        }
        EnableLoadingTexture(false);
    }

    /// <summary>
    /// 初始化本GoodsUnit
    /// </summary>
    /// <param name="mg"></param>
    private void InitGoodUnit(MallGood mg)
    {
        if (null != m_iconGoods)
        {
            // Stored before the async request so a later release uses the same key as the load.
            m_AssetName = mg.m_ItemInfo.m_strIcon;
            EnableLoadingTexture(true);
            IconLoader.LoadTextureAsync(mg.m_ItemInfo.m_strIcon, LoadIconFinish);

            bool isUsing = true;
            // The good is marked unusable (m_NoRes shown) only when it is clothing, the package
            // type is New and the item is not flagged as new. For example, an old cloth item under
            // a New package shows the overlay.
            if (mg != null
                && mg.m_ItemInfo != null
                && mg.m_ItemInfo.IsCloth()
                && CommonValue.s_PackageType == Package_Type.New
                && !mg.m_ItemInfo.m_bIsNew)
            {
                isUsing = false;
            }

            if (m_NoRes != null)
            {
                m_NoRes.SetActive(!isUsing);
            }
        }

        m_mallGood = mg;   //更换缓存商品
        // The chosen state is refreshed first; InitCoinLabel returns early on null, so m_mallGood
        // must already be set when it runs.
        RefreshItemState(m_mallGood);
        InitCoinLabel();
    }

    private void OnDisable()
    {
        // Resetting to the default texture first means a reused cell never shows the previous
        // good's icon while the next one loads.
        SetToDefaultTimeEggGoodIcon();
        if (m_mallGood != null)
        {
            //释放图片引用
            IconLoader.ReleaseTexture(m_mallGood.m_ItemInfo.m_strIcon, LoadIconFinish);
        }
        else if (m_AssetName != null)
        {
            IconLoader.ReleaseTexture(m_AssetName, LoadIconFinish);
        }
        m_mallGood = null;
        m_AssetName = null;
    }

    /**
     * 买购买状态信息
     *
     */
    private void RefreshItemState(MallGood goodsData)
    {
        bool isChoose = false;
        // Without a controller or a good the buy button stays hidden; otherwise it shows only when
        // the controller reports this good's type as chosen.
        if (goodsData != null && null != m_GiftCtrl)
        {
            //获取是否已选称赞品
            isChoose = m_GiftCtrl.IsChooseGoods(goodsData.m_nType);
        }

        m_btnBuy.SetActive(isChoose);
    }

    private void InitCoinLabel()
    {
        Vector3 glodCoinOffset = new Vector3(0f, 20, 0f);

        if (null == m_mallGood)
        {
            return;
        }

        m_labelTitle.text = ItemInfo.m_strName;

        // Every currency icon and price line is first hidden and moved back to its resting
        // position, so each branch below only turns on what it needs.
        m_iconMB.SetActive(false);
        m_iconMB.transform.localPosition = mOriIconMBPos;

        m_iconMoney.SetActive(false);
        m_iconMoney.transform.localPosition = mOriIconGlodCoinPos;

        m_iconBindMB.SetActive(false);
        m_iconBindMB.transform.localPosition = mOriIconMBbindPos;

        m_price1.SetActive(false);
        m_price2.SetActive(false);
        m_iconRebate.SetActive(false);

        // Precious goods show a "--" price with the MB icon instead of a number.
        if (m_mallGood.IsPrecious)
        {
            m_price2.SetActive(true);
            m_iconMB.SetActive(true);
            m_labelValue2.text = "--";
        }
        else if (m_mallGood.m_nPayType == (byte)Pay_Type.MBbindAndGlodCoinPencent)  //绑矿和米币
        {
            m_price1.SetActive(true);
            // This pay type shows two lines: the usable bind-currency share as a percentage, and the
            // full price with the gold icon raised 20 units.
            m_labelValue1.text = m_mallGood.m_nUseChangePercent + "%";
            m_price2.SetActive(true);
            m_labelValue2.text = GoodsPrice.ToString();
            m_iconBindMB.SetActive(true);
            m_iconMoney.SetActive(true);
            m_iconMoney.transform.localPosition += glodCoinOffset;//往上偏一点
        }
        else
        {
            // Single-currency goods show exactly one currency icon; an unrecognised pay type shows
            // none and logs an error.
            if (m_mallGood.m_nPayType == (byte)Pay_Type.MB) //米币
            {
                m_iconMB.SetActive(true);
            }
            else if (m_mallGood.m_nPayType == (byte)Pay_Type.MBbind)//绑矿
            {
                m_iconBindMB.SetActive(true);
            }
            else if (m_mallGood.m_nPayType == (byte)Pay_Type.GlodCoin)//金币
            {
                m_iconMoney.SetActive(true);
            }
            else
            {
                Debug.LogError("Invalid pay type of mall good. ID = " + ItemInfo.m_nType);
            }

            // Rebated goods show the original price on the first line and the discounted price on
            // the second, with m_nDiscount read as a percentage. A price of 200 with a discount of
            // 80 gives 200*80/100 = 160.
            if (MallUtil.IsRebate(m_mallGood))
            {
                m_iconRebate.SetActive(true);
                m_price1.gameObject.SetActive(true);
                m_labelValue1.text = GoodsPrice.ToString();
                m_price2.gameObject.SetActive(true);
                m_labelValue2.text = ((GoodsPrice * m_mallGood.m_nDiscount) / 100).ToString();
            }
            else
            {
                m_price2.SetActive(true);
                m_labelValue2.text = GoodsPrice.ToString();
            }
        }
    }

    /// <summary>
    /// 点击详情
    /// </summary>
    private void OnClickDetail()
    {
        TipsBoxMgr.ShowOKTipsBox(ItemInfo.m_strIntro);
    }

    //显示默认图
    private void SetToDefaultTimeEggGoodIcon()
    {
        // The scale is recomputed for the default texture because the previous icon may have left
        // a different scale.
        m_iconGoods.mainTexture = m_DefaultTexture;
        m_iconGoods.transform.localScale = CommonFunc.GetTextureScale(m_DefaultTexture);
    }
}
