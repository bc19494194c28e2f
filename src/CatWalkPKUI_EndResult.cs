/*
 * Shows the final PK result. CatWalkPKUI_EndResult fills a left and a right
 * CatWalkPKRoundResultNode from CatWalkBattleData's dance group info. Each node marks the winner,
 * shows the name and score, and loads the group's badge texture asynchronously.
 * ReleaseCurRoundResult releases those textures again.
 */
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Network.CatWalk;
using UnityEngine;

[System.Serializable]
public class CatWalkPKRoundResultNode
{
	[SerializeField]
	private GameObject m_objWin;

	[SerializeField]
	private UITexture m_picDanceGroupIcon;

	[SerializeField]
	private GameObject m_LoadingTexture;

	[SerializeField]
	private UILabel m_txtDanceGroupName;

	[SerializeField]
	private UINumLabel m_txtNumLabel;

	/// <summary>
	/// Name of the requested badge texture, kept so ReleaseNode releases the same texture with the
	/// same callback.
	/// </summary>
	private string m_strGroupIcon;

	public void InitRoundResultNode(uint nDanceGroupID, string strDanceGroupName, int nScore, ushort nGroupLogoID)
	{
		if (CatWalkBattleData.WinRoundDanceGroupID == nDanceGroupID)
		{
			m_objWin.SetActive(true);
		}
		else
		{
			m_objWin.SetActive(false);
		}
		// For example, badge 12 gives "t_tuan_12"; the texture is applied later in LoadIconFinish.
		m_strGroupIcon = "t_tuan_" + nGroupLogoID;
		PrideLor.Client.Loader.IconLoader.LoadTextureAsync(m_strGroupIcon, LoadIconFinish);
		m_txtDanceGroupName.text = strDanceGroupName;
		m_txtNumLabel.SetNumValue(nScore);
	}

	public void ReleaseNode()
	{
		// The name is cleared after release, so a second call does nothing.
		if (!string.IsNullOrEmpty(m_strGroupIcon))
		{
			PrideLor.Client.Loader.IconLoader.ReleaseTexture(m_strGroupIcon, LoadIconFinish);
			m_strGroupIcon = null;
		}
	}

	private void LoadIconFinish(string strIcon)
	{
		Texture texture = PrideLor.Client.Loader.IconLoader.GetTexture(strIcon);
		if (texture != null)
		{
			m_picDanceGroupIcon.mainTexture = texture;
		}
		else
		{
			Debug.LogError("CatWalkPKResultNode LoadIconFinish,there is no texture: " + strIcon);
		}
		// The loading indicator is hidden whether or not the texture was found.
		EnableLoadingTexture(false);
	}

	private void EnableLoadingTexture(bool isEnable)
	{
		m_LoadingTexture.SetActive(isEnable);
	}
}

public class CatWalkPKUI_EndResult : MonoBehaviour
{
	[SerializeField]
	private CatWalkPKRoundResultNode m_leftPart;

	[SerializeField]
	private CatWalkPKRoundResultNode m_rightPart;

	public void InitCurRoundResult()
	{
		CatWalkBattleGroupInfo leftDanceGroupInfo = CatWalkBattleData.LeftDanceGroupInfo;
		if (leftDanceGroupInfo != null)
		{
			// The group's current-round score and badge ID are what the node displays.
			m_leftPart.InitRoundResultNode(leftDanceGroupInfo.m_nID, leftDanceGroupInfo.m_strName, leftDanceGroupInfo.m_nCurRoundScore, leftDanceGroupInfo.m_nBadge);
		}
		else
		{
			Debug.LogError("CatWalkPKUI_CurRoundResult InitCurRoundResult, gtLeftInfo can not be null.");
		}
		CatWalkBattleGroupInfo rightDanceGroupInfo = CatWalkBattleData.RightDanceGroupInfo;
		if (rightDanceGroupInfo != null)
		{
			m_rightPart.InitRoundResultNode(rightDanceGroupInfo.m_nID, rightDanceGroupInfo.m_strName, rightDanceGroupInfo.m_nCurRoundScore, rightDanceGroupInfo.m_nBadge);
		}
		else
		{
			Debug.LogError("CatWalkPKUI_CurRoundResult InitCurRoundResult, gtRightInfo can not be null.");
		}
	}

	public void ReleaseCurRoundResult()
	{
		m_leftPart.ReleaseNode();
		m_rightPart.ReleaseNode();
	}
}
