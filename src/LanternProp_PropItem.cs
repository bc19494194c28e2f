/*
 * Shows one helper prop row in the lantern prop panel. It looks up the item definition and the
 * main player's total count of that item, then fills the goods icon and intro text. The checkbox
 * is enabled only when the player holds at least one. Checking or unchecking is passed to the
 * control as use or disuse of the item id, and the buy button opens the mall cart for that id.
 */
using UnityEngine;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic;
using PrideLor.Client.Network.Lantern;
using System.Collections.Generic;
using PrideLor.Client.Data.Item;

public class LanternProp_PropItem : DragpanelItem {
    [SerializeField]
    GlobUI_GoodsItem m_Item;
    [SerializeField]
    UILabel m_ItemTips;

    [SerializeField]
    UICheckboxExtern m_CheckBox;

    private uint m_ItemId;
    private uint m_ItemCount;

    private LanternPropUI_Control m_Control;

    public void SetPropInfo(uint itemid, LanternPropUI_Control control) {
        m_Control = control;
        // Rows are reused, so a previous check is cleared through CheckedInstantly.
        if (m_CheckBox.isChecked) {
            m_CheckBox.CheckedInstantly = false;
        }

        CItemInfo info = ItemDataMgr.GetByID(itemid);
        PlayerBase player = CommonLogicData.MainPlayer;
        // If the item definition, the player or the player's items are missing, the row is left
        // unchanged.
        if (info != null && player != null && player.RoleItem != null) {
            m_ItemCount = player.RoleItem.GetAllItemTotalCount(itemid);
            m_Item.InitGlobItem(itemid, (ushort)m_ItemCount, 0);

            m_ItemTips.text = info.m_strIntro;

            m_ItemId = itemid;

            if (m_ItemCount > 0) {
                m_CheckBox.enabled = true;
            } else {
                m_CheckBox.enabled = false;
            }
        } 
    }

    private void OnClickBuyBtn() {
        CartControl.CallMallCart(CartControl.CartType.LanternPanel, new List<uint>() { m_ItemId });
    }

    private void OnChooseProp(bool choosed) {
        if (m_Control != null) {
            if (choosed) {
                // Checking does nothing when the count is zero. Unchecking always reports disuse.
                if (m_ItemCount > 0) {
                    m_Control.UsePropItem(m_ItemId);
                }
            } else {
                m_Control.DisUsePropItem(m_ItemId);
            }
        }
    }

}
