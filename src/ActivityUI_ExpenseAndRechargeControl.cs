/*
 * Lays out the daily recharge-and-spend activity page. Init fills the title, time and content
 * labels from the shared activity data, shifts the content block by the extra text lines, and
 * resets a vertical cursor, m_SpendRewardPos. SetRewardLevInfo then adds three award groups in a
 * fixed order: recharge, spend, then recharge-plus-spend. Each non-empty group gets a header from
 * SetLabelPosition, followed by its rows. Each row is placed at the cursor and, through its own
 * Init, calls SetSpendRewardPos to move the cursor down by its height, so headers and rows stack
 * top to bottom. Claim clicks come back through RequestReward.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActivityUI_ExpenseAndRechargeControl : MonoBehaviour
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
    private UILabel m_MyRecharge;
    [SerializeField]
    private UILabel m_MyExpense;
    [SerializeField]
    private UILabel m_LabelMyRechargeSpend;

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
    public Vector3 m_SpendRewardPos = Vector3.zero;
    /// <summary>
    /// Line height in pixels, used to turn label line counts into vertical shifts.
    /// </summary>
    private int m_fontSize = 18;

    [SerializeField]
    private GameObject m_MyExpenseTitle;
    [SerializeField]
    private GameObject m_MyRechargeSpend;
    [SerializeField]
    private GameObject m_ObjActiviteContent;

    private DragpanelItemCache<ActivityUI_ExpenseAndRechargeDayItem> m_ItemCache;

    /// <summary>
    /// Gap taken by the spend and recharge-spend headers. It is 0 until a recharge header has been
    /// laid out, and after that it keeps 40 across Init calls, since nothing resets it.
    /// </summary>
    int m_offset = 0;

    /// <summary>
    /// Captures the authored positions once, so each Init offsets from them rather than from an
    /// already shifted position.
    /// </summary>
    void Awake()
    {
        myRechargeOldPos = m_MyRecharge.transform.localPosition;
        m_ObjActiviteContentOldPos = m_ObjActiviteContent.transform.localPosition;
    }

    Vector3 myRechargeOldPos = Vector3.zero;
    Vector3 m_ObjActiviteContentOldPos = Vector3.zero;
    Vector3 offset = Vector3.zero;


    public void Init(bool reposition = true)
    {
		if (PrideLor.Client.Logic.Activity.AllActivityData.m_ExpenseAndRechargeDay == null)
		{
			Debug.Log("Init ExpenseAndRecharge Reward Error: info is null");
			return;
		}
        string[] timestrdata = new string[3];
        timestrdata[1] = global::PrideLor.Client.Common.CommonFunc.GetDateTimeByUnsignedInt32From1970(PrideLor.Client.Logic.Activity.AllActivityData.m_ExpenseAndRechargeDay.m_StartTime).ToString("yyyy-MM-dd HH:mm");
        timestrdata[2] = global::PrideLor.Client.Common.CommonFunc.GetDateTimeByUnsignedInt32From1970(PrideLor.Client.Logic.Activity.AllActivityData.m_ExpenseAndRechargeDay.m_EndTime).ToString("yyyy-MM-dd HH:mm");
        m_ActiveTitle.text = PrideLor.Client.Logic.Activity.AllActivityData.m_ExpenseAndRechargeDay.m_strActivityName;
        m_ActiveTime.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("SpendReward_AcitveTime", timestrdata);
        // processedText holds the label's wrapped text, so splitting on newlines counts rendered
        // lines.
        string[] timeSplit = m_ActiveTime.processedText.Split('\n');

        // The content block moves down 18 per time line past the first: two time lines give -18.
        m_ObjActiviteContent.transform.localPosition = new Vector3(0, (float)-(timeSplit.Length - 1) * m_fontSize, 0) + m_ObjActiviteContentOldPos; 

        m_ActiveContent.text = PrideLor.Client.Logic.Activity.AllActivityData.m_ExpenseAndRechargeDay.m_strContent;
        string[] contentSplit = m_ActiveContent.processedText.Split('\n');
        // Two time lines and three content lines give -(3 + 2 - 3) * 18 = -36. This offset moves
        // the row cursor and the recharge label.
        this.offset = new Vector3(0, (float)-(contentSplit.Length + timeSplit.Length - 3) * m_fontSize, 0);

        // Reset before adding groups, because every row and header advances the cursor from here.
        m_SpendRewardPos = m_OrgPosition;
        m_SpendRewardPos += this.offset;

        SetRewardLevInfo(reposition);
    }


    public void SetSpendRewardPos(Vector3 offset)
    {
        Vector3 temp = m_SpendRewardPos;
        temp.y -= offset.y;
        m_SpendRewardPos = temp;
    }

    private void SetRewardLevInfo(bool reposition)
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<ActivityUI_ExpenseAndRechargeDayItem>(m_RewardLevPrefab, m_RewardLevGrid);
        }
        m_ItemCache.ResetCache();

        // Order matters: headers and rows are laid out along one shared cursor in this sequence.
        AddItem(PrideLor.Client.Common.AwardType.Recharge);
        AddItem(PrideLor.Client.Common.AwardType.Spend);
        AddItem(PrideLor.Client.Common.AwardType.RechargeSpend);

        if(reposition)
        {
            m_RewardPanel.ResetPosition();
        }
    }

    private void AddItem(PrideLor.Client.Common.AwardType type)
    {
        List<PrideLor.Client.Network.Activity.ExpenseAndRechargeInfo> list = PrideLor.Client.Logic.Activity.AllActivityData.SeleteExpenseAndRecharge(type);
        
        // An empty group gets no header and no rows.
        if (list.Count != 0)
        {
            SetLabelPosition(type);
            
        }
        for (int i = 0; i < list.Count; i++)
        {
            ActivityUI_ExpenseAndRechargeDayItem item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                // Each row is reparented and put at the cursor as it stands now. Its Init then
                // advances the cursor, so the next row lands below it.
                item.transform.parent = m_Parent;
                item.transform.localPosition = m_SpendRewardPos;
                item.transform.localScale = new Vector3(1, 1, 1);
                // Row numbers restart at 1 for each group.
                item.Init(i + 1, list[i], this);
            }
        }
    }

    private void SetLabelPosition(PrideLor.Client.Common.AwardType type)
    {
        switch (type)
        {
            case global::PrideLor.Client.Common.AwardType.Recharge:
                // This header is added to the grid rather than placed at the cursor, and only this
                // case sets m_offset.
                m_MyRecharge.transform.localPosition = myRechargeOldPos + offset;
                m_MyRecharge.text = global::PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("DailyRecharge_Title_Txt",new string[2] { string.Empty,PrideLor.Client.Logic.Activity.AllActivityData.m_ExpenseAndRechargeDay.m_Recharge.ToString() });
                m_RewardLevGrid.AddItemToGrid(m_RewardLevTitle);
                m_RewardLevTitle.transform.localScale = Vector3.one;
                m_offset = 40;
                break;
            case global::PrideLor.Client.Common.AwardType.Spend:
                m_MyExpense.text = global::PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("DailySpend_Title_Txt", new string[2] { string.Empty, PrideLor.Client.Logic.Activity.AllActivityData.m_ExpenseAndRechargeDay.m_Expense.ToString() });
                m_RewardLevGrid.AddItemToGrid(m_MyExpenseTitle);
                m_MyExpenseTitle.transform.localScale = Vector3.one;
                // The header sits 30 right of and m_offset below the cursor. The cursor then moves
                // down by the same gap, so the group's first row starts under it.
                m_MyExpenseTitle.transform.localPosition = m_SpendRewardPos + new Vector3(30, -m_offset, 0); 
                SetSpendRewardPos(new Vector3(0, m_offset, 0));
                break;
            case global::PrideLor.Client.Common.AwardType.RechargeSpend:
                // Shows the smaller of recharge and spend: recharge 500 and spend 300 show 300.
                uint gap = PrideLor.Client.Logic.Activity.AllActivityData.m_ExpenseAndRechargeDay.m_Recharge > PrideLor.Client.Logic.Activity.AllActivityData.m_ExpenseAndRechargeDay.m_Expense ? PrideLor.Client.Logic.Activity.AllActivityData.m_ExpenseAndRechargeDay.m_Expense : PrideLor.Client.Logic.Activity.AllActivityData.m_ExpenseAndRechargeDay.m_Recharge;
                m_LabelMyRechargeSpend.text = global::PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("DailyRechargeSpend_Title_Txt", new string[2] { string.Empty, gap.ToString() });
                m_RewardLevGrid.AddItemToGrid(m_MyRechargeSpend);
                m_MyRechargeSpend.transform.localScale = Vector3.one;
                m_MyRechargeSpend.transform.localPosition = m_SpendRewardPos + new Vector3(30, -m_offset, 0); 
                SetSpendRewardPos(new Vector3(0, m_offset, 0));
                break;
        }
    }

    public void RequestReward(int index)
    {
        // Called by rows with their index and forwarded to the activity center control.
        m_Control.RequestGetDailyRechargeSpendReward(index);
    }
} // ActivityUI_ExpenseAndRechargeControl
