/*
 * Gift selection panel: it lists StarShowData's gifts in an overlapped grid, and m_CheckedList
 * holds the ticked item IDs. Items read IsChecked when drawn and report toggles through
 * OnCheckItem. The check-all box fills or empties the list and redraws, and the send button posts
 * the list through StarShowData and closes the panel. Hiding drops the selection and completes the
 * GiftClose guide step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Tips;

public class StarShowPresentCtrl : MonoBehaviour {
    [SerializeField]
    private OverlappedGrid m_PresentGrid;
    [SerializeField]
    private UICheckboxExtern m_ChkAll;
    [SerializeField]
    private StarShowGuideMgr m_StarShowGuideMgr;

    /// <summary>
    /// Selected gift item IDs with no duplicates; null until the first selection and again after
    /// Hide.
    /// </summary>
    private List<uint> m_CheckedList;

    public void Show() {
        this.gameObject.SetActive(true);
        RefreshItems();
    }

    private void RefreshItems() {
        if (m_PresentGrid != null) {
            List<ItemBriefInfo> itemList = StarShowData.GetAllGift();
            if (itemList == null) {
                itemList = new List<ItemBriefInfo>();
            }
            // An empty list is passed instead of null, and the panel itself is handed over as the
            // item controller.
            m_PresentGrid.RefreshGrid<ItemBriefInfo>(itemList, this, null);
        }
    }

    private void Hide() {
        m_CheckedList = null;
        this.m_ChkAll.CheckedWithoutSendMsg = false;
        this.gameObject.SetActive(false);
        
        if(m_StarShowGuideMgr != null) {
            m_StarShowGuideMgr.FinishiGuide(StarShowGuideStep.GiftClose);
        }
    }

    void OnClickBack() {
        Hide();
    }

    void OnClickAll() {
        // Sending needs at least one selected gift; otherwise an empty-selection tip is shown and
        // the panel stays open.
        if (m_CheckedList != null && m_CheckedList.Count > 0) {
            StarShowData.SendGiftMsg(m_CheckedList);
            Hide();
        }
        else {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("StarShow_PresentFail_Empty"), null);
        }
    }

    void OnCheckAll(bool isCheck) {
        if (m_CheckedList != null) {
            m_CheckedList.Clear();
        }

        if (isCheck) {
            if (m_CheckedList == null) {
                m_CheckedList = new List<uint>();
            }
            List<ItemBriefInfo> itemList = StarShowData.GetAllGift();
            if (itemList != null) {
                ItemBriefInfo itemInfo = null;
                for (int i = 0; i < itemList.Count; i++) {
                    itemInfo = itemList[i];
                    if (itemInfo != null && !m_CheckedList.Contains(itemInfo.ItemID)) {
                        m_CheckedList.Add(itemInfo.ItemID);
                    }
                }
            }
        }

        // Redraw so each item's checkbox picks up the new list through IsChecked.
        RefreshItems();
    }

    public bool IsChecked(uint item) {
        return m_CheckedList == null ? false : m_CheckedList.Contains(item);
    }

    public void OnCheckItem(uint item, bool isChecked) {
        if (isChecked) {
            if (m_CheckedList == null) {
                m_CheckedList = new List<uint>();
            }

            if (!m_CheckedList.Contains(item)) {
                m_CheckedList.Add(item);
            }
        }
        else {
            if (m_CheckedList != null && m_CheckedList.Contains(item)) {
                m_CheckedList.Remove(item);
            }
        }

        // Keep the check-all box in step with individual toggles.
        this.m_ChkAll.CheckedWithoutSendMsg = IsAllCheck();
    }

    private bool IsAllCheck() {
        int checkedCount = 0;
        int allCount = 0;

        var itemList = StarShowData.GetAllGift();
        if (m_CheckedList != null) {
            checkedCount = m_CheckedList.Count;
        }
        if (itemList != null) {
            allCount = itemList.Count;
        }

        // Only counts are compared: with no selection and no gifts, both are 0 and the result is
        // true.
        return checkedCount == allCount;
    }
}
