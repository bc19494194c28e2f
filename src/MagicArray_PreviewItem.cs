/*
 * Shows one reward in a bottom-list page as a checkable goods slot. Checking it either reveals a
 * preview button or pops up the item's intro text, and the button hands the item to the control's
 * RequestPreviewEquip.
 */
using UnityEngine;

using PrideLor.Client.Common;
using PrideLor.Client.Data.CommonData;
using PrideLor.Client.Data.Item;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.MagicArray;

public class MagicArray_PreviewItem : DragpanelItem
{
    [SerializeField]
    private GlobUI_GoodsItem        m_Item;
    [SerializeField]
    private UICheckboxExtern        m_Checkbox;
    [SerializeField]
    private UIImageButton           m_BtnPreview;

    private MagicArray_PreviewControl m_Control;
    private CItemInfo m_ItemInfo;

    void Awake()
    {
        m_BtnPreview.gameObject.SetActive(false);
    }

    /// <summary>
    /// Clears the checkbox, slot, button and item when hidden, so a reused item starts blank.
    /// </summary>
    public override void OnHideItem()
    {
        base.OnHideItem();
        ClearPreview();
    }
        
    /// <summary>
    /// Unchecks the box while it belongs to no radio group, then joins the group rooted at
    /// rootTrans. An item id with no item data leaves the goods slot unchanged.
    /// </summary>
    public void InitPreview(RewardItemElem itemInfo, Transform rootTrans, MagicArray_PreviewControl control)
    {
        if(itemInfo == null)
        {
            return;
        }

        m_Control = control;
        m_Checkbox.radioButtonRoot = null;
        m_Checkbox.CheckedInstantly = false;
        m_Checkbox.radioButtonRoot = rootTrans;
        CItemInfo tempItemInfo = ItemDataMgr.GetByID(itemInfo.m_nItemID);
        if(tempItemInfo != null)
        {
            m_ItemInfo = tempItemInfo;
            m_Item.gameObject.SetActive(true);
            m_Item.InitGlobItem(itemInfo.m_nItemID, itemInfo.m_nCount, itemInfo.m_nMatune);
        }
    }

    void ClearPreview()
    {
        m_Checkbox.radioButtonRoot = null;
        m_Checkbox.CheckedInstantly = false;
        m_Item.gameObject.SetActive(false);
        m_BtnPreview.gameObject.SetActive(false);
        m_ItemInfo = null;
    }

    /// <summary>
    /// Equip items show the preview button, except badges whose m_anType[2] is not EFFECT; those
    /// get the intro box, as non-equip items do. Unchecking hides the button.
    /// </summary>
    void OnCheckItem(bool isCheck)
    {
        if (isCheck)
        {
            if (m_ItemInfo != null)
            {
                if (m_ItemInfo.IsEquip())
                {
                    if (m_ItemInfo.IsBadge() && m_ItemInfo.m_anType[2] != (int)AdornmentType.EFFECT)
                    {
                        TipsBoxMgr.ShowOKTipsBox(m_ItemInfo.m_strIntro, null);
                    }
                    else
                    {
                        m_BtnPreview.gameObject.SetActive(true);
                    }
                }
                else
                {
                    TipsBoxMgr.ShowOKTipsBox(m_ItemInfo.m_strIntro, null);
                }
            }
        }
        else
        {
            m_BtnPreview.gameObject.SetActive(false);
        }
    }

    void OnClickPreviewBtn()
    {
        if (m_Control != null)
        {
            m_Control.RequestPreviewEquip(m_ItemInfo);
        }
    }
}
