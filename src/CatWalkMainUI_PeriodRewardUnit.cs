/*
 * A pooled cell of the overlapped reward grid; its cell index is the page it shows. When it is
 * selected or refreshed, it asks the owning list for that page's data, and the list calls
 * CreateItems back. CreateItems reuses or creates item objects, shows a title line for each
 * non-empty group, stacks everything downwards and syncs the parent grid.
 */
using UnityEngine;
using PrideLor.Client.Network.CatWalk;
using System.Collections.Generic;

public class CatWalkMainUI_PeriodRewardUnit : UIOverlappedCell
{
    [SerializeField]
    private CatWalkMainUI_RewardItem m_preItem;
    [SerializeField]
    private UISimpleGrid m_selfGrid;


    [SerializeField]
	private GameObject 	m_objCurrentRewardTitleLine;
    [SerializeField]
	private GameObject 	m_objNextRewardTitleLine;
    /// <summary>
    /// Spacing values are applied twice per element, once before placing it and once after, so each
    /// title takes twice m_nSpaceTitle of height.
    /// </summary>
    [SerializeField]
    private float       m_nSpaceTitle;
    [SerializeField]
    private float       m_nSpaceItem;

    private CatWalkMainUI_PeriodRewardList m_ItemList;

    /// <summary>
    /// Number of pool entries handed out since the last FreeEmptyItemNode, which sets it back to 0.
    /// </summary>
    private int m_nUsePos = 0;

    private List<CatWalkMainUI_RewardItem> m_ListItem = new List<CatWalkMainUI_RewardItem>();

    public int CurPage
    {
        get
        {
            return mCellIndex;
        }
    }

    private void Awake()
    {
		
		GlobalFunc.SetFont(m_objCurrentRewardTitleLine);
		GlobalFunc.SetFont(m_objNextRewardTitleLine);
		m_objCurrentRewardTitleLine.SetActive(false);
		m_objNextRewardTitleLine.SetActive(false);
    }

    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        // The index starts at 0 whatever nCellIndex is; the real page is assigned by OnCellShow.
        mCellIndex = 0;

