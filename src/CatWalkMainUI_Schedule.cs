/*
 * Shows a four-step event timeline. InitSchedule fills each of the four items with a title, made
 * from a shared tip prefix plus a per-item tip, and a per-item tip text. RefreshSchedule
 * highlights the item that matches CatWalkData.TimeStage and lights the point lines leading up to
 * it. InitSchedule sets the text, and RefreshSchedule can then be called whenever the stage
 * changes.
 */
using UnityEngine;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.CatWalk;
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Common;

public class CatWalkMainUI_Schedule : MonoBehaviour {

	[SerializeField] private CatWalkMainUI_ScheduleItem			m_scheduleItem1;
	[SerializeField] private CatWalkMainUI_ScheduleItem			m_scheduleItem2;
	[SerializeField] private CatWalkMainUI_ScheduleItem			m_scheduleItem3;
	[SerializeField] private CatWalkMainUI_ScheduleItem			m_scheduleItem4;
	[SerializeField] private CatWalkMainUI_PointLine			m_schedulePointLine1;
	[SerializeField] private CatWalkMainUI_PointLine			m_schedulePointLine2;
	[SerializeField] private CatWalkMainUI_PointLine			m_schedulePointLine3;

	public void InitSchedule () {
		// The shared title prefix is looked up once and prepended to each item's own numbered tip.
		string titleStr = SystemTips.GetTipsContent ("CatWalkScheduleItemTitle");

		//init schedule item
		m_scheduleItem1.InitScheduleItem (titleStr + SystemTips.GetTipsContent ("ChineseNum1"), SystemTips.GetTipsContent ("CatWalkSchedule1"));
		m_scheduleItem2.InitScheduleItem (titleStr + SystemTips.GetTipsContent ("ChineseNum2"), SystemTips.GetTipsContent ("CatWalkSchedule2"));
		m_scheduleItem3.InitScheduleItem (titleStr + SystemTips.GetTipsContent ("ChineseNum3"), SystemTips.GetTipsContent ("CatWalkSchedule3"));
		m_scheduleItem4.InitScheduleItem (titleStr + SystemTips.GetTipsContent ("ChineseNum4"), SystemTips.GetTipsContent ("CatWalkSchedule4"));
	}

	/// <summary>
	/// Calls Release, then hides the panel by deactivating its GameObject.
	/// </summary>
	void		OnClickClose() {
		Release();
		gameObject.SetActive(false);
	}

	public void RefreshSchedule () {
		// All four items are deselected first, so at most the item for the current stage ends up
		// selected.
		m_scheduleItem1.SetItemIsSelect (false);
		m_scheduleItem2.SetItemIsSelect (false);
		m_scheduleItem3.SetItemIsSelect (false);
		m_scheduleItem4.SetItemIsSelect (false);

		switch (CatWalkData.TimeStage) {
		case CatWalkTimeStage.SigningUp :
			m_scheduleItem1.SetItemIsSelect (true);
			break;
		case CatWalkTimeStage.BackstageNormal :
		case CatWalkTimeStage.BackstageLock :
			m_scheduleItem2.SetItemIsSelect (true);
			m_schedulePointLine1.SetPointLineIsLight(true);
			break;
		case CatWalkTimeStage.PKing :
			m_scheduleItem3.SetItemIsSelect (true);
			m_schedulePointLine1.SetPointLineIsLight(true);
			m_schedulePointLine2.SetPointLineIsLight(true);
			break;
		case CatWalkTimeStage.BackstagePhoto :
		case CatWalkTimeStage.End :
			m_scheduleItem4.SetItemIsSelect (true);
			m_schedulePointLine1.SetPointLineIsLight(true);
			m_schedulePointLine2.SetPointLineIsLight(true);
			m_schedulePointLine3.SetPointLineIsLight(true);
			break;
		default:
			break;
		}
	}

	public void Release ()
	{

	}
}
