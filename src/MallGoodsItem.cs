/*
 * Drives one reusable mall cell that shows a good's icon, name, price and currency icons and its
 * pop-up buttons, and passes clicks to the UIMallControl given by SetMallControl. InitGoodItem
 * with a different good releases the previous icon and starts an async icon load, whose callback
 * applies the texture. It also resets the price layout and refreshes the tips, cloth effect and
 * buttons; the same good only refreshes the buttons. Whether the pop group and small buttons show
 * depends on this good's type matching the control's clicked goods. SetMallControl has to run
 * before InitGoodItem, which reads the control, and destroying the cell releases its icon.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Network.SystemSetting;
using UnityEngine;

public class MallGoodsItem : MonoBehaviour 
{
    [SerializeField]
	private UILabel 	m_labelTitle;

    [SerializeField]
    private UITexture m_iconGoods;

    [SerializeField]
    private GameObject m_LoadingTexture;

    [SerializeField]
	private UISprite 	m_iconTag;

    [SerializeField]
    private GameObject m_iconRebate;

    [SerializeField]
    private GameObject m_iconMB;

	[SerializeField]
	private GameObject 	m_iconGlodCoin;

	[SerializeField]
	private GameObject 	m_iconMBind;

    [SerializeField]
    private GameObject m_GoValue1;

	[SerializeField]
	private GameObject 	m_GoValue2;

    [SerializeField]
    private UILabel m_labelValue1;

	[SerializeField]
	private UILabel 	m_labelValue2;

    [SerializeField]
    private GameObject m_btnUndress;

    [SerializeField]
    private GameObject m_btnDetail;

	[SerializeField]
	private PlayMakerFSM m_FSMPopGroup;

    [SerializeField]
    private GameObject m_btnBuy;

	[SerializeField]
	private GameObject 	m_btnDesire;

    [SerializeField]
    private GameObject m_btnPreciousInfo;

    [SerializeField]
    private Texture2D m_DefaultTexture;

    [SerializeField]
    private GameObject m_NoRes;

    [SerializeField]
    private Transform m_NewGuideItemDock;

    [SerializeField]
    private Transform m_NewGuideItemDockTL;

    [SerializeField]
    private Transform m_NewGuideItemDockBR;

    [SerializeField]
    private Transform m_NewGuideBuyDock;

    [SerializeField]
    private ItemTips_ViewCtrl m_TipsViewCtrl;

    /// <summary>
    /// Layout positions captured in Awake. InitCoinLabel restores them on every init, because some
    /// price layouts move these objects and the cell is reused for other goods.
    /// </summary>
    private Vector3 mOriLabelVal2Pos = Vector3.zero;
    private Vector3 mOriIconMBPos = Vector3.zero;
    private Vector3 mOriIconMBbindPos = Vector3.zero;
    private Vector3 mOriIconGlodCoinPos = Vector3.zero;
    private Vector3 m_OriIconGoodsPos = Vector3.zero;

    /// <summary>
    /// The good this cell shows, null before the first init and again after DestroyGoodItem.
    /// ItemInfo and GoodsPrice read through it, so they need a good set.
    /// </summary>
    private MallGood m_mallGood = null;

    [SerializeField]
    private UIClothEffectSign m_EffectSign;

    #region Goods Data Property And Method
    public CItemInfo ItemInfo
    {
        get
        {
            return m_mallGood.m_ItemInfo;
        }
    }

    public MallGood GoodsData
    {
        get
        {
            return m_mallGood;
        }
    }

    /// <summary>
    /// The loading indicator sits at the icon's position with a z offset of -3. InitCoinLabel moves
    /// it again whenever it moves the icon.
    /// </summary>
    private void Awake()
    {
        mOriLabelVal2Pos = m_GoValue2.transform.localPosition;
        mOriIconMBPos = m_iconMB.transform.localPosition;
        mOriIconMBbindPos = m_iconMBind.transform.localPosition;
        mOriIconGlodCoinPos = m_iconGlodCoin.transform.localPosition;

        m_OriIconGoodsPos = m_iconGoods.transform.localPosition;
        m_LoadingTexture.transform.localPosition = m_iconGoods.transform.localPosition + new Vector3(0, 0, -3);
    }

    void Start()
    {
        GlobalFunc.SetFont(gameObject);
    }

    void OnDestroy()
    {
        DestroyGoodItem();
    }

    /// <summary>
    /// Has to be set before InitGoodItem, because the button, guide and click logic all read it.
    /// </summary>
    private UIMallControl m_UIMallCtrl;
    public void SetMallControl(UIMallControl mallCtrl)
    {
        m_UIMallCtrl = mallCtrl;
    }

    /// <summary>
    /// A null good is ignored. The same instance only re-evaluates the buttons, for example after
    /// the selection changed, without reloading its icon.
    /// </summary>
    public void InitGoodItem(MallGood refreshData, bool showRightTips)
    {
        if (null != refreshData)
        {
            if (m_mallGood != refreshData)
            {
                InitGoodItemSelf(refreshData, showRightTips);
            }
            else
            {
                _RefreshAllButton();
            }
        }
    }

    /// <summary>
    /// Hides the cloth effect, puts the default texture back, releases the icon together with the
    /// load callback, and clears the good. A second call therefore does nothing, and the next init
    /// always loads an icon.
    /// </summary>
    public void DestroyGoodItem()
    {
        if (m_mallGood != null)
        {
            if (m_EffectSign != null)
            {
                m_EffectSign.Hide();
            }

            SetToDefaultMallItem();
            IconLoader.ReleaseTexture(m_mallGood.m_ItemInfo.m_strIcon, CallBackLoadIconFinish);
            m_mallGood = null;
        }
    }

    /// <summary>
    /// Re-evaluates the selection-based buttons without touching the icon or the labels.
    /// </summary>
    public void RefreshGoodItem()
    {
        _RefreshAllButton();
    }

    private void EnableLoadingTexture(bool isEnable)
    {
        m_LoadingTexture.SetActive(isEnable);
    }

    /// <summary>
    /// Scales the icon to the texture's pixel size, so a 128x64 texture gets scale (128, 64, 1). A
    /// missing texture falls back to the default one, and either way the loading indicator is
    /// hidden. A destroyed icon widget compares equal to null in Unity, so in that case nothing is
    /// touched.
    /// </summary>
    private void CallBackLoadIconFinish(string strResName)
    {
        if (null != m_iconGoods)
        {
            Texture texture = IconLoader.GetTexture(strResName);
            if (texture != null)
            {
                m_iconGoods.mainTexture = texture;
                m_iconGoods.transform.localScale = new Vector3(texture.width, texture.height, 1);
            }
            else
            {
                SetToDefaultMallItem();
                Debug.Log("Texture: " + strResName + " not exist");
            }
            EnableLoadingTexture(false);
        }
    }

    /// <summary>
    /// The previous goods' icon is released before the new icon load starts.
    /// </summary>
    private void InitGoodItemSelf(MallGood mg, bool showRightTips)
    {
        if (m_mallGood != null)
        {
            // The old goods' texture is released, since this cell will now show the new goods'
            // texture. The icon goes back to the default first, and the pending callback is removed.
            SetToDefaultMallItem();
            IconLoader.ReleaseTexture(m_mallGood.m_ItemInfo.m_strIcon, CallBackLoadIconFinish);
        }

        // The load starts before m_mallGood is replaced. The callback gets the resource name and
        // does not read the good.
        if (null != m_iconGoods)
        {
            EnableLoadingTexture(true);
            IconLoader.LoadTextureAsync(mg.m_ItemInfo.m_strIcon, CallBackLoadIconFinish);

            #region set no-rec
            // The no-resource marker shows only for cloth items not flagged new while the package
            // type is New. Every other good clears it, since the cell may have shown it for a
            // previous good.
            bool hasRes = true;
            if (mg != null && mg.m_ItemInfo != null)
            {
                if (mg.m_ItemInfo.IsCloth() && CommonValue.s_PackageType == Package_Type.New && mg.m_ItemInfo.m_bIsNew == false)
                {
                    hasRes = false;
                }
            }
            if(m_NoRes != null)
            {
                m_NoRes.SetActive(!hasRes);
            }
            #endregion
        }

        if (null != m_iconTag)
        {
            MallUtil.SetTagIconForGoods(mg, m_iconTag, true);
        }

        // Must be set before the calls below, which all read m_mallGood.
        m_mallGood = mg;

        InitCoinLabel();

        _InitPopButton();

        RefreshClothEffect(m_mallGood);

        RefrshItemTips(m_mallGood, showRightTips);

        _RefreshAllButton();

        // For the current guide target in guide mode, the overlapped-content component is disabled
        // and an arrow points left at the item. Any other good re-enables the component, which
        // undoes the change when a reused cell moves on from the target.
        UIOverlappedContents content = gameObject.GetComponent<UIOverlappedContents>();
        if (m_UIMallCtrl.InGuide 
            && NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideMall 
            && m_mallGood.m_ItemInfo.m_nType == NewGuideData.m_GuideQuestParam)
        {
            if (content != null)
            {
                content.enabled = false;
            }
            m_UIMallCtrl.ShowNewGuideArrow(m_NewGuideItemDock, m_NewGuideItemDockTL, m_NewGuideItemDockBR, GuideArrowDir.Left);
        }
        else
        {
            if (content != null)
            {
                content.enabled = true;
            }
        }
    }

    #endregion

    #region UI Methods
    /// <summary>
    /// Precious goods swap the buy and desire buttons for the precious-info button. The HideForIos
    /// switch hides desire for every good.
    /// </summary>
    private void _InitPopButton()
    {
        if (m_mallGood.IsPrecious) 
        {
            m_btnBuy.SetActive(false);
            m_btnDesire.SetActive(false);
            m_btnPreciousInfo.SetActive(true);
        }
        else
        {
            m_btnBuy.SetActive(true);
            m_btnDesire.SetActive(true);
            m_btnPreciousInfo.SetActive(false);
        }
        //no need dec for ios
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.HideForIos))
        {
            m_btnDesire.SetActive(false);
        }
    }

    /// <summary>
    /// Selection matches by item type id, not by instance, so any cell holding the clicked type
    /// shows its pop group and small buttons, while the others hide them.
    /// </summary>
    private void _RefreshAllButton()
    {
        bool isSelected = false;
        if (m_UIMallCtrl.ClickedGoods != null 
            && ItemInfo != null 
            && ItemInfo.m_nType == m_UIMallCtrl.ClickedGoods.m_nType)
        {
            isSelected = true;
        }

        ShowPopGroup(isSelected);

        if (isSelected)
        {
            ShowSmallIcon();
        }
        else
        {
            HideSmallIcon();
        }
    }

    /// <summary>
    /// True for equipment that is cloth, or for a badge whose m_anType[2] is 1 or 2. Anything else,
    /// or no item info, gives false.
    /// </summary>
    public bool CanBeUndress
    {
        get
        {
            bool bUndress = false;
            if (ItemInfo != null && ItemInfo.IsEquip())
            {
                if (ItemInfo.IsCloth())
                {
                    bUndress = true;
                }
                else if (ItemInfo.IsBadge())
                {
                    if (ItemInfo.m_anType[2] == 1 ||
                        ItemInfo.m_anType[2] == 2)
                    {
                        bUndress = true;
                    }
                }
            }

            return bUndress;
        }
    }

    public uint GoodsPrice
    {
        get { return m_mallGood.ShowPrice; }
    }


    public void ShowSmallIcon()
    {
        ShowSmallIcon_Undress();

        ShowSmallIcon_Detail();
    }

    /// <summary>
    /// The undress button shows only for undressable items that are being tried on and that the
    /// current player doesn't already have in that cloth slot. The guide target's type always hides
    /// the button, though the return value still reflects the checks made before that.
    /// </summary>
    bool ShowSmallIcon_Undress()
    {
        bool isShow = false;
        if (CanBeUndress)
        {
            if (m_UIMallCtrl.Fitting.IsCurrentFittingEquip(ItemInfo))
            {
                isShow = true;

                if (m_UIMallCtrl.Fitting.CurrentPlayerHasCurrentEquip((ItemCloth_Type)ItemInfo.GetClothPos(), ItemInfo.m_nType))
                {
                    isShow = false;
                }
            }
        }

        if (null != m_btnUndress)
        {
            m_btnUndress.SetActive(isShow);

            if (m_mallGood.m_ItemInfo.m_nType == NewGuideData.m_GuideQuestParam)
            {
                m_btnUndress.SetActive(false);
            }
        }

        return isShow;
    }

    void ShowSmallIcon_Detail()
    {
        if (null != m_btnDetail)
        {
            m_btnDetail.SetActive(true);
        }
    }

    public void HideSmallIcon()
    {
        m_btnUndress.SetActive(false);
        m_btnDetail.SetActive(false);
    }

    /// <summary>
    /// Every object the layouts below touch is first hidden and moved back to its Awake position,
    /// because a reused cell may still carry another good's layout.
    /// </summary>
    void InitCoinLabel()
    {
        if (m_mallGood == null)
        {
            return;
        }

        m_iconMB.SetActive(false);
        m_iconMB.transform.localPosition = mOriIconMBPos;

        m_iconMBind.SetActive(false);
        m_iconMBind.transform.localPosition = mOriIconMBbindPos;

        m_iconGlodCoin.SetActive(false);
        m_iconGlodCoin.transform.localPosition = mOriIconGlodCoinPos;

        m_iconRebate.SetActive(false);

        m_GoValue1.gameObject.SetActive(false);
        m_GoValue2.gameObject.SetActive(true);
        m_GoValue2.transform.localPosition = mOriLabelVal2Pos;
        m_GoValue2.gameObject.SetActive(false);
        m_iconGoods.transform.localPosition = m_OriIconGoodsPos;
        m_LoadingTexture.transform.localPosition = m_iconGoods.transform.localPosition + new Vector3(0, 0, -3);

        m_labelTitle.text = ItemInfo.m_strName;

        // Precious goods show the MB icon with -- as the price. The value label moves to the y of
        // the icon's parent, and the goods icon shifts by half that move: label y -40 and parent y
        // -20 give an offset of (-40 - -20) / 2 = -10. The loading indicator follows the icon.
        if(m_mallGood.IsPrecious)
        {
            m_iconMB.SetActive(true);
            m_GoValue2.gameObject.SetActive(true);
            m_labelValue2.text = "--";
            Vector3 tmpPos;
            tmpPos = mOriLabelVal2Pos;
            tmpPos.y = m_iconMB.transform.parent.localPosition.y;
            m_GoValue2.transform.localPosition = tmpPos;
            Vector3 offSet = Vector3.up * (mOriLabelVal2Pos - tmpPos).y / 2f;
            m_iconGoods.transform.localPosition = m_OriIconGoodsPos + offSet;
            m_LoadingTexture.transform.localPosition = m_iconGoods.transform.localPosition + new Vector3(0, 0, -3);
        }
        else if (m_mallGood.m_nPayType == (int)Pay_Type.MBbindAndGlodCoinPencent)
        {
            // Mixed payment shows both currencies. The gold coin icon goes to half its own y scale
            // and the bound icon mirrors it below, so a y scale of 24 puts them at 12 and -12.
            // Value1 shows m_nUseChangePercent with a % sign, and Value2 shows the price.
            m_iconGlodCoin.SetActive(true);


            // the height of font is diffrent,so we reset the position
            var tmpPos = m_iconGlodCoin.transform.localPosition;
            tmpPos.y = m_iconGlodCoin.transform.localScale.y / 2f;
            m_iconGlodCoin.transform.localPosition = tmpPos;

            
            m_iconMBind.SetActive(true);
            tmpPos = m_iconMBind.transform.localPosition;
            tmpPos.y = -m_iconGlodCoin.transform.localPosition.y;
            m_iconMBind.transform.localPosition = tmpPos;

            m_GoValue1.gameObject.SetActive(true);
            m_labelValue1.text = m_mallGood.m_nUseChangePercent + "%";
            m_GoValue2.gameObject.SetActive(true);
            m_labelValue2.text = GoodsPrice.ToString();

        }
        else
        {
            // Single-currency goods show the matching icon. An unknown pay type only logs an
            // error, and the price is still shown.
            if (m_mallGood.m_nPayType == (int)Pay_Type.MB)
            {
                m_iconMB.SetActive(true);
            }
            else if (m_mallGood.m_nPayType == (int)Pay_Type.GlodCoin)
            {
                m_iconGlodCoin.SetActive(true);
            }
            else if (m_mallGood.m_nPayType == (int)Pay_Type.MBbind)
            {
                m_iconMBind.SetActive(true);
            }
            else
            {
                Debug.LogError("Invalid pay type of mall good. ID = " + ItemInfo.m_nType);
            }

            // Rebated goods show the full price in Value1 and price * m_nDiscount / 100 in Value2,
            // so a price of 200 with a discount of 80 shows 160.
            if (MallUtil.IsRebate(m_mallGood))
            {
                m_iconRebate.SetActive(true);
                m_GoValue1.gameObject.SetActive(true);
                m_labelValue1.text = GoodsPrice.ToString();
                m_GoValue2.gameObject.SetActive(true);
                m_labelValue2.text = (GoodsPrice * m_mallGood.m_nDiscount / 100).ToString();
            }
            else
            {
                // Without a rebate, the single price uses the same label and icon shift as
                // precious goods.
                m_GoValue2.gameObject.SetActive(true);
                m_labelValue2.text = GoodsPrice.ToString();
                Vector3 tmpPos = mOriLabelVal2Pos;
                tmpPos.y = m_iconMB.transform.parent.localPosition.y;
                m_GoValue2.transform.localPosition = tmpPos;
                Vector3 offSet = Vector3.up * (mOriLabelVal2Pos - tmpPos).y / 2f;
                m_iconGoods.cachedTransform.localPosition = m_OriIconGoodsPos + offSet;
                m_LoadingTexture.transform.localPosition = m_iconGoods.cachedTransform.localPosition + new Vector3(0, 0, -3);
            }
        }
    }

    /// <summary>
    /// After the control dresses the good, the guide target (quest state up to 4, step GuideMall)
    /// hides desire and points the arrow up at m_NewGuideBuyDock. Otherwise desire follows the
    /// precious flag and the HideForIos switch, as in _InitPopButton.
    /// </summary>
    private void OnClickGoods()
    {
        m_UIMallCtrl.DressGoodsUnit(this);
        ShowSmallIcon();

        if (NewGuideData.m_GuideQuestState <= 4
            && NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideMall
            && m_mallGood.m_ItemInfo.m_nType == NewGuideData.m_GuideQuestParam)
        {
            m_btnDesire.SetActive(false);
            m_UIMallCtrl.ShowNewGuideArrow(m_NewGuideBuyDock, m_NewGuideItemDockTL, m_NewGuideItemDockBR, GuideArrowDir.Up);
        }
        else
        {
            m_btnDesire.SetActive(!m_mallGood.IsPrecious);
            //no need dec for ios
            if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.HideForIos))
            {
                m_btnDesire.SetActive(false);
            }
        }
    }

    private void OnClickUndress()
    {
        m_UIMallCtrl.UndressGoodsUnit(this);
    }

    private void OnClickDetail()
    {
        m_TipsViewCtrl.ShowTips();
    }

    private void OnClickHideTips()
    {
        m_TipsViewCtrl.HideTips();
    }

    /// <summary>
    /// Precious goods can't be bought here. The pop group and small buttons close before the
    /// control takes over.
    /// </summary>
    private void OnClickBuy()
    {
        if (m_mallGood.IsPrecious)
        {
            return;
        }
        ShowPopGroup(false);
        HideSmallIcon();
        m_UIMallCtrl.BuyMallGoods(this);
    }

    /// <summary>
    /// Same guard and order as OnClickBuy, handing the good to the control's desire path.
    /// </summary>
    private void OnClickDesire()
    {
        if (m_mallGood.IsPrecious)
        {
            return;
        }

        ShowPopGroup(false);
        HideSmallIcon();
        m_UIMallCtrl.DesireMallGoods(this);
    }

    /// <summary>
    /// Opens the detail tips, and only for precious goods.
    /// </summary>
    private void OnClick_PreciousInfo()
    {
        if (!m_mallGood.IsPrecious)
        {
            return;
        }
        OnClickDetail();
    }

    /// <summary>
    /// Relies on Unity's overloaded null check, which is true for a destroyed component even while
    /// the reference still exists.
    /// </summary>
    private bool IsAlive()
    {
        if (null == this)
        {
            Debug.LogWarning("The Goods unit is not alive now.");
            return false;
        }
        return true;
    }

    /// <summary>
    /// Drives the PlayMaker pop group through FSM events; without an FSM assigned, nothing happens.
    /// </summary>
    public void ShowPopGroup(bool bActive)
    {
        if (null != m_FSMPopGroup)
        {
            if (bActive)
            {
                m_FSMPopGroup.SendEvent("ShowPopGroup");
            }
            else
            {
                m_FSMPopGroup.SendEvent("Hide_Other");
            }
        }
    }


    /// <summary>
    /// Shows the default texture scaled to its own pixel size, as CallBackLoadIconFinish does for
    /// loaded icons.
    /// </summary>
    private void SetToDefaultMallItem()
    {
        m_iconGoods.mainTexture = m_DefaultTexture;
        m_iconGoods.cachedTransform.localScale = new Vector3(m_DefaultTexture.width, m_DefaultTexture.height, 1.0f);
    }

    #endregion

    /// <summary>
    /// Nothing is shown when the effect sign or the good is missing.
    /// </summary>
    void RefreshClothEffect(MallGood mallGood)
    {
        if(m_EffectSign != null && mallGood != null)
        {
            m_EffectSign.Show(mallGood.m_ItemInfo);
        }
    }

    /// <summary>
    /// The item's intro text goes to the right or the left tip slot; with no item info, the chosen
    /// slot gets null.
    /// </summary>
    void RefrshItemTips(MallGood mallGood, bool showRightTips)
    {
        string tipsContent = null;
        if (mallGood != null && mallGood.m_ItemInfo != null)
        {
            tipsContent = mallGood.m_ItemInfo.m_strIntro;
        }

        if (showRightTips)
        {
            m_TipsViewCtrl.SetRightTips(tipsContent);
        }
        else
        {
            m_TipsViewCtrl.SetLeftTips(tipsContent);
        }
    }
}
