/*
 * Shows one row of the star-show mall grid. SetOverlappedItemCtrl must supply the StarShowMallCtrl
 * before InitItem for guide hookup and clicks to reach it. InitItem fills the icon, owned text and
 * lock state, and for the first row during mall guiding it attaches the guide arrow. The row
 * switches between an item view and a button view, and forwards preview, detail and exchange
 * actions to the controller.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Network.StarShow;
using UnityEngine;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;

public class StarShowMallItem : OverlappedItemBase
{
    #region
    [SerializeField]
    private UICheckboxExtern m_CheckBox;

    [SerializeField]
    private GlobUI_GoodsItem m_Item;

    [SerializeField]
    private GameObject m_GoBtns;

    [SerializeField]
    private GameObject m_GoItem;

    [SerializeField]
    private GameObject m_GoLock;

    [SerializeField]
    private UILabel m_LblFashion;

    [SerializeField]
    private UILabel m_LblCount;

    [SerializeField]
    private DragablePanelItemShow m_ItemShowGuide;

    StarShowMallCtrl m_Ctrl;
    StarShowMallInfo m_Info;
    #endregion
    #region override
    public override void InitItem(object data)
    {
        m_Info = data as StarShowMallInfo;
        if (m_Info != null)
        {
            // Only row index 0 takes the guide, and only while the mall guide is active and the
            // controller and guide widget exist.
            if (CurIndex == 0
                && StarShowData.IsGuidingMall()
                && m_Ctrl != null
                && m_ItemShowGuide != null)
            {
                m_Ctrl.ShowItemGuide(m_ItemShowGuide.TransShowGameObject);
                m_ItemShowGuide.InitItem(m_Ctrl.DockTL, m_Ctrl.DockBR);
            }

            #region GlobUI
            IItemBriefInfo briefInfo = m_Info.m_ExchangeItem;
            if (m_Item != null && briefInfo != null)
            {
                m_Item.InitGlobItem(briefInfo);
            }
            #endregion
            // m_LblCount shows the owned text only when the item is already owned, and is cleared
            // otherwise.
            if (m_LblCount != null)
            {
                // Shows the owned text for items already owned and clears the label otherwise.
                m_LblCount.text = m_Info.m_nAlreadyHave ? SystemTips.GetTipsContent("Medal_ExchangeBtnTxtHas") : string.Empty;
            }
            var isLock = StarShowMallData.IsLock(m_Info);
            if (m_GoLock)
            {
                m_GoLock.SetActive(isLock);
            }
            // The fashion requirement text is written only for locked items. For unlocked items
            // this method leaves the label unchanged.
            if(isLock)
            {
                if (m_LblFashion != null)
                {
                    m_LblFashion.text = SystemTips.GetTipsContent("StarShow_Mall_Fashion", new string[] { null, m_Info.m_nFashion.ToString() });
                }
            }
            ShowItem(true);
        }
    }
    /// <summary>
    /// A checked checkbox shows the buttons and an unchecked one shows the item.
    /// </summary>
    void OnCheckItem(bool isChecked)
    {
        ShowItem(!isChecked);
    }
    /// <summary>
    /// The item view and button view are exclusive: true shows the item and hides the buttons.
    /// </summary>
    void ShowItem(bool isShow)
    {
        if (m_GoBtns != null)
        {
            m_GoBtns.SetActive(!isShow);
        }
        if (m_GoItem != null)
        {
            m_GoItem.SetActive(isShow);
        }
    }

    public override void RefreshItem()
    {
    }

    public override void DestroyItem()
    {

    }

    public override void SetOverlappedItemCtrl(object ctrl, UISimpleGrid grid)
    {
        m_Ctrl = ctrl as StarShowMallCtrl;
        if (m_CheckBox != null && grid != null)
        {
            // Sets the grid's transform as this row's checkbox radio root, so all rows of one grid
            // share that root.
            m_CheckBox.radioButtonRoot = grid.transform;
        }
    }
    #endregion
    /// <summary>
    /// Unowned items switch to the button view, while owned ones keep the item view. The
    /// MallFristItem step is completed only if this row is the guide target, and the click always
    /// requests a preview.
    /// </summary>
    void OnClick()
    {
        if (m_Info != null)
        {
            if (!m_Info.m_nAlreadyHave)
            {
                ShowItem(false);
            }
            if (m_Ctrl != null)
            {
                if (m_ItemShowGuide != null)
                {
                    m_Ctrl.FinishGuide(StarShowGuideStep.MallFristItem, m_ItemShowGuide.TransShowGameObject);
                }
                m_Ctrl.RequestPreviewEquip(m_Info.m_ExchangeItem.m_nItemID);
            }
        }
    }

    void OnDrag()
    {
        if (m_Ctrl != null)
        {
            m_Ctrl.OnDragItem();
        }
    }

    void OnClickDetail()
    {
        ShowItem(true);
        if (m_Item != null)
        {
            // SendMessage calls OnClickEvent on the components of the goods item's GameObject.
            m_Item.SendMessage("OnClickEvent");
        }
    }

    /// <summary>
    /// Returns to the item view, opens the exchange detail, and completes the ExchangeOpen step
    /// only if this row is the guide target.
    /// </summary>
    void OnClickExchangeBtn()
    {
        if (m_Ctrl != null)
        {
            ShowItem(true);
            m_Ctrl.ShowDetail(m_Info);
            if (m_ItemShowGuide != null)
            {
                m_Ctrl.FinishGuide(StarShowGuideStep.ExchangeOpen, m_ItemShowGuide.TransShowGameObject);
            }
        }
    }
}
