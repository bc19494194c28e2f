/*
 * Pools indicator spots for the carousel. InitPicSpotList frees all pooled spots and hides them,
 * then reuses or instantiates one spot per picture. CheckSpot checks the first spot whose stored
 * index matches the current picture.
 */
using UnityEngine;

using System.Collections.Generic;

public class LanternPictureSpotList : MonoBehaviour
{
	[SerializeField] private UISimpleGrid   m_SimpleGrid;
	[SerializeField] private GameObject 	m_GoSpotPrebfab;
		
	/// <summary>
	/// Spots before this count in m_ListSpots are in use, and the rest are idle.
	/// </summary>
	private int 							m_nOccupyCount = 0;
	
	private List<LanternPictureSpotItem>	m_ListSpots = new List<LanternPictureSpotItem>();

	//初始化指示点列表
	public void InitPicSpotList(int spotCount)
	{
		RecycleOccupySpot();
		HideSpot();
		
		// Indices are assigned in descending order, so 3 pictures give the pooled items 2, 1, 0.
		for (int iIndex = (spotCount - 1); iIndex >= 0; iIndex--)
		{
			LanternPictureSpotItem item = OccupySpotItem();
			if (item != null)
			{
				item.SetPicSpotIndex(iIndex);
			}
		}
	}
		
	//指示点轮播处理
	public void CheckSpot(int index)
	{
		int spotListLenth = m_ListSpots.Count;
		for (int iIndex = 0; iIndex < spotListLenth; iIndex++)
		{
			LanternPictureSpotItem spotItem = m_ListSpots[iIndex];
			if (spotItem != null)
			{
				if (index == spotItem.PicSpotIndex)
				{
					spotItem.PicSpotRadio.CheckedInstantly = true;
					break;
				}
			}
			else
			{
				Debug.LogError("LanternPictureSpotList CheckSpot failed." +
				    "LanternPictureSpotItem can not be null");
			}
		}
	}
	
	//隐藏所有可用指示点
	private void HideSpot()
	{
		int spotListLenth = m_ListSpots.Count;
		// Hides every spot from m_nOccupyCount on, which after the reset means all of them.
		for (int iIndex = m_nOccupyCount; iIndex < spotListLenth; iIndex++)
		{
			m_ListSpots[iIndex].gameObject.SetActive(false);
		}
	}
	
	//回收占用的点列表
	private void RecycleOccupySpot()
	{
		m_nOccupyCount = 0;
	}
	
	//获得指示点列表
	private LanternPictureSpotItem OccupySpotItem()
	{
		LanternPictureSpotItem item = null;
		if (m_nOccupyCount < m_ListSpots.Count)
		{
			item = m_ListSpots[m_nOccupyCount];
			item.gameObject.SetActive(true);
			
			// The radio root is cleared while unchecking, then set to this list's transform so
			// that all spots share it.
			item.PicSpotRadio.radioButtonRoot = null;
			item.PicSpotRadio.CheckedInstantly = false;
			item.PicSpotRadio.radioButtonRoot = transform;
			
			m_nOccupyCount++;
		}
		else
		{
			// A new spot is cloned from the prefab only when no pooled one is free, and then it is
			// added to both the grid and the pool.
			GameObject goItem = (GameObject)Object.Instantiate(m_GoSpotPrebfab,
				m_GoSpotPrebfab.transform.position, m_GoSpotPrebfab.transform.rotation);
			
			if(goItem != null)
			{
				item = goItem.GetComponent<LanternPictureSpotItem>();
				if(item != null)
				{
					m_SimpleGrid.AddItemToGrid(goItem);

					item.PicSpotRadio.radioButtonRoot = null;
					item.PicSpotRadio.CheckedInstantly = false;
					item.PicSpotRadio.radioButtonRoot = transform;
					
					item.transform.localRotation = Quaternion.identity;
					
					m_ListSpots.Add(item);
					m_nOccupyCount++;
					
					GlobalFunc.SetFont(item.gameObject);
				}
				else
				{
					// A clone without the component is destroyed, and null is returned, which the
					// caller skips.
					Destroy(goItem);
				}
			}
		}
		
		return item;
	}
}
