/*
 * Shows one entry of the gift list as a goods item and reports its checkbox state to
 * DivorceUI_GiftInfo.
 */
using UnityEngine;

public class DivorceUI_GiftItem : MonoBehaviour
{
    [SerializeField]
    GlobUI_GoodsItem m_Item;
    [SerializeField]
    UICheckboxExtern m_CheckBox;
    
    DivorceUI_GiftInfo m_Control;
    uint m_ItemID = 0;

    public UICheckboxExtern GiftCheckBox
    {
        get { return m_CheckBox; }
    }

    public void InitGiftItem(uint itemid, DivorceUI_GiftInfo control)
    {
        // An id of 0 leaves the goods display unchanged, but the id is still stored and reported
        // on check.
        if (itemid > 0)
        {
            m_Item.InitGlobItem(itemid);
        }

        m_ItemID = itemid;
        m_Control = control;
    }

    void OnCheckItem(bool check)
    {
        if (m_Control != null)
        {
            if (check)
            {
                m_Control.CheckGiftItem(m_ItemID);
            }
            else
            {
                m_Control.UnCheckGiftItem(m_ItemID);
            }
        }
    }
}
