/*
 * Builds the announcement list from a pooled cache of AnnounItem rows and selects one entry.
 * InitAnnounceItemList fills the rows and fires the button message of the entry whose m_nIndex
 * equals the given index. It then scrolls the panel so that entry lines up with m_Dock. Index 0
 * instead selects the first row and resets the scroll.
 */
using System.Collections.Generic;

using UnityEngine;

using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Logic;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;


using PrideLor.Client.Logic.Announcement;
using PrideLor.Client.Common.Messengers;

public class AnnounItemListInit : MonoBehaviour
{
    [SerializeField]
    private UIDraggablePanel m_ParentPanel;
    [SerializeField]
    private GameObject m_Preb;
    [SerializeField]
    private UISimpleGrid m_AnnounceGrid;

    [SerializeField]
    private GameObject m_Target;
    [SerializeField]
    private Transform m_Dock;

    private DragpanelItemCache<AnnounItem> m_ItemCache;       ///创建道具Item缓存

    public void InitAnnounceItemList(List<CAnnounceInfo> pList, byte index)
    {
        //先行创建按照初始化列表
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<AnnounItem>(m_Preb, m_AnnounceGrid);
        }

        //计算出道具UI
        m_ItemCache.ResetCache();
        Vector3 targetPos = Vector3.zero;
        for (int i = 0; i < pList.Count; i++)
        {
            AnnounItem announceItem = m_ItemCache.OccupyItem();
            if (announceItem != null)
            {
                // Radio and receiver setup runs once per pooled row, and the receiver ends up as
                // m_Target.
                if (!announceItem.HasInit())
                {
                    announceItem.m_ControlReciv = this.gameObject;
                    announceItem.AnnounceRadio.startsChecked = false;
                    announceItem.AnnounceRadio.radioButtonRoot = this.transform;
                    announceItem.m_ControlReciv = m_Target;
                }
                announceItem.SetItemInfo(pList[i]);

                //给定目标公告
                if (pList[i].m_nIndex == index)
                {
                    announceItem.AnnounceRadio.CheckedInstantly = true;
                    UIButtonMessage pBtn = announceItem.AnnounceButton;
                    // Sending the button's own message to its target acts like a click on that
                    // entry.
                    pBtn.target.SendMessage(pBtn.functionName, pBtn.gameObject, SendMessageOptions.DontRequireReceiver);
                    targetPos = announceItem.transform.position;
                }
            }
        }
        // If index is nonzero but no entry matches, targetPos stays at the world origin and the
        // scroll is measured from there.
        if (index == 0)
        {
            ShowFirstAnnounce();
            m_ParentPanel.ResetPosition();
        }
        else
        {
            // Both points are turned into panel-local space and only the vertical gap is applied:
            // an entry at y -300 and a dock at y -100 give a move of +200. Spring is disabled
            // first so the jump is immediate, and RestrictWithinBounds then keeps the panel inside
            // its bounds.
            Vector3 v1 = m_ParentPanel.cachedTransform.InverseTransformPoint(targetPos);
            Vector3 v2 = m_ParentPanel.cachedTransform.InverseTransformPoint(m_Dock.position);
            Vector3 move = new Vector3(0, v2.y - v1.y, 0);
            m_ParentPanel.DisableSpring();
            m_ParentPanel.MoveRelative(move, true);
        }    
        m_ParentPanel.RestrictWithinBounds(true);
    }

    public void ShowFirstAnnounce()
    {
        // Does nothing when the list is empty.
        if (m_ItemCache.ItemList.Count > 0 && m_ItemCache.ItemList[0] != null)
        {
            m_ItemCache.ItemList[0].AnnounceRadio.CheckedInstantly = true;
            UIButtonMessage pBtn = m_ItemCache.ItemList[0].AnnounceButton;
            pBtn.target.SendMessage(pBtn.functionName, pBtn.gameObject, SendMessageOptions.DontRequireReceiver);
        }
    }
}
