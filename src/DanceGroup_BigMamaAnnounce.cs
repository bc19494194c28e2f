/*
 * Shows a one-line dance-group activity notice built from shared activity state: not open, in
 * progress with round, mode and target score, or succeeded with who won. SetAnnounce fills the
 * label and measures its printed width. If the text is wider than the clip panel, it left-aligns
 * the label and sets it to scroll after a one-second pause; otherwise it centers it. Update counts
 * the pause down, then moves the label left and wraps it back to the right once it has passed
 * fully out.
 */
using UnityEngine;

using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Data.Tips;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Model;
using PrideLor.Client.Common;

public class DanceGroup_BigMamaAnnounce : MonoBehaviour
{
	[SerializeField]
	UILabel						m_LabelContent;
	
	[SerializeField]
	UIPanel						m_CullingPanel;
	
	/// <summary>
	/// Position used when the text fits and is centered.
	/// </summary>
	[SerializeField]
	Vector3						m_VecStatic = Vector3.zero;
	/// <summary>
	/// Start position for scrolling text; the wrap point and restart point are both derived from
	/// its x.
	/// </summary>
	[SerializeField]
	Vector3						m_VecDynamic = Vector3.zero;
	
	
	bool						m_bNeedMoving = false;
	int							m_nContentWidth;
	
	/// <summary>
	/// Seconds to wait before scrolling starts; Update treats exactly 0 as expired.
	/// </summary>
	float						m_fWaitTime = 1f;
	/// <summary>
	/// Scroll speed in local units per second.
	/// </summary>
	float						m_fSpeed = 20f;
	
	
	
	public void SetAnnounce()
	{
		string strContent = string.Empty;
		if(DanceGroupBigMamaData.m_nCurActivityState == (int)EBigMamaActivityState.NOT_OPEN)
		{
			strContent = SystemTips.GetTipsContent("BigMama_ActivityNotOpen");
		}
		else if(DanceGroupBigMamaData.m_nCurActivityState == (int)EBigMamaActivityState.IN_PROGRESS)
		{
			string strModel = string.Empty;
			if(DanceGroupBigMamaData.m_nCurStageMode == (byte)SongMode.RandomMode)
			{
				strModel = SystemTips.GetTipsContent("Room_ModeRandom");
			}
			else
			{
				CModelInfo model = ModelDataMgr.GetModelByID(DanceGroupBigMamaData.m_nCurStageMode);
				if(model != null)
				{
					strModel = model.m_strModelName;
				}
			}
			// The first template argument is passed empty in every call here.
			strContent = SystemTips.GetTipsContent("BigMama_ActivityInProgress", new string[]
																				{
																					string.Empty, 
																					DanceGroupBigMamaData.m_nCurStageRound.ToString(), 
																					strModel, 
																					DanceGroupBigMamaData.m_nTargetScore.ToString()
																				});
		}
		else if(DanceGroupBigMamaData.m_nCurActivityState == (int)EBigMamaActivityState.SUCCEED)
		{
			// A beater type other than the three listed leaves the content empty, as does an
			// unrecognised activity state.
			string strBeaterType = string.Empty;
			if(DanceGroupBigMamaData.m_nBeaterType == (int)EBigMamaBeaterType.XiaoLian)
			{
				strBeaterType = SystemTips.GetTipsContent("BigMama_XiaoLian");
				
				strContent = SystemTips.GetTipsContent("BigMama_ActivitySuccess_Npc", new string[]
																					{
																						string.Empty, 
																						strBeaterType
																					});
			}
			else if(DanceGroupBigMamaData.m_nBeaterType == (int)EBigMamaBeaterType.XiaoRuan)
			{
				strBeaterType = SystemTips.GetTipsContent("BigMama_XiaoRuan");
				
				strContent = SystemTips.GetTipsContent("BigMama_ActivitySuccess_Npc", new string[]
																					{
																						string.Empty, 
																						strBeaterType
																					});
			}
			else if(DanceGroupBigMamaData.m_nBeaterType == (int)EBigMamaBeaterType.Player)
			{
				strContent = SystemTips.GetTipsContent("BigMama_ActivitySuccess", new string[]
																				{
																					string.Empty, 
																					DanceGroupBigMamaData.m_strRoleName
																				});
			}
		}
		
		m_LabelContent.text = strContent;
		
		//计算字符串的显示宽度
		m_nContentWidth = Mathf.CeilToInt(GlobalValue.s_UIFont.CalculatePrintedSize(m_LabelContent.text, false, UIFont.SymbolStyle.None).x * m_LabelContent.cachedTransform.localScale.x);
		
		// The line width is padded by 20 beyond the measured width.
		m_LabelContent.lineWidth = m_nContentWidth + 20;
		
		// clipRange.z is the panel's visible width; e.g. with a 300-wide panel, 420-wide text
		// scrolls while 250-wide text stays centered.
		if(m_nContentWidth > m_CullingPanel.clipRange.z)
		{
			m_bNeedMoving = true;
			
			m_LabelContent.pivot = UIWidget.Pivot.Left;
			
			m_LabelContent.cachedTransform.localPosition = m_VecDynamic;
			
			m_fWaitTime = 1f;
		}
		else
		{
			m_bNeedMoving = false;
			
			m_LabelContent.pivot = UIWidget.Pivot.Center;
			
			m_LabelContent.cachedTransform.localPosition = m_VecStatic;
		}
	}
	
	void Update()
	{
		// Clamped to exactly 0 so the equality check below can start the scroll.
		if(m_fWaitTime > 0f)
		{
			m_fWaitTime -= Time.deltaTime;
			if(m_fWaitTime <= 0)
			{
				m_fWaitTime = 0f;
			}
		}
		
		if(m_bNeedMoving && m_fWaitTime == 0f)
		{
			MoveAnnounce(Time.deltaTime);
		}
	}
	
	void MoveAnnounce(float time)
	{
		float fMoveVal = m_fSpeed * time;
		
		// y and z are set to 0 and -5 on every step, not taken from m_VecDynamic.
		m_LabelContent.cachedTransform.localPosition = new Vector3(m_LabelContent.cachedTransform.localPosition.x - fMoveVal, 0f, -5f);
		
		
		// Wraps when the label's x reaches start x minus text width, and restarts at start x plus
		// panel width; e.g. start -150, width 420, panel 300 wraps at -570 and reappears at 150.
		if(m_LabelContent.cachedTransform.localPosition.x <= m_VecDynamic.x - m_nContentWidth)
		{
			m_LabelContent.cachedTransform.localPosition = m_VecDynamic + new Vector3(m_CullingPanel.clipRange.z, 0f, 0f);
		}
	}
	
}
