/*
 * One gift cell in the gift panel's grid. It shows the gift, ticks its checkbox from the
 * controller's selection, and forwards checkbox toggles and clicks.
 */
using System;
using System.Linq;
using UnityEngine;
using PrideLor.Client.Common;

public class StarShowPresentItem : OverlappedItemBase {
    [SerializeField]
    private GlobUI_GoodsItem m_Item;
    [SerializeField]
    private UICheckbox m_Checkbox;

    private StarShowPresentCtrl m_Ctrl;
    private ItemBriefInfo m_ItemInfo;

    public override void InitItem(object data) {
        m_ItemInfo = data as ItemBriefInfo;

        // Without item data the ID stays 0, and the checkbox shows whether 0 is selected.
        uint item = 0;

        if (m_ItemInfo != null) {
            item = m_ItemInfo.ItemID;
            m_Item.InitGlobItem(item, m_ItemInfo.Count, m_ItemInfo.Matune);
        }
        
        if (m_Checkbox != null) {
            m_Checkbox.isChecked = m_Ctrl.IsChecked(item);
        }
    }

    public override void RefreshItem() {

    }

    public override void DestroyItem() {

    }

    public override void SetOverlappedItemCtrl(object ctrl, UISimpleGrid grid) {
        m_Ctrl = ctrl as StarShowPresentCtrl;
    }

    void OnCheckItem(bool isCheck) {
        if (m_Ctrl != null && m_ItemInfo != null) {
            m_Ctrl.OnCheckItem(m_ItemInfo.ItemID, isCheck);
        }
    }

    void OnClick() {
        if (m_Item != null) {
            // Pass the click on to the goods widget; DontRequireReceiver avoids an error when that
            // widget has no handler.
            m_Item.SendMessage("OnClickEvent", SendMessageOptions.DontRequireReceiver);
        }
    }
}
