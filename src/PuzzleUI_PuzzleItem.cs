/*
 * Displays one puzzle in a scrolling grid cell: its picture texture plus the piece objects that
 * cover it. The grid calls OnCellCreate, OnCellAdd and OnCellShow. OnCellShow decides whether to
 * reload the texture through the SetPuzzle coroutine or only to refresh the pieces. Piece states
 * come from the PuzzleInfo. The press highlight depends on how many of the puzzle's normal or
 * special items the main player holds. Clicks on a piece are forwarded to PuzzleUI_Control with
 * this cell's puzzle id and the piece index.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using PrideLor.Client.Network.Puzzle;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;
using PrideLor.Client.Common;

public class PuzzleUI_PuzzleItem : MonoBehaviour
{
	[SerializeField]
	private UITexture m_Tex = null;
	[SerializeField]
	private PuzzleUI_Piece[] m_Pieces = null;

	private PuzzleUI_Control m_Control = null;

	private int m_PuzzleId = -1;
	public PuzzleInfo m_PuzzleInfo = null;
	private bool m_AlreadyShow = false;

	private string m_PuzzlecName = string.Empty;
	
	public void ReleaseTex()
	{
		m_Tex.mainTexture = null;
	}

	public void OpenPiece(int index)
	{
		// The index is not range-checked here. It must be a valid slot in m_Pieces.
		m_Pieces[index].OpenPiece();
		RefreshPressEffect();
	}

	private void RefreshPieces()
	{
		m_AlreadyShow = true;
		for (int i = 0; i < m_PuzzleInfo.m_PieceState.Count; i++)
		{
			// Only pieces whose state entry equals 0x30 are shown. Every other value hides the
			// piece. Slots without a piece object are skipped.
			bool show = m_PuzzleInfo.m_PieceState[i] == 0x30 ? true : false;

			if (m_Pieces[i] != null)
			{
				m_Pieces[i].InitPiece(show);
			}
		}
		RefreshPressEffect();
	}

	private void RefreshPressEffect()
	{
		// 玩家自己
		PlayerBase newPlayer = CommonLogicData.MainPlayer;
		if (newPlayer == null)
		{
			Debug.LogError("PuzzleUI_PuzzleItem RefreshPressEffect, NewPlayer can not be null.");
			return;
		}

		uint normalCout = newPlayer.RoleItem.GetAllItemTotalCount(m_PuzzleInfo.m_NormalItem.m_nItemID);
		uint specialCount = newPlayer.RoleItem.GetAllItemTotalCount(m_PuzzleInfo.m_SpecialItem.m_nItemID);

		bool show = false;

		// && binds tighter than ||. So the highlight shows when the normal item count is met, or
		// when a special item is required (count above zero) and enough of it is held. A special
		// requirement of zero never enables it alone.
		if (normalCout >= m_PuzzleInfo.m_NormalItem.m_nCount ||
		    specialCount >= m_PuzzleInfo.m_SpecialItem.m_nCount &&
			m_PuzzleInfo.m_SpecialItem.m_nCount > 0)
		{
			show = true;
		}

		for (int i = 0; i < m_PuzzleInfo.m_PieceState.Count; i++)
		{
			if (m_Pieces[i] != null &&
			    m_Pieces[i].gameObject.activeSelf)
			{
				m_Pieces[i].SetPressEffect(show);
			}
		}
	}

	/// <summary>
	/// Hides the picture while loading and drives the loader's enumerator one step per frame. It
	/// then shows the texture if one was found. It records the info and rebuilds the pieces even
	/// when the texture name is empty.
	/// </summary>
	private IEnumerator SetPuzzle(PuzzleInfo info)
	{
        m_Tex.gameObject.SetActive(false);

        string picName =  info.m_TextureName;
		if (!string.IsNullOrEmpty(picName))
		{
            m_PuzzlecName = info.m_TextureName;
			IEnumerator itor = UIWndLoader.LoadTexture(picName);
			while (itor.MoveNext())
			{
				yield return null;
			}

			Texture tex = UIWndLoader.GetTexture(picName);
			if (tex != null)
			{
				m_Tex.mainTexture = tex;
                m_Tex.gameObject.SetActive(true);
			}
			else
			{
				Debug.LogError("texture : " + picName + " is not exist !");
			}
            
            // The control is notified even if the texture failed to load, so the list can still
            // position itself.
            m_Control.OnCellLoadFinish( info );
		}
		else
		{
			Debug.LogError("Puzzle picture error.pictureName can not be null !");
		}

        m_PuzzleId = info.m_PuzzleID;
        m_PuzzleInfo = info;

		RefreshPieces();
	}

	// MonoBehaviour 数据回调函数列表	BEGIN

	private void OnCellCreate(List<object> attachData)
	{
		m_Control = (PuzzleUI_Control)attachData[0];
	}

	private void OnCellAdd()
	{
		GlobalFunc.SetFont(gameObject);
	}

	private void OnCellShow(object refreshData)
	{
		PuzzleInfo info = (PuzzleInfo)refreshData;

		bool isChangePuzzleInfo = false;
		// This is a reference comparison: a new PuzzleInfo object with identical contents still
		// triggers a reload.
		if (m_PuzzleInfo == null || m_PuzzleInfo != info)
		{
			isChangePuzzleInfo = true;
		}
        bool isChangePuzzleID = false;
        if (m_PuzzleId != info.m_PuzzleID)
        {
            isChangePuzzleID = true;
        }
        bool isChangePuzzleName = false;
        if (m_PuzzlecName.Equals(info.m_TextureName) == false)
		{
			isChangePuzzleName = true;
        }
		bool isChangePuzzleTexture = false;
		// A texture cleared by ReleaseTex also forces a reload the next time the cell is shown.
		if (m_Tex.mainTexture == null)
        {
			isChangePuzzleTexture = true;
		}

		if (isChangePuzzleInfo == true || isChangePuzzleID == true || isChangePuzzleName == true || isChangePuzzleTexture == true)
		{
			// 重新加载
			StopCoroutine("SetPuzzle");

			// The previous texture is released before the new load, so each cell holds at most one
			// loaded texture name.
			if (m_PuzzlecName != string.Empty)
			{
				UIWndLoader.ReleaseTexture(m_PuzzlecName);
				m_PuzzlecName = string.Empty;
			}

			StartCoroutine("SetPuzzle", info);
		}
        else if (m_PuzzleInfo != null && m_AlreadyShow == false)
		{
			// 根据服务器数据刷新敲打次数状态
			RefreshPieces();
		}
	}

	private void OnDisable()
	{
		m_AlreadyShow = false;
	}

	// MonoBehaviour 数据回调函数列表	END

	// MonoBehaviour NGUI功能函数列表	BEGIN
	private void OnClickPiece(GameObject go)
	{
		if (go != null)
		{
			PuzzleUI_Piece piece = go.GetComponent<PuzzleUI_Piece>();
            if (piece != null)
			{
				// m_PuzzleId is -1 until SetPuzzle has finished, so a click during loading sends
				// -1.
				m_Control.RequestOpenPiece(m_PuzzleId, piece.Index);
			}
		}
	}
	// MonoBehaviour NGUI功能函数列表	END
}
