/*
 * Builds the mall share activity panel from AllActivityData.m_MallShareActivitiInfo. It shows the
 * date range, title and content text, then one reward item for each entry in the reward list.
 * InitChargeReward estimates the content height, places the reward title below the text, and sets
 * m_MallRewardPos there before calling SetRewardLevInfo. SetRewardLevInfo places each reward item
 * at the current m_MallRewardPos and passes it this panel. SetMallRewardPos lowers that position,
 * so any call to it between items moves the items created after it.
 */
using UnityEngine;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;

public class ActivityUI_MallShare: MonoBehaviour
{
    [SerializeField]
    private UILabel m_ActiveTime;
    [SerializeField]
    private UILabel m_ActiveTitle;
    [SerializeField]
    private UILabel m_ActiveContent;
	[SerializeField]
	private UILabel m_TitleReward;
    [SerializeField]
    private Transform           m_Parent;
    /// <summary>
    /// A serialized base position. Its y is overwritten with the negated content height on each
    /// InitChargeReward.
    /// </summary>
    [SerializeField]
    private Vector3             m_OrgPosition;
    /// <summary>
    /// The running placement point for reward items. InitChargeReward resets it from m_OrgPosition,
    /// and SetMallRewardPos lowers it.
    /// </summary>
    public Vector3              m_MallRewardPos = Vector3.zero;
    [SerializeField]
    private UIDraggablePanel    m_RewardPanel;
    [SerializeField]
    private UISimpleGrid        m_RewardLevGrid;
    [SerializeField]
    private GameObject          m_RewardLevTitle;
    [SerializeField]
    private GameObject          m_RewardLevPrefab;

    private DragpanelItemCache<ShareUI_MallRewardItem>      m_ItemCache;

    public void InitChargeReward(bool reposition)
    {
        CMallShareActivityInfo Info = AllActivityData.m_MallShareActivitiInfo;
        if (Info == null)
        {
            Debug.LogError("Init mall share ui failed.No data can be used.");
            return;
        }

        string[] args = new string[3];        
        // Start and end times are converted with CommonFunc and formatted as yyyy-MM-dd into slots
        // 1 and 2, while slot 0 stays null.
        args[1] = CommonFunc.GetDateTimeByInt32From1970((int)Info.m_MallShareInfo.m_nStartTime).ToString("yyyy-MM-dd");
        args[2] = CommonFunc.GetDateTimeByInt32From1970((int)Info.m_MallShareInfo.m_nEndTime).ToString("yyyy-MM-dd");
        m_ActiveTime.text = SystemTips.GetTipsContent("ChargeReward_AcitveTime", args);

        m_ActiveTitle.text = Info.m_MallShareInfo.m_strTitle;
        m_ActiveContent.text = Info.m_MallShareInfo.m_strContent;
        
        m_RewardLevGrid.AddItemToGrid(m_RewardLevTitle);
        m_RewardLevTitle.transform.localScale = new Vector3(1,1,1);

        // Height is estimated as wrapped line count times the label's y scale. For example, a
        // printed width of 50 at x scale 20 gives 1000; 1000 / 300 line width is 3 by integer
        // division; 3 times a y scale of 22 gives 66.
        float len = GlobalValue.s_UIFont.CalculatePrintedSize(m_ActiveContent.text, false, UIFont.SymbolStyle.None).x;
        int contentHeight = Mathf.CeilToInt(len * m_ActiveContent.cachedTransform.localScale.x) / m_ActiveContent.lineWidth * (int)m_ActiveContent.cachedTransform.localScale.y;
        // Rewards start below the text, so y becomes the negated height, -66 in that example.
        m_OrgPosition.y = -contentHeight;
        m_MallRewardPos = m_OrgPosition;
		
		// The reward title sits 0.6 of its own y scale below that point and keeps its x.
		m_TitleReward.cachedTransform.localPosition = new Vector3(
			m_TitleReward.cachedTransform.localPosition.x,
			m_MallRewardPos.y - m_TitleReward.cachedTransform.localScale.y * 0.6f,
			m_MallRewardPos.z);

        SetRewardLevInfo(reposition);
    }

    /// <summary>
    /// Subtracts the offset's y and keeps x and z. For example, y of -66 with an offset y of 240
    /// gives -306.
    /// </summary>
    public void SetMallRewardPos(Vector3 offset)
    {
        Vector3 mallpos = m_MallRewardPos;
        mallpos.y -= offset.y;
        m_MallRewardPos = mallpos;
    }

    void SetRewardLevInfo(bool reposition)
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<ShareUI_MallRewardItem>(m_RewardLevPrefab, m_RewardLevGrid);
        }
        // The cache is reset so items from a previous build are reused from the start.
        m_ItemCache.ResetCache();

        CMallShareActivityInfo Info = AllActivityData.m_MallShareActivitiInfo;
        if (Info != null)
        {
            for (int i = 0; i < Info.m_MallShareInfo.m_RewordList.Count; i++)
            {
                ShareUI_MallRewardItem activityItem = m_ItemCache.OccupyItem();
                if (activityItem != null)
                {
                    // Each item is reparented to m_Parent and placed at the current
                    // m_MallRewardPos before it receives its data.
                    activityItem.transform.parent = m_Parent;
                    activityItem.transform.localPosition = m_MallRewardPos;
                    activityItem.transform.localScale = new Vector3(1, 1, 1);
                    // The cast requires every reward list entry to be a RewardItemMall.
                    activityItem.SetRewardLevItem((RewardItemMall)Info.m_MallShareInfo.m_RewordList[i], this);
                }
            }
            // The scroll panel is reset only when the caller asks for it.
            if (reposition)
                m_RewardPanel.ResetPosition();
        }
        else
        {
            Debug.LogError("Init mall share reward failed.No data can be used.");
        }  
    }
}
