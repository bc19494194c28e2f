/*
 * Fills the accumulated-recharge panel from AllActivityData.m_ChargeRewardInfo. The period, title,
 * text and grand total go to labels, the title row goes into the grid, and one pooled level item
 * per reward tier follows. Each level item is reparented under m_Parent at m_ChargeRewardPos and
 * receives this control, through which it can reach SetChargeRewardPos and ClickGetReward. Claims
 * are forwarded to ActivityCenterUI_Control.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Network;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Network.SystemSetting;
using UnityEngine;

/// <summary>
/// 累计充值
/// </summary>
public class ActivityUI_ChargeRewardControl : MonoBehaviour
{
    #region variable

    [SerializeField]private ActivityCenterUI_Control m_Control = null;
    [SerializeField] private UILabel m_ActiveTime = null;
    [SerializeField] private UILabel m_ActiveTitle = null;
    [SerializeField] private UILabel m_ActiveContent = null;
    [SerializeField] private UILabel m_MyGroundTotal = null;
    [SerializeField] private Transform m_Parent = null;
    [SerializeField] private UIDraggablePanel m_RewardPanel = null;
    [SerializeField] private UISimpleGrid m_RewardLevGrid = null;
    [SerializeField] private GameObject m_RewardLevTitle = null;
    [SerializeField] private GameObject m_RewardLevPrefab = null;
    [SerializeField] private GameObject m_RechargeBtn = null;
    [SerializeField] private Vector3 m_OrgPosition = Vector3.zero;

    private DragpanelItemCache<ActivityUI_ChargeRewardLevItem> m_ItemCache = null;

    public Vector3 m_ChargeRewardPos = Vector3.zero;

    #endregion
    #region public function

    /// <summary>
    /// 初始化累计充值
    /// </summary>
    public void InitChargeReward(bool reposition)
    {
        if (AllActivityData.m_ChargeRewardInfo == null)
        {
            Debug.Log("Init Charge Reward Error: info in null");
            return;
        }

        // Start and end are seconds since 1970, converted by CommonFunc and shown as yyyy-MM-dd
        // dates in the tip template.
        m_ActiveTime.text = SystemTips.GetTipsContent("ChargeReward_AcitveTime",
            null,
            CommonFunc.GetDateTimeByInt32From1970((int)(AllActivityData.m_ChargeRewardInfo.m_nStartTime)).ToString("yyyy-MM-dd"),
            CommonFunc.GetDateTimeByInt32From1970((int)(AllActivityData.m_ChargeRewardInfo.m_nEndTime)).ToString("yyyy-MM-dd"));
        m_ActiveTitle.text = AllActivityData.m_ChargeRewardInfo.m_strTitle;
        m_ActiveContent.text = AllActivityData.m_ChargeRewardInfo.m_strContent;
        m_MyGroundTotal.text = SystemTips.GetTipsContent("ChargeReward_MyGroundTotal", 
            null,
            AllActivityData.m_ChargeRewardInfo.m_nChargeGrandTotal.ToString());
        // The title row is added to the grid before the tiers, and its scale is reset to 1.
        m_RewardLevGrid.AddItemToGrid(m_RewardLevTitle);
        m_RewardLevTitle.transform.localScale = new Vector3(1, 1, 1);
        // Each init restarts level placement from the inspector-set origin, discarding earlier
        // SetChargeRewardPos shifts.
        m_ChargeRewardPos = m_OrgPosition;
        if (m_RechargeBtn != null)
        {
            // Shown only when the recharge function switch and the charge setting are both on, the
            // same test ActivityControl.OnClickRecharge uses.
            m_RechargeBtn.SetActive(SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge) && PrideLor.Client.Data.Setting.SystemSetting.IsOpenCharge());
        }
        SetRewardLevInfo(reposition);
    }

    /// <summary>
    /// 设置充值奖励的位置
    /// </summary>
    public void SetChargeRewardPos(Vector3 offset)
    {
        // Only y changes, moving down by offset.y; e.g. from y 0, offsets of 120 then 80 give -120
        // then -200.
        Vector3 pos = m_ChargeRewardPos;
        pos.y -= offset.y;
        m_ChargeRewardPos = pos;
    }

    /// <summary>
    /// 获取奖励
    /// </summary>
    public void ClickGetReward(byte index)
    {
        m_Control.RequestGetChargeReward(index);
    }
    #endregion
    #region help function

    private void SetRewardLevInfo(bool reposition)
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<ActivityUI_ChargeRewardLevItem>(m_RewardLevPrefab, m_RewardLevGrid);
        }
        m_ItemCache.ResetCache();

        for (int i = 0; i < AllActivityData.m_ChargeRewardInfo.m_ListRewardInfo.Count; i++)
        {
            ActivityUI_ChargeRewardLevItem item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                item.transform.parent = m_Parent;
                // localPosition is relative to m_Parent, set after reparenting, not to the grid
                // the cache built the item for.
                item.transform.localPosition = m_ChargeRewardPos;
                item.transform.localScale = new Vector3(1, 1, 1);
                item.SetRewardLevItem(AllActivityData.m_ChargeRewardInfo.m_ListRewardInfo[i], this);
            }
        }

        if (reposition)
        {
            m_RewardPanel.ResetPosition();
        }
    }
    #endregion
}
