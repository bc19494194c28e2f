/*
 * Lays out the item-reward activity page. InitItemReward fills the time range, title and content
 * from the shared activity data. It shows the player's coin count with the name of the item type
 * looked up in the item table, adds the section title to the grid, and resets the row cursor
 * m_ItemRewardPos. It then builds one ActivityUI_ItemRewardLevItem per reward level, in list
 * order, each placed at the cursor; SetItemRewardPos moves the cursor down. Claim clicks come back
 * through ClickGetReward and go to the activity center control.
 */
using UnityEngine;

public class ActivityUI_ItemRewardControl : MonoBehaviour
{

    [SerializeField]
    private ActivityCenterUI_Control m_Control;

    // active content
    [SerializeField]
    private UILabel m_ActiveTime;
    [SerializeField]
    private UILabel m_ActiveTitle;
    [SerializeField]
    private UILabel m_ActiveContent;

    [SerializeField]
    private UILabel m_MyCoinCount;

	[SerializeField]
	private Transform             m_Parent;

    [SerializeField]
    private UIDraggablePanel m_RewardPanel;
    [SerializeField]
    private UISimpleGrid m_RewardLevGrid;
    [SerializeField]
    private GameObject m_RewardLevTitle;
    [SerializeField]
    private GameObject m_RewardLevPrefab;

    [SerializeField]
    private Vector3 m_OrgPosition = Vector3.zero;
    public Vector3 m_ItemRewardPos = Vector3.zero;

    private DragpanelItemCache<ActivityUI_ItemRewardLevItem> m_ItemCache;

    public void InitItemReward(bool reposition)
    {
        if (PrideLor.Client.Logic.Activity.AllActivityData.m_ItemRewardInfo == null)
        {
            Debug.Log("Init Item Reward Error: info is null");
            return;
        }
        string[] strdata = new string[3];
        // Start and end are cast to int for the conversion and shown as dates only.
        strdata[1] = global::PrideLor.Client.Common.CommonFunc.GetDateTimeByInt32From1970((int)PrideLor.Client.Logic.Activity.AllActivityData.m_ItemRewardInfo.m_nStartTime).ToString("yyyy-MM-dd");
        strdata[2] = global::PrideLor.Client.Common.CommonFunc.GetDateTimeByInt32From1970((int)PrideLor.Client.Logic.Activity.AllActivityData.m_ItemRewardInfo.m_nEndTime).ToString("yyyy-MM-dd");
        m_ActiveTime.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("ChargeReward_AcitveTime", strdata);
        m_ActiveTitle.text = PrideLor.Client.Logic.Activity.AllActivityData.m_ItemRewardInfo.m_strTitle;
        m_ActiveContent.text = PrideLor.Client.Logic.Activity.AllActivityData.m_ItemRewardInfo.m_strContent;

        // Init my coin count
        string[] strdata2 = new string[3];
        PrideLor.Client.Data.Item.CItemInfo itemInfo = PrideLor.Client.Data.StaticData.ItemDataMgr.GetByID(PrideLor.Client.Logic.Activity.AllActivityData.m_ItemRewardInfo.m_ItemType);
        // An unknown item type leaves the name empty, and the count is still shown.
        if (itemInfo != null)
        {
            strdata2[1] = itemInfo.m_strName;
        }
        else
        {
            strdata2[1] = string.Empty;
        }
        strdata2[2] = PrideLor.Client.Logic.Activity.AllActivityData.m_ItemRewardInfo.m_CoinCount.ToString();
        m_MyCoinCount.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("ItemReward_MyCoinCount", strdata2);

        // Init other
        m_RewardLevGrid.AddItemToGrid(m_RewardLevTitle);
        m_RewardLevTitle.transform.localScale = new Vector3(1,1 , 1);

        // Reset before building rows, so a repeated Init starts from the top instead of continuing
        // below the last layout.
        m_ItemRewardPos = m_OrgPosition;
        SetRewardLevInfo(reposition);
    }

    public void SetItemRewardPos(Vector3 offset)
    {
        Vector3 temp = m_ItemRewardPos;
        // Subtracts offset.y: a cursor at y -100 with a height of 240 becomes -340.
        temp.y -= offset.y;
        m_ItemRewardPos = temp;
    }

	public void ClickGetReward(byte index)
	{
        m_Control.RequestGetItemReward(index);
	}

    private void SetRewardLevInfo(bool reposition)
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<ActivityUI_ItemRewardLevItem>(m_RewardLevPrefab, m_RewardLevGrid);
        }
        m_ItemCache.ResetCache();

        // Rows follow the order of m_ListRewardInfo; each is reparented and placed at the cursor
        // as it stands at that moment.
        for (int i = 0; i < PrideLor.Client.Logic.Activity.AllActivityData.m_ItemRewardInfo.m_ListRewardInfo.Count; i++)
        {
            ActivityUI_ItemRewardLevItem item = m_ItemCache.OccupyItem();
			if(item != null)
			{
                item.transform.parent = m_Parent;
                item.transform.localPosition = m_ItemRewardPos;
                item.transform.localScale = new Vector3(1, 1, 1);
				item.SetRewardLevItem(PrideLor.Client.Logic.Activity.AllActivityData.m_ItemRewardInfo.m_ListRewardInfo[i],this);
			}
        }

        // When reposition is false, ResetPosition is skipped, so the panel stays where it was
        // scrolled.
        if (reposition)
        {
            m_RewardPanel.ResetPosition();
        }
    }



} // ActivityUI_ItemRewardControl
