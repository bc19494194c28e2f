/*
 * Serializable holder, not a component, for the name and score labels of one PK group and one
 * member. InitDanceGroupInfo and InitMemberInfo store the info and refresh its name and score.
 * RefreshTeamScore and RefreshMemberScore can then run again from the stored info. Each refresh
 * logs an error and changes nothing when its info or label is missing.
 */
using UnityEngine;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.CatWalk;

[System.Serializable]
public class CatWalkPKUIScoreNode
{
	[SerializeField]
	private UILabel						m_txtDanceGroupName;

	[SerializeField]
	private UINumLabel						m_txtDanceGroupScore;

	[SerializeField]
	private UILabel						m_txtMemberName;

	[SerializeField]
	private UILabel						m_txtMemberScore;
	
	private CatWalkBattleGroupInfo		m_GroupInfo;
	
	private CatWalkBattlePlayerInfo		m_PlayerInfo;

	public void InitDanceGroupInfo(CatWalkBattleGroupInfo groupInfo)
	{
		m_GroupInfo = groupInfo;

		RefreshDanceGroupName();
	
		RefreshTeamScore();
	}

	public void InitMemberInfo(CatWalkBattlePlayerInfo playerInfo)
	{
		m_PlayerInfo = playerInfo;

		RefreshMemberName();
		
		RefreshMemberScore();
	}

	private void RefreshDanceGroupName()
	{
		if (m_GroupInfo == null)
		{
			Debug.LogError("CatWalkPKUIScoreNode RefreshDanceGroupName, m_GroupInfo can not be null.");

			return;
		}

		if (m_txtDanceGroupName != null)
		{
			m_txtDanceGroupName.text = m_GroupInfo.m_strName;
		}
		else
		{
			Debug.LogError("CatWalkPKUIScoreNode SetDanceGroupName, m_txtDanceGroupName can not be null.");
		}
	}

	private void RefreshMemberName()
	{
		if (m_PlayerInfo == null)
		{
			Debug.LogError("CatWalkPKUIScoreNode RefreshMemberName, m_PlayerInfo can not be null.");
			
			return;
		}
		
		if (m_txtMemberName != null)
		{
			m_txtMemberName.text = m_PlayerInfo.m_strName;
		}
		else
		{
			Debug.LogError("CatWalkPKUIScoreNode SetMemberName, m_txtMemberName can not be null.");
		}
	}

	/// <summary>
	/// Public so the score can be redrawn without resetting the name; InitDanceGroupInfo must have
	/// run first.
	/// </summary>
	public void RefreshTeamScore()
	{
		if (m_GroupInfo == null)
		{
			Debug.LogError("CatWalkPKUIScoreNode RefreshTeamScore, m_GroupInfo can not be null.");

			return;
		}
		
		if (m_txtDanceGroupScore != null)
		{
			m_txtDanceGroupScore.SetNumValue(m_GroupInfo.m_nCurRoundScore);
		}
		else
		{
			Debug.LogError("CatWalkPKUIScoreNode RefreshTeamScore, m_txtDanceGroupScore can not be null.");
		}
	}

	/// <summary>
	/// Public for score updates; InitMemberInfo must have run first.
	/// </summary>
	public void RefreshMemberScore()
	{
		if (m_PlayerInfo == null)
		{
			Debug.LogError("CatWalkPKUIScoreNode RefreshMemberScore, m_PlayerInfo can not be null.");
			
			return;
		}
		
		if (m_txtMemberScore != null)
		{
            // "F0" prints no decimals and rounds a fractional score, so 87.6 shows "88".
            m_txtMemberScore.text = m_PlayerInfo.m_nCurScore.ToString("F0");
		}
		else
		{
			Debug.LogError("CatWalkPKUIScoreNode SetDanceGroupName, m_txtDanceGroupName can not be null.");
		}
	}
}
