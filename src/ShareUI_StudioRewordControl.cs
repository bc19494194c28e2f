/*
 * Builds the studio share activity panel: open or closed state, title and body text, then one
 * reward row per reward level, laid out top to bottom. InitChargeReward must run first. It checks
 * the activity data, derives a starting y from how many lines the body text prints, and resets
 * m_StudioRewardPos to that y before SetRewardLevInfo places the rows. Each row is placed at
 * m_StudioRewardPos and then calls back SetStudioRewardPos to move that cursor down by its own
 * height.
 */
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Logic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Network.Activity;

public class ShareUI_StudioRewordControl : MonoBehaviour {
	[SerializeField]
	private UILabel 	m_ActiveTime;
	[SerializeField]
	private UILabel 	m_ActiveTitle;
	[SerializeField]
	private UILabel 	m_ActiveContent;
	[SerializeField]
	private UILabel 	m_TitleReward;
	
	[SerializeField]
	private Transform 	m_Parent;
	[SerializeField]
	private UIDraggablePanel m_RewardPanel;
	[SerializeField]
	private UISimpleGrid 	m_RewardLevGrid;
	[SerializeField]
	private GameObject	m_RewardLevTitle;
	[SerializeField]
	private GameObject 	m_RewardLevPrefab;
	
	[SerializeField]
	private UIImageButton m_BtnGoToStudio;
	[SerializeField]
	private UIImageButton m_BtnOpenVip;
	
	DragpanelItemCache<ShareUI_StudioRewardItem>	m_ItemCache;
	[SerializeField]
	private Vector3  m_OrgPosition = Vector3.zero;
	/// <summary>
	/// Running placement cursor for the next reward row, restarted from m_OrgPosition on each
	/// InitChargeReward.
	/// </summary>
	public Vector3  m_StudioRewardPos = Vector3.zero;
	
	public void InitChargeReward(bool reposition)
	{
		CStudioShareActivityInfo StudioShareInfo = AllActivityData.m_StudioShareActivitiInfo;
		
		// Without activity data nothing is laid out, and SetRewardLevInfo, which reads the same
		// data without a check, is not reached.
		if(StudioShareInfo == null)
		{
			Debug.LogError("Init studio share ui failed.No data can be used.");
			return;
		}
		
		string activityOpenMsg = string.Empty;
		if(StudioShareInfo.m_ActivityOpen)
		{
			m_BtnGoToStudio.gameObject.SetActive(true);
			activityOpenMsg = SystemTips.GetTipsContent("ChargeReward_ActiveOpen");
		}
		else {
			m_BtnGoToStudio.gameObject.SetActive(false);
			activityOpenMsg = SystemTips.GetTipsContent("ChargeReward_ActiveClose");
		}
		
		m_ActiveTime.text = SystemTips.GetTipsContent("ChargeReward_ActiveState", string.Empty,activityOpenMsg);
		m_ActiveTitle.text = StudioShareInfo.m_StudioShareInfo.m_strTitle;
		m_ActiveContent.text = StudioShareInfo.m_StudioShareInfo.m_strContent;
		
		//set reward level
		m_RewardLevGrid.AddItemToGrid(m_RewardLevTitle);
		m_RewardLevTitle.transform.localScale = new Vector3(1,1,1);
		
		// Body height estimate: printed width times x scale, integer-divided by the line width,
		// times y scale. For example, width 50 at scale 20 gives 1000, 1000 / 400 gives 2, and
		// times scale 20 gives 40, so rows start at y = -40.
		int maxLineCount = Mathf.CeilToInt(GlobalValue.s_UIFont.CalculatePrintedSize(m_ActiveContent.text,false,UIFont.SymbolStyle.None).x
																	*
			m_ActiveContent.cachedTransform.localScale.x) / m_ActiveContent.lineWidth * (int)m_ActiveContent.cachedTransform.localScale.y ;	
		
		m_OrgPosition.y = -maxLineCount;
				
		m_StudioRewardPos = m_OrgPosition;
		
		// The reward title sits 0.6 of its own height below the starting y, and the VIP button is
		// then aligned to that same y.
		m_TitleReward.cachedTransform.localPosition = new Vector3(m_TitleReward.cachedTransform.localPosition.x,
				m_StudioRewardPos.y - m_TitleReward.cachedTransform.localScale.y * 0.6f,m_StudioRewardPos.z);
		
		Vector3 tPos = m_BtnOpenVip.transform.localPosition;
		tPos.y = m_TitleReward.cachedTransform.localPosition.y;
		m_BtnOpenVip.transform.localPosition = tPos;
		
		PlayerBase player = CommonLogicData.MainPlayer;
		// VIP players don't see the open-VIP button; with no player or no attributes, its
		// visibility stays as it was.
		if (player != null && player.RoleAttr!= null) {
			m_BtnOpenVip.gameObject.SetActive(!player.RoleAttr.IsVIP);
		}

		SetRewardLevInfo(reposition);
		
	}
	
