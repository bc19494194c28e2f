/*
 * Fills the divorce room chat panel from the sub action list, walking it from last entry to first.
 * Each item is placed at m_ChatItemPos and then reports an offset through SetChatItemPos. That
 * call records the current position and moves it for the next item. Finally the panel scrolls to
 * the last placed item.
 */
using UnityEngine;

using PrideLor.Client.Logic.Divorce;

  public class DivorceUI_ChatList : MonoBehaviour
  {
    [SerializeField]
    private Transform m_ChatParent;
    [SerializeField]
    private UIDraggablePanel m_ChatPanel;
    [SerializeField]
    private UISimpleGrid m_ChatGrid;
    [SerializeField]
    private GameObject m_ChatPrefab;

    DragpanelItemCache<DivorceUI_ChatItem> m_ItemCache;

    [SerializeField]
    private Vector3 m_OrgChatItemPos = Vector3.zero;
    [HideInInspector]
    public Vector3 m_ChatItemPos = Vector3.zero;

    /// <summary>
    /// Position at which the last item was placed, before its own offset was applied; used to
    /// scroll the panel to that item.
    /// </summary>
    Vector3 m_ChatItemPos_1 = Vector3.zero;

    public void InitChatInfo()
    {
      if (m_ItemCache == null)
      {
        m_ItemCache = new DragpanelItemCache<DivorceUI_ChatItem>(m_ChatPrefab, m_ChatGrid);
      }
      m_ItemCache.ResetCache();
      m_ChatItemPos = m_OrgChatItemPos;
      for (int i = DivorceData.m_SubDivorceActList.Count - 1; i >= 0; --i)
      {
        DivorceUI_ChatItem item = m_ItemCache.OccupyItem();
        if (item != null)
        {
          item.transform.parent = m_ChatParent;
          item.transform.localPosition = m_ChatItemPos;
          item.transform.localScale = Vector3.one;
          item.InitChatItem(DivorceData.m_SubDivorceActList[i], this);
        }
      }
      Vector3 temp = m_ChatItemPos_1;
      // Targets 23 units below that item; the panel is reset and then moved by this amount.
      temp.y -= 23;
      m_ChatPanel.ResetPosition();
      m_ChatPanel.MoveRelative(temp, true);
    }

    public void SetChatItemPos(float offset_y)
    {
      m_ChatItemPos_1 = m_ChatItemPos;
      Vector3 temp = m_ChatItemPos;
      // The offset is subtracted here, so a negative offset such as -55 raises the next position's
      // y by 55.
      temp.y -= offset_y;
      m_ChatItemPos = temp;
    }
  }
