/*
 * Builds the online-time reward panel: header labels from the shared activity info, then one
 * pooled row per reward tier stacked downward inside a draggable panel. InitOnLineReward resets
 * m_RewardPos to m_OrgPosition, and SetRewardInfo places each row at the current m_RewardPos. Each
 * row's SetRewardItem then calls SetRewardPos, which moves the position down by that row's height
 * before the next row is placed. When asked, the panel scrolls so the current tier's row lines up
 * with the dock.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Activity;

public class ActivityUI_OnLineTimeRewardControl : MonoBehaviour
{
    [SerializeField] private ActivityCenterUI_Control m_Control;

    [SerializeField] private UILabel m_ActiveTime;
    // 活动时间

    [SerializeField] private UILabel m_ActiveTitle;
    // 活动标题

    [SerializeField] private UILabel m_ActiveContent;
    // 活动内容

    [SerializeField] private Transform m_Parent;
    // 奖励的父结点（拖动结点，会相对滚动）

    [SerializeField] private Transform m_Dock;
    // 滚动到领取位置需要计算的父结点的位置

    [SerializeField] private UIDraggablePanel m_RewardPanel;
    // 奖励的滚动框

    [SerializeField] private UISimpleGrid m_RewardGrid;
    // 奖励的grid结点

    [SerializeField] private GameObject m_RewardTitle;
    // 奖励的界面标尺

    [SerializeField] private GameObject m_RewardPrefab;
    // 奖励Item的预制件

    private DragpanelItemCache<ActivityUI_OnLineTimeRewardItem> m_ItemCache; 
    // 缓冲池

    [SerializeField] private Vector3 m_OrgPosition = Vector3.zero;
    // 最顶上的原始位置

    public Vector3 m_RewardPos = Vector3.zero;


    public void InitOnLineReward(bool reposition, bool needJump)
    {
        if (AllActivityData.m_OnLineTimeInfo == null)
        {
            Debug.Log("Init Online Reward Error: info is null");
            return;
        }
        string[] str = new string[3];
        // Start and end stamps go through GetDateTimeByInt32From1970 and are shown as yyyy-MM-dd;
        // slot 0 stays null.
        str[1] = CommonFunc.GetDateTimeByInt32From1970((int)AllActivityData.m_OnLineTimeInfo.m_nStartTime).ToString("yyyy-MM-dd");
        str[2] = CommonFunc.GetDateTimeByInt32From1970((int)AllActivityData.m_OnLineTimeInfo.m_nEndTime).ToString("yyyy-MM-dd");
        m_ActiveTime.text = SystemTips.GetTipsContent("ChargeReward_AcitveTime", str);

        m_ActiveTitle.text = AllActivityData.m_OnLineTimeInfo.m_strTitle;
        
        m_ActiveContent.text = AllActivityData.m_OnLineTimeInfo.m_strContent;

		// The title object is added to the grid again on every init.
		m_RewardGrid.AddItemToGrid(m_RewardTitle);
		m_RewardTitle.transform.localScale = new Vector3(1f, 1f, 1f);
        // Restart the layout cursor at the top before any row is placed.
        m_RewardPos = m_OrgPosition;
        SetRewardInfo(reposition, needJump);
    }

    public void SetRewardPos(Vector3 offset)
    {
        Vector3 temp = m_RewardPos;
        // Only y changes, so each row pushes the next one down while x and z stay put. For
        // example, y 0 with an offset of 160 becomes -160.
        temp.y -= offset.y;
        m_RewardPos = temp;
    }

    public void ClickGetReward()
    {
        m_Control.RequestGetOnLineTimeReward();
    }

    // 界面的刷新
    private void SetRewardInfo(bool reposition, bool needJump)
    {
        // 缓冲池初始化
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<ActivityUI_OnLineTimeRewardItem>
                (m_RewardPrefab, m_RewardGrid);
        }
            
        m_ItemCache.ResetCache();

        Vector3 temp = Vector3.zero;

        // 设置奖励每个子项
        for (int i = 0; i < AllActivityData.m_OnLineTimeInfo.m_OnLineTimeList.Count; i++)
        {
            ActivityUI_OnLineTimeRewardItem rewardItem = m_ItemCache.OccupyItem();

            if (rewardItem != null)
            {
                // Each row is reparented to the dragged node and placed at the running
                // m_RewardPos.
                rewardItem.transform.parent = m_Parent;
                rewardItem.transform.localPosition = m_RewardPos;
                rewardItem.transform.localScale = new Vector3(1f, 1f, 1f);
                rewardItem.SetRewardItem(AllActivityData.m_OnLineTimeInfo.m_OnLineTimeList[i], this);

                // 领取到的位置
                if (AllActivityData.m_OnLineTimeInfo.m_OnLineTimeList[i].m_nIndex == AllActivityData.m_OnLineTimeInfo.m_CurIndex)
                {
                    // World position of the current tier's row; it stays zero if no row matches.
                    temp = rewardItem.transform.position;
                }
            }
        }

        if (needJump)
        {
            // Both points are converted into the panel's local space and the panel moves by their
            // y difference. For example, a row at y -300 and the dock at y -100 give a move of
            // +200.
            Vector3 temp2 = m_RewardPanel.cachedTransform.InverseTransformPoint(temp);
            Vector3 temp3 = m_RewardPanel.cachedTransform.InverseTransformPoint(m_Dock.position);
            Vector3 temp4 = new Vector3(0f, temp3.y - temp2.y, 0f);

            // Springing is turned off while the jump is applied, and the panel is then clamped
            // back inside its bounds.
            m_RewardPanel.DisableSpring();
            m_RewardPanel.MoveRelative(temp4, true);
            m_RewardPanel.RestrictWithinBounds(true);
        }
        else if (reposition)
            m_RewardPanel.ResetPosition();
    }
}