	public void SetStudioRewardPos(Vector3  offset)
	{
		Vector3 temp = m_StudioRewardPos;
		// Subtracting moves the cursor down the panel: a cursor at -40 and an offset of 140 give
		// -180 for the next row.
		temp.y = temp.y - offset.y;
		m_StudioRewardPos = temp;
		
	}
	
	
	private void  SetRewardLevInfo(bool reposition)
	{
		
		if (m_ItemCache == null) {
			m_ItemCache = new DragpanelItemCache<ShareUI_StudioRewardItem>(m_RewardLevPrefab, m_RewardLevGrid);
		}
		
		m_ItemCache.ResetCache();
		
		CStudioShareActivityInfo StudioShareInfo = AllActivityData.m_StudioShareActivitiInfo;
		
		for(int i = 0; i < StudioShareInfo.m_StudioShareInfo.m_RewordList.Count;i++)
		{
			ShareUI_StudioRewardItem rewardLevItem = m_ItemCache.OccupyItem();
			if(rewardLevItem != null)
			{
				rewardLevItem.transform.parent = m_Parent;
				// Position comes from the cursor before SetRewardLevItem runs, because that call
				// advances the cursor for the following row.
				rewardLevItem.transform.localPosition = m_StudioRewardPos;
				rewardLevItem.transform.localScale = new Vector3(1,1,1);
				rewardLevItem.SetRewardLevItem((RewardItemStudio)StudioShareInfo.m_StudioShareInfo.m_RewordList[i], this);
			}
			else {
				Debug.LogError("Init studio share reward failed.No data can be used.");
			}
		}
		
		
		if (reposition) {
			m_RewardPanel.ResetPosition();
		}
	}
	
	private void OnClickStudioBtn()
	{
		if(CSceneBehaviour.Current != null)
		{
			// A New package type first offers the resource download, and confirming starts
			// PAutoUpdateLogic.DownloadPackage. Only for other package types does
			// m_StudioActivityTime choose between entering the amusement hall and the no-activity
			// tip.
			if (CommonValue.s_PackageType == Package_Type.New)
			{
				string updateMsg = SystemTips.GetTipsContent("UpdateResource_DownTips",string.Empty,CommonValue.PackageSize);
				TipsBoxMgr.ShowYesNoTipsBox(updateMsg,PAutoUpdateLogic.DownloadPackage,null);
			}else if(SystemManager.SysMgr.m_StudioActivityTime == 0){
				SceneBehaviourBase sceneBehaviour = CommonLogicData.CurrentSceneBehaviour;
				if(sceneBehaviour != null){
					WorldScene curScene = sceneBehaviour.CurScene as WorldScene;
					if(curScene != null)
					{
						// Runs only when the current scene is a WorldScene, passing the activity
						// center and activity flags along with the building.
						curScene.EnterBuilding(UIFlag.ui_amusementhall,
							new UIFlag[] {UIFlag.ui_activitycenter,UIFlag.ui_activity});
					}
					
				}
			}else {
				string activeMessage = string.Empty;
				activeMessage = SystemTips.GetTipsContent("Studio_NoActivity");
				TipsBoxMgr.ShowOKTipsBox(activeMessage,null);
			}
		}
	}
	                                     
	private void OnClickVipBtn()
	{
		UIMgr.ShowUISync(UIFlag.ui_vip,null);
	}
	
}
