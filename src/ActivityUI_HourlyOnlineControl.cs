/*
 * Lays out the hourly online activity page from the shared activity data. InitHourlyOnline sets
 * the title and content, adds the section title to the grid, and resets a vertical cursor,
 * m_RewardPos, to the origin. SetRewardInfo then creates one row per hourly entry. Each row is
 * placed at the cursor, and its SetItemInfo calls SetRewardPos to move the cursor down by the
 * row's height before the next row is placed.
 */
using UnityEngine;

public class ActivityUI_HourlyOnlineControl : MonoBehaviour
{
    [SerializeField]
    private UILabel m_ActiveTitle;
    [SerializeField]
    private UILabel m_ActiveContent;

    [SerializeField]
    private Transform   m_Parent;
    [SerializeField]
    private UIDraggablePanel m_RewardPanel;
    [SerializeField]
    private UISimpleGrid m_RewardGrid;
    [SerializeField]
    private GameObject m_ActivityTitle;
    [SerializeField]
    private GameObject m_PrefabItem;


    private DragpanelItemCache<ActivityUI_HourlyOnlineItem> m_ItemCache;

    private Vector3 m_OrgPosition = new Vector3(0, 0, 0);
    public Vector3 m_RewardPos = Vector3.zero;

    public void InitHourlyOnline(bool reposition)
    {
        if (PrideLor.Client.Logic.Activity.AllActivityData.m_HourlyOnlineInfo == null)
        {
            Debug.Log("Init Hourly Online Error: info is null");
            return;
        }

       
        m_ActiveTitle.text = PrideLor.Client.Logic.Activity.AllActivityData.m_HourlyOnlineInfo.m_strTitle;
        m_ActiveContent.text = PrideLor.Client.Logic.Activity.AllActivityData.m_HourlyOnlineInfo.m_strContent;

        m_RewardGrid.AddItemToGrid(m_ActivityTitle);
        m_ActivityTitle.transform.localScale = new Vector3(1, 1, 1);

        m_RewardPos = m_OrgPosition;


        SetRewardInfo(reposition);
    }

    /// <summary>
    /// Subtracts offset.y, so a positive height moves the cursor down: y 0 with a height of 100
    /// becomes -100.
    /// </summary>
    public void SetRewardPos(Vector3 offset)
    {
        Vector3 temp = m_RewardPos;
        temp.y -= offset.y;
        m_RewardPos = temp;
    }

    private void SetRewardInfo(bool reposition)
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<ActivityUI_HourlyOnlineItem>(m_PrefabItem, m_RewardGrid);
        }
        m_ItemCache.ResetCache();

        // Tracks the previous entry's range, starting from the default DateTime.
        System.DateTime datetimeStart, datetimeEnd;
        datetimeStart = new System.DateTime();
        datetimeEnd = new System.DateTime();
        
        for (int i = 0; i < PrideLor.Client.Logic.Activity.AllActivityData.m_HourlyOnlineInfo.m_ListHourlyOnlineInfo.Count; i++)
        {
            ActivityUI_HourlyOnlineItem item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                item.transform.parent = m_Parent;
                item.transform.localPosition = m_RewardPos;
                item.transform.localScale = new Vector3(1, 1, 1);
                bool bShowDateTime = true;
                PrideLor.Client.Network.Activity.HourlyOnlineItem info = PrideLor.Client.Logic.Activity.AllActivityData.m_HourlyOnlineInfo.m_ListHourlyOnlineInfo[i];
                if(info != null)
                {
                    // An entry that shares both start and end with the one before hides its date
                    // label. A run of same-range entries therefore shows the range once, on its
                    // first row.
                    if(datetimeStart == info.m_datetimeStart && datetimeEnd == info.m_datetimeEnd)
                    {
                        bShowDateTime = false;
                    }
                }
                datetimeStart = info.m_datetimeStart;
                datetimeEnd = info.m_datetimeEnd;
                item.SetItemInfo(info, this, bShowDateTime);
            }
        }

        // When reposition is false, ResetPosition is not called, so the panel keeps its scroll
        // position.
        if (reposition)
        {
            m_RewardPanel.ResetPosition();
        }
    }

} // ActivityUI_HourlyOnlineControl
