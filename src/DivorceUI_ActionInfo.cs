/*
 * Lists the main divorce action records as stacked grid items and, once the divorce is complete,
 * adds a random greeting after them. Items come from a reusable cache. Each item is placed at the
 * shared m_ActionInfoItemPos before it is initialised. The item then measures its text and calls
 * SetActionInfoItemPos to shift that position for the next one, so items must be placed one at a
 * time in list order.
 */
using UnityEngine;

using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Divorce;
using PrideLor.Client.Network.Divorce;

  public class DivorceUI_ActionInfo : MonoBehaviour
  {
    [SerializeField]
    private Transform m_ActionInfoParent;
    [SerializeField]
    private UIDraggablePanel m_ActionInfoPanel;
    [SerializeField]
    private UISimpleGrid m_ActionInfoGrid;
    [SerializeField]
    private GameObject m_ActionInfoPrefab;

    [SerializeField]
    private GameObject m_DivorceGreeting;
    [SerializeField]
    private UILabel m_GreetingContent;

    /// <summary>
    /// Created on first use and kept for later refills.
    /// </summary>
    DragpanelItemCache<DivorceUI_ActionInfoItem> m_ItemCache;

    [SerializeField]
    private Vector3 m_OrgChatItemPos = Vector3.zero;
    [HideInInspector]
    public Vector3 m_ActionInfoItemPos = Vector3.zero;

    public void InitActionInfo()
    {
      SetActionInfo();
      if (DivorceData.m_DivorceState == (int)DivorceState.Divorced)
      {
        m_DivorceGreeting.SetActive(true);
        // Unity's integer Random.Range excludes its upper bound, so the id runs from One up to Max
        // minus one and selects a Divorce_Greeting_ tip key.
        int contentID = Random.Range((int)GreetingContentID.One, (int)GreetingContentID.Max);
        m_GreetingContent.text = SystemTips.GetTipsContent("Divorce_Greeting_" + contentID.ToString());
        m_ActionInfoGrid.AddItemToGrid(m_DivorceGreeting);
        // After SetActionInfo, m_ActionInfoItemPos already sits past the last item, so the
        // greeting follows the list.
        m_DivorceGreeting.transform.localPosition = m_ActionInfoItemPos;
        m_DivorceGreeting.transform.localScale = Vector3.one;
        Vector3 greetingPos = m_ActionInfoItemPos;
        // Negating y turns the greeting's downward position into an upward scroll. For example, a
        // greeting at y = -300 moves the panel by +300, which brings it into view.
        greetingPos.y = -m_ActionInfoItemPos.y;
        m_ActionInfoPanel.ResetPosition();
        m_ActionInfoPanel.MoveRelative(greetingPos, true);
      }
      else
      {
        m_DivorceGreeting.SetActive(false);
        m_GreetingContent.text = string.Empty;
      }
    }

    public void SetActionInfo()
    {
      if (m_ItemCache == null)
      {
        m_ItemCache = new DragpanelItemCache<DivorceUI_ActionInfoItem>(m_ActionInfoPrefab, m_ActionInfoGrid);
      }
      m_ItemCache.ResetCache();
      m_ActionInfoItemPos = m_OrgChatItemPos;
      for (int i = 0; i < DivorceData.m_MainDivorceActList.Count; ++i)
      {
        DivorceUI_ActionInfoItem item = m_ItemCache.OccupyItem();
        if (item != null)
        {
          item.transform.parent = m_ActionInfoParent;
          item.transform.localPosition = m_ActionInfoItemPos;
          item.transform.localScale = Vector3.one;
          item.InitActionInfoItem(DivorceData.m_MainDivorceActList[i], this);
        }
      }
      m_ActionInfoPanel.ResetPosition();
    }

    public void SetActionInfoItemPos(float offset_y)
    {
      Vector3 temp = m_ActionInfoItemPos;
      temp.y += offset_y;
      m_ActionInfoItemPos = temp;
    }
  }
