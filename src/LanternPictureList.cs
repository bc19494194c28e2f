/*
 * Runs an auto-scrolling picture carousel. InitPictureList stores the infos, builds one indicator
 * spot per picture and fills the draggable grid. Update adds up elapsed seconds and, every
 * m_nMoveInterval seconds, advances the index. A non-zero index springs the panel one cell
 * further, and index 0 rebuilds the grid at its start. FinishMove clears the moving flag and
 * checks the matching spot.
 */
using System.Collections.Generic;
using UnityEngine;

using PrideLor.Client.Loader;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Network;

public class LanternPictureList : MonoBehaviour
{
	[SerializeField] private LanternPictureSpotList 	m_SpotList;
	
	[SerializeField] private UIDraggablePanel 			m_DragPanel;
	[SerializeField] private UIDraggableGrid			m_DragGrid;
	[SerializeField] private Vector3					m_VectShifting  = Vector3.zero;
	
	[SerializeField] private int 						m_nMoveInterval = 5;
	
	private SpringPanel  								m_SpringPanel = null;	
	
	private List<LanternPictureInfo>					m_ListPictureInfos = new List<LanternPictureInfo>();
	private List<string>								m_ListIconNames = new List<string>();
	
	private bool										m_bIsMoving;
	/// <summary>
	/// This holds seconds accumulated since the last move, and it is reset to 0 when a move starts.
	/// </summary>
	private float										m_nMoveDuration;
	private int                                         m_nPictureIndex;
	
	//初始化图片列表
	public void InitPictureList(List<LanternPictureInfo> picNameList)
	{
		gameObject.SetActive(true);
		
		m_ListPictureInfos = picNameList;
		
		//初始化指示点列表
		m_SpotList.InitPicSpotList(picNameList.Count);
		
		// Any running spring is stopped so that it cannot keep moving the panel after the reset.
		if (m_SpringPanel != null)
		{
			m_SpringPanel.enabled = false;
			m_SpringPanel = null;
		}
			
		m_nPictureIndex = 0;
		RefreshPictureList();
	}

	//重新初始化图片列表
	public void ReinitPictureList()
	{
		m_nPictureIndex = 0;
		RefreshPictureList();
	}
	
	//清理图片列表
	public void ClearPictureList()
	{
		gameObject.SetActive(false);
		
		foreach (string picName in m_ListIconNames)
		{
			IconLoader.ReleaseTexture(picName, null);
		}
	}

	private void Awake()
	{
		m_DragGrid.InitOffset(m_VectShifting);
		m_DragGrid.AttachData(this);
	}
	
	//定时图片轮播
	private void Update()
    {
		if (m_ListPictureInfos.Count > 1 && !m_bIsMoving)
		{
			m_nMoveDuration += Time.deltaTime;
			// The seconds are truncated before the comparison. With an interval of 5, the move
			// fires on the first frame where the total is between 5.0 and 5.99.
			if (m_nMoveDuration != 0 && (int)m_nMoveDuration == m_nMoveInterval)
			{	
				m_nMoveDuration = 0;
				if (m_nPictureIndex < (m_ListPictureInfos.Count - 1))
				{
					m_nPictureIndex++;
				}
				else
				{
					m_nPictureIndex = 0;
				}
			
				MovePicture(m_nPictureIndex);
			}
		}
	}
	
	//根据图片信息列表来刷新图片列表
	private void RefreshPictureList()
	{
		m_DragGrid.ClearData();
		m_DragGrid.RefreshGrid();
		m_DragPanel.ResetPosition();
	
		int listLenth = m_ListPictureInfos.Count;
		for (int iIndex = 0; iIndex < listLenth; iIndex++)
		{
			LanternPictureInfo pictureInfo = m_ListPictureInfos[iIndex];
			if (pictureInfo != null)
			{
				m_DragGrid.AddData(pictureInfo);
				// The names are recorded so that ClearPictureList can release their textures.
				m_ListIconNames.Add(pictureInfo.m_PictureSpriteName);
			}
			else
			{
				Debug.LogError("LanternPictureList RefreshPictureList failed." +
				    "LanternPictureInfo can not be null.");
			}
		}
		
		m_DragGrid.RefreshGrid();
		// The list ends idle, with the spot for the current index checked.
		FinishMove();
	}
	
	//图片轮播的滑动特效
	private void MovePicture(int index)
	{
		m_bIsMoving = true;
		// Wrapping to 0 rebuilds the list instead of springing backwards.
		if (index == 0)
		{
			RefreshPictureList();
		}
		else
		{
			// With a cell width of 400 and index 2, the target is x = -800.
			Vector3 targetPos = new Vector3(-(m_DragGrid.CellWidth * index), 0, 0);
			m_SpringPanel = SpringPanel.Begin(m_DragPanel.gameObject, targetPos, 10);
			m_SpringPanel.onFinished = new SpringPanel.OnFinished(FinishMove);
		}
	}
	
	//图片轮播结束的处理
	private void FinishMove()
	{
		m_bIsMoving = false;
		m_SpotList.CheckSpot(m_nPictureIndex);
	}
}