        m_ItemList = NGUITools.FindInParents<CatWalkMainUI_PeriodRewardList>(gameObject);
    }

    public override void OnCellSelect(int nCellIndex)
    {
        // Only acts when the request is for the page this cell currently shows.
        if (mCellIndex == nCellIndex)
        {
            m_ItemList.ChangeCurUnit(this);
        }
        else
        {
            Debug.LogError("Overlapped cell select error!");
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
            Debug.LogError("Overlapped cell refresh error!");
        }
    }

    public override void OnCellShow(int nCellIndex)
    {
        mCellIndex = nCellIndex;
    }

    public override void OnCellHide()
    {
		m_objCurrentRewardTitleLine.gameObject.SetActive(false);
		m_objNextRewardTitleLine.gameObject.SetActive(false);

        // Hiding resets the page and releases every pooled item.
        mCellIndex = 0;

        HideAllItem();
    }

    private void OnDestory()
    {
        m_selfGrid.DestoryItems();
    }

    /// <summary>
    /// Disabling the object has the same effect as hiding the cell.
    /// </summary>
    private void OnDisable()
    {
        OnCellHide();
    }
    
    public void CreateItems(List<CatWalkRewardInfo> curRewardList, List<CatWalkRewardInfo> nextRewardList, int nPage, int nMaxPage)
    {
		m_objCurrentRewardTitleLine.SetActive(false);
		m_objNextRewardTitleLine.SetActive(false);

		List<GameObject> listCurrRewardItem = new List<GameObject>();
		List<GameObject> listNextRewardItem = new List<GameObject> ();

        // The counts are the list lengths and are used below as the number of pool entries to keep
        // visible.
        int nCurPoolCount = 0;
        if(null != curRewardList && 0 != curRewardList.Count)
        {
			nCurPoolCount = curRewardList.Count;
            for (int i = 0; i < curRewardList.Count; i++)
            {
                if (curRewardList[i] != null)
                {
                    CatWalkMainUI_RewardItem rewardItem = GetEmptyItemNode();
                    if (rewardItem != null)
                    {
                        rewardItem.InitItem(curRewardList[i]);
                        // Only current-period rewards get an active receive button; next-period
                        // rewards are shown with it disabled.
                        rewardItem.EnableReceiveRewardBtn(true);
                        listCurrRewardItem.Add (rewardItem.gameObject);
                    }
                }
                else
                {
                    Debug.LogError("CatWalkMainUI_RewardUnit CreateItems, curRewardList can not be null, Index : " + i);
                }
            }
            m_objCurrentRewardTitleLine.SetActive(true);
        }

        int nNextPoolCount = 0;
        if(null != nextRewardList && 0 != nextRewardList.Count)
        {
			nNextPoolCount = nextRewardList.Count;
            for (int i = 0; i < nextRewardList.Count; i++)
            {
                if (nextRewardList[i] != null)
                {
                    CatWalkMainUI_RewardItem rewardItem = GetEmptyItemNode();
                    if (rewardItem != null)
                    {
                        rewardItem.InitItem(nextRewardList[i]);
                        rewardItem.EnableReceiveRewardBtn(false);
                        listNextRewardItem.Add (rewardItem.gameObject);
                    }
                }
                else
                {
                    Debug.LogError("CatWalkMainUI_RewardUnit CreateItems, nextRewardList can not be null, Index : " + i);
                }
            }
            m_objNextRewardTitleLine.SetActive(true);
        }
        // Hides pool entries past the used count and resets the hand-out position for the next
        // fill.
        FreeEmptyItemNode(nCurPoolCount + nNextPoolCount);

		// Example with title spacing 20 and item spacing 30: the current title sits at −20, the
		// first item at −70, the second at −130, and the next title at −180.
		float fCurPosY = 0;
		if (m_objCurrentRewardTitleLine.activeSelf) 
		{
			fCurPosY -= m_nSpaceTitle;
			m_objCurrentRewardTitleLine.transform.localPosition = new Vector3(0, fCurPosY, 0);
			fCurPosY -= m_nSpaceTitle;
		}
		for (int i = 0; i < listCurrRewardItem.Count; i++) 
		{
			fCurPosY -= m_nSpaceItem;
			listCurrRewardItem[i].transform.localPosition = new Vector3(0, fCurPosY, 0);			
			fCurPosY -= m_nSpaceItem;
		}
		if (m_objNextRewardTitleLine.activeSelf) 
		{
			fCurPosY -= m_nSpaceTitle;
			m_objNextRewardTitleLine.transform.localPosition = new Vector3(0, fCurPosY, 0);
			fCurPosY -= m_nSpaceTitle;
		}
		for (int i = 0; i < listNextRewardItem.Count; i++) 
		{
			fCurPosY -= m_nSpaceItem;
			listNextRewardItem[i].transform.localPosition = new Vector3(0, fCurPosY, 0);
			fCurPosY -= m_nSpaceItem;
		}
		listCurrRewardItem.Clear ();
		listNextRewardItem.Clear ();

        // Reports the page and page total back to the parent grid.
        mParentGrid.SyncCell(nPage, nMaxPage);
    }

    private CatWalkMainUI_RewardItem GetEmptyItemNode()
    {
        CatWalkMainUI_RewardItem returnObj = null;
        // When the pool is used up, a new copy of the template is made, added to the pool and
        // added to the grid. Otherwise the entry at the current position is reused.
        if (m_ListItem.Count <= m_nUsePos)
        {
            GameObject newObj = (GameObject)UnityEngine.Object.Instantiate(m_preItem.gameObject);

            if (newObj != null)
            {
                newObj.transform.localScale = Vector3.one;
                returnObj = newObj.GetComponent<CatWalkMainUI_RewardItem>();
                m_ListItem.Add(returnObj);
                m_selfGrid.AddItemToGrid(newObj);
            }
        }
        else
        {
            returnObj = m_ListItem[m_nUsePos];
        }

        if (returnObj != null)
        {
            returnObj.gameObject.SetActive(true);
        }
        else
        {
            Debug.LogError("MsgBoxUI_SnsUnit GetEmptyItemNode, returnObj can not be null.");
        }

        // The position advances even when no item was obtained.
        m_nUsePos++;

        return returnObj;
    }

    public void FreeEmptyItemNode(int nPos)
    {
        m_nUsePos = 0;
        if (nPos >= m_ListItem.Count)
        {
            return;
        }

        for (int i = nPos; i < m_ListItem.Count; i++)
        {
            m_ListItem[i].gameObject.SetActive(false);
        }
    }

    public void HideAllItem()
    {
        for (int i = 0; i < m_ListItem.Count; i++)
        {
            m_ListItem[i].Release();
            m_ListItem[i].gameObject.SetActive(false);
        }
    }

    
}
