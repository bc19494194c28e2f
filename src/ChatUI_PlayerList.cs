/*
 * Holds the grid for one friend type: the first InitList builds the grid with m_PageCount pages,
 * and later calls only refresh its cells.
 */
using UnityEngine;

public class ChatUI_PlayerList : MonoBehaviour
{
	[SerializeField] private UIOverlappedGrid m_RankGrid;
	[SerializeField] public FriendUI_OptionList friendOptionList;
	public PrideLor.Client.Logic.Friend.FriendType m_friendType;

	/// <summary>
	/// Only the first RefreshRank call rebuilds the grid; ReinitList rebuilds it without checking
	/// this flag.
	/// </summary>
	private bool hasInit = false;
	private int m_PageCount = 2;

	public void InitList(PrideLor.Client.Logic.Friend.FriendType sType)
	{
		m_friendType = sType;
		RefreshRank();
	}

	public void ReinitList(int nPage)
	{
		m_RankGrid.InitGrid(nPage);
	}

	public void ShowList()
	{
		m_RankGrid.ShowGrid();
	}

	private void RefreshRank()
	{
		if (hasInit == false)
		{
			hasInit = true;
			ReinitList(m_PageCount);
		}
		else
		{
			m_RankGrid.RefreshCell();
		}
	}
}
