/*
 * Grid row cell for ranks after the top three, showing up to two entries. OnCellCreate links drag
 * input to the attached panel, Start and OnCellAdd apply the font. OnCellShow fills each side from
 * a CatWalkAmuseRankGroupInfo and hides a side with no entry.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Network.CatWalk;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;

public class CatWalkAmuseUI_RankGroup : MonoBehaviour {

	[SerializeField]
	private UIDragPanelContents     	m_DragContent;

	[SerializeField]
	private CatWalkAmuseUI_RankItem 	m_rankItemLeft;

	[SerializeField]
	private CatWalkAmuseUI_RankItem     m_rankItemRight;

	void Start () 
	{
        GlobalFunc.SetFont(this.gameObject);        
	}

     void OnCellCreate(List<object> attachData)
    {
		UIDraggablePanel listPanel = (UIDraggablePanel)attachData[0];
		
		m_DragContent.draggablePanel = listPanel;
    }

	void OnCellAdd()
	{
        GlobalFunc.SetFont(this.gameObject);
    }
	
	void OnCellShow (object refreshData)
	{
		// With "as", a wrong type gives null and the next line throws; refreshData must be a
		// CatWalkAmuseRankGroupInfo.
		CatWalkAmuseRankGroupInfo rankGroup = refreshData as CatWalkAmuseRankGroupInfo;
		
		TShowTopInfo rankInfoLeft = rankGroup.m_leftInfo;

		if (m_rankItemLeft == null || m_rankItemRight == null)
		{
			Debug.LogError("CatWalkAmuseUI_RankGroup OnCellShow, m_rankItemLeft == null || m_rankItemRight == null, Check it!");

			return;
		}

		if (rankInfoLeft != null)
		{	
			// The stored list position is passed, so list index 5 shows as rank 6.
			m_rankItemLeft.InitRankListItem(rankInfoLeft, rankGroup.m_nLeftIndex);
			
			m_rankItemLeft.gameObject.SetActive(true);	
		}
		else
		{
			// An odd-length list leaves the last row's right side empty, and it is hidden here.
			m_rankItemLeft.gameObject.SetActive(false);
		}

		TShowTopInfo rankInfoRight = rankGroup.m_rightInfo;
		
		if (rankInfoRight != null)
		{	
			m_rankItemRight.InitRankListItem(rankInfoRight, rankGroup.m_nRightIndex);
			
			m_rankItemRight.gameObject.SetActive(true);	
		}
		else
		{
			m_rankItemRight.gameObject.SetActive(false);
		}
	}
}
