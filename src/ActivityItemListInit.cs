/*
 * Fills the activity list from AllActivityData.m_AllActList through a pooled item cache, one
 * ActivityItem per activity in list order. The row whose type matches the requested one is
 * checked, and its button message is sent at once so the center control reacts as if it were
 * clicked. The panel is then scrolled so that row lines up vertically with m_Dock.
 */
using PrideLor.Client.Logic.Activity;
using UnityEngine;

public class ActivityItemListInit : MonoBehaviour
{
    #region variable

    [SerializeField] private ActivityCenterUI_Control m_Control = null;
    [SerializeField] private UIDraggablePanel m_DragPanel = null;
    [SerializeField] private UISimpleGrid m_ActGrid = null;
    [SerializeField] private GameObject m_Preb = null;
    [SerializeField] private Transform m_Dock = null;

    private DragpanelItemCache<ActivityItem> m_ItemCache = null;
    #endregion
    #region public function

    /// <summary>
    /// 初始化活动列表
    /// </summary>
    /// <param name="type">当前显示活动类型</param>
    public void InitActivityItemList(byte type)
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<ActivityItem>(m_Preb, m_ActGrid);
        }
        m_ItemCache.ResetCache();
        Vector3 pos = Vector3.zero;
        for (int i = 0; i < AllActivityData.m_AllActList.Count; i++)
        {
            ActivityItem item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                // Wiring happens once per pooled row; HasInit becomes true after the row's first
                // SetActItem.
                if (item.HasInit() == false)
                {
                    item.AnnounceRadio.startsChecked = false;
                    item.AnnounceRadio.radioButtonRoot = this.transform;
                    item.AnnounceButton.target = m_Control.gameObject;
                }
                item.SetActItem(AllActivityData.m_AllActList[i]);
                // 与type相同时，选中该项并触发其点击消息
                if (AllActivityData.m_AllActList[i].m_ActivityType == type)
                {
                    item.AnnounceRadio.CheckedInstantly = true;
                    UIButtonMessage buttonMsg = item.AnnounceButton;
                    if (buttonMsg != null)
                    {
                        buttonMsg.target.SendMessage(
                           buttonMsg.functionName,
                           buttonMsg.gameObject,
                           SendMessageOptions.DontRequireReceiver);
                    }
                    pos = item.transform.position;
                }
            }
        }

        // Example: a matched row at panel-local y -250 and the dock at y -50 give an offset of (0,
        // 200, 0). The spring is disabled so the move is immediate, then the panel is clamped to
        // its bounds. With no matching type, pos stays at the world origin.
        Vector3 itemPos = m_DragPanel.cachedTransform.InverseTransformPoint(pos);
        Vector3 dockPos = m_DragPanel.cachedTransform.InverseTransformPoint(m_Dock.position);
        Vector3 offset = new Vector3(0, dockPos.y - itemPos.y, 0);
        m_DragPanel.DisableSpring();
        m_DragPanel.MoveRelative(offset, true);
        m_DragPanel.RestrictWithinBounds(true);
    }

    /// <summary>
    /// 刷新活动列表
    /// </summary>
    public void RefreshActivityItemList()
    {
        if (m_ItemCache != null)
        {
            for (int i = 0; i < m_ItemCache.ItemList.Count; i++)
            {
                // Row i is rebound to activity i, the same order InitActivityItemList uses.
                m_ItemCache.ItemList[i].SetActItem(AllActivityData.m_AllActList[i]);
            }
        }
    }

    #endregion
}
