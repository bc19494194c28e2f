/*
 * Backs a gift panel with two tabs, the divorce gift list and a wish list, both filled through
 * DivorceUI_GiftList. It keeps the item id picked by the gift items, where 0 means nothing is
 * picked, and sends a mall request for that one item when Send is clicked.
 */
using System.Collections.Generic;
using PrideLor.Client.Data;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network;
using UnityEngine;

public class DivorceUI_GiftInfo : MonoBehaviour
{
    [SerializeField]
    UICheckboxExtern m_GiftCheckBox;
    [SerializeField]
    UICheckboxExtern m_WishCheckBox;
    [SerializeField]
    DivorceUI_GiftList m_GiftList;

    uint m_CheckItemID = 0;
    List<uint> m_WishList = null;

    public void InitGiftInfo(List<uint> wishlist)
    {
        m_CheckItemID = 0;
        m_WishList = wishlist;

        // When the gift tab is already checked, its list is rebuilt directly here.
        if (m_GiftCheckBox.isChecked)
        {
            OnCheckGift(true);
        }
        else
        {
            m_GiftCheckBox.CheckedInstantly = true;
        }
        
        m_WishCheckBox.CheckedInstantly = false;
    }

    public void CheckGiftItem(uint itemid)
    {
        m_CheckItemID = itemid;
    }

    public void UnCheckGiftItem(uint itemid)
    {
        // The selection is cleared only if this item is still the picked one, so a late uncheck
        // from a previous item doesn't erase a newer pick.
        if (m_CheckItemID == itemid)
        {
            m_CheckItemID = 0;
        }
    }

    void OnClickCloseBtn()
    {
        m_CheckItemID = 0;
        m_WishList = null;
        
        // The radio root is taken off while unchecking and put back afterwards, the same pattern
        // DivorceUI_GiftList uses on its items.
        Transform radiotemp = m_GiftCheckBox.radioButtonRoot;
        m_GiftCheckBox.radioButtonRoot = null;
        m_GiftCheckBox.CheckedInstantly = false;
        m_GiftCheckBox.radioButtonRoot = radiotemp;

        radiotemp = m_WishCheckBox.radioButtonRoot;
        m_WishCheckBox.radioButtonRoot = null;
        m_WishCheckBox.CheckedInstantly = false;
        m_WishCheckBox.radioButtonRoot = radiotemp;

        this.gameObject.SetActive(false);
    }

    void OnClickSendBtn()
    {
        if (m_CheckItemID != 0)
        {
            MallUtil.RequestSomeGoods(new List<uint>() { m_CheckItemID });
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_MALL_GETSOMEGOODSRESULT);
        }
    }

    void OnCheckGift(bool check)
    {
        if (check)
        {
            m_GiftList.InitDivorceGiftList();
        }
    }

    void OnCheckWish(bool check)
    {
        // The wish tab shows nothing until InitGiftInfo has supplied a list; closing sets it back
        // to null.
        if (check && m_WishList != null)
        {
            m_GiftList.InitWishList(m_WishList);
        }
    }
}
