/*
 * One page cell of the medal-obtaining grid, owning a pool of reusable item rows. On select or
 * refresh it makes itself the list's current unit. CreateMedalGettingItems receives the page's
 * conditions. It reuses pooled rows in order, creates new ones when the pool runs short, hides the
 * rest, and syncs the parent grid with the page and MaxPage. m_nUsePos is the pool cursor that
 * GetEmptyItemNode advances and FreeEmptyItemNode resets.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Network.Medal;


public class MedalUI_GettingMedalUnit : UIOverlappedCell {
	
    [SerializeField]
	private UISimpleGrid m_selfGrid;			//only for clear prefabGettingItems when clear
	[SerializeField]
	private MedalUI_GettingMedalItem m_preItem;
    private MedalUI_GettingMedal m_Control;
    private MedalUI_GettingMedalList m_ItemList;
	
	//item manage
	private Dictionary<MedalConditionInfo,MedalUI_GettingMedalItem> m_dicGettingItem = new Dictionary<MedalConditionInfo, MedalUI_GettingMedalItem>();
	/// <summary>
	/// The pool grows as pages need more rows; hiding only deactivates rows, it never removes them.
	/// </summary>
	private List<MedalUI_GettingMedalItem> m_ListItem = new List<MedalUI_GettingMedalItem>();
	/// <summary>
	/// Count of rows handed out since the last reset; it is also the index of the next row to
	/// reuse.
	/// </summary>
	private int m_nUsePos;
	
    public int LibraryPage
    {
        get { return mCellIndex; }
    }

    #region unit methods

    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        // The index stays 0 until OnCellShow assigns the real one.
        mCellIndex = 0;
        m_Control = NGUITools.FindInParents<MedalUI_GettingMedal>(gameObject);
        m_ItemList = NGUITools.FindInParents<MedalUI_GettingMedalList>(gameObject);
    }

    public override void OnCellSelect(int nCellIndex)
    {
        if (mCellIndex == nCellIndex)
        {
            // A select for a different index only logs an error and loads nothing.
            m_ItemList.ChangeCurUnit(this);
        }
        else
        {
            Debug.LogError("Medal_GettingUnit OnCellSelect," + mCellIndex + " != " + nCellIndex);
        }
    }

    public override void OnCellRefresh(int nCellIndex)
    {
        if (mCellIndex == nCellIndex)
        {
            m_ItemList.ChangeCurUnit(this);
        }
        else
        {
            Debug.LogError("Medal_GettingUnit OnCellRefresh," + mCellIndex + " != " + nCellIndex);
        }
    }

    public override void OnCellShow(int nCellIndex)
    {
        mCellIndex = nCellIndex;
    }

    public override void OnCellHide()
    {
        // Hiding the cell frees and deactivates every pooled row.
        mCellIndex = 0;
        HideAllItems();
    }

    void OnDestory()
    {
        // Destroys the grid's item objects and empties the pool list.
        m_selfGrid.DestoryItems();
        m_ListItem.Clear();
    }

    void OnDisable()
    {
        OnCellHide();
    }

    #endregion

    #region Create and item pool methods

    public void CreateMedalGettingItems(int nPage, List<MedalConditionInfo> listInfos)
    {
        // The map is rebuilt for each page; each MedalConditionInfo must appear once, because
        // Dictionary.Add throws on a repeated key.
        m_dicGettingItem.Clear();
        m_nUsePos = 0;
        for (int i = 0; i < listInfos.Count; i++){
            MedalUI_GettingMedalItem item = GetEmptyItemNode();
            if (item != null)
            {
                m_dicGettingItem.Add(listInfos[i], item);
                item.InitGettingItem(listInfos[i]);
            }
        }
        // Hides pooled rows past the page's count and resets the cursor; with 3 conditions and 5
        // pooled rows, rows 3 and 4 are freed and hidden.
        FreeEmptyItemNode(listInfos.Count);
		// Paging uses the controller's MaxPage, so InitMedalGettingList on the controller must
		// have run first.
		mParentGrid.SyncCell(nPage, m_Control.MaxPage);
	}

    private MedalUI_GettingMedalItem GetEmptyItemNode()
    {
        MedalUI_GettingMedalItem returnObj = null;
        // A new row is made only when the cursor has reached the pool size; with 2 pooled rows and
        // the cursor at 2, a third is created.
        if (m_ListItem.Count <= m_nUsePos)
        {
            GameObject obj = (GameObject)Instantiate(m_preItem.gameObject);
            if (obj != null)
            {
                // The scale is reset to one before the row is added to the grid.
                obj.transform.localScale = Vector3.one;
                returnObj = obj.GetComponent<MedalUI_GettingMedalItem>();
                m_ListItem.Add(returnObj);
                m_selfGrid.AddItemToGrid(obj);
            }
            else
            {
                Debug.LogError("MedalUI_GettingMedalUnit GetEmptyItemNode, Instantiate return null object.");
            }
        }
        else
        {
            returnObj = m_ListItem[m_nUsePos];
        }
        if (returnObj != null)
            returnObj.gameObject.SetActive(true);
        else
            Debug.LogError("MedalUI_GettingMedalUnit GetEmptyItemNode, returnObj can not be null.");
        // The cursor advances even when no row was produced.
        m_nUsePos++;
        return returnObj;
    }
	
	public void FreeEmptyItemNode(int nPos){
		m_nUsePos = 0;
		// A position at or past the pool size hides nothing; only the cursor reset happens.
		if(nPos >= m_ListItem.Count) {
			return;
		}
		for(int i = nPos;i < m_ListItem.Count;i++){
			m_ListItem[i].FreeResources();
			m_ListItem[i].gameObject.SetActive(false);
		}
	}

    public void HideAllItems()
    {
        for (int i = 0; i < m_ListItem.Count; i++)
        {
            m_ListItem[i].FreeResources();
            m_ListItem[i].gameObject.SetActive(false);
        }
    }

    #endregion

}
