/*
 * A grid cell holding one page of ranking rows. OnCellCreate finds the control and ranking list
 * above it and builds m_RankCount rows from the prefab; select or refresh turns on the loading
 * display and asks the control to search for this cell. InitList then fills rows from the reply,
 * hides the unused ones, records the page and tells the parent grid the page count, while show and
 * hide toggle the rows already filled. mCellIndex holds the page this cell stands for and
 * mShowCount how many rows are live.
 */
using System.Collections.Generic;
using PrideLor.Client.Network.Wedding;
using UnityEngine;


public class WeddingHallUI_RankingUnit : UIOverlappedCell {
    [SerializeField]
    private int m_RankCount = 4;
    [SerializeField]
    private UISimpleGrid m_SimpleGrid;
    [SerializeField]
    private GameObject m_itemPreb;
    [SerializeField]
    private Vector3 m_Shifting = Vector3.zero;
    private int mShowCount;
    private WeddingHallUI_RankingItem[] mRankItems;
    private WeddingHallUI_Control m_Control;
    private WeddingHallUI_RankingList m_RankList;
    private WeddingHallUI_RankingOptionList m_optionList;

    public int RankPage {
        get { return mCellIndex; }
    }

    public int RankCount {
        get { return m_RankCount; }
    }

    void Awake() {
        // Clamped to at least one so the row array is never empty and the page-count division in
        // InitList never divides by zero.
        if (m_RankCount < 1) m_RankCount = 1;
    }

    void OnDestroy() {
        // Hands this cell to the control's DestorySearch on destruction, as OnCellHide also does.
        if (m_Control != null) m_Control.DestorySearch(this);
    }

    private void CreateRankList() {
        // Rows from an earlier build are destroyed first; the array itself is kept and reused, so
        // its length stays the count it was first made with.
        if (mRankItems != null) {
            for (int i = 0; i < mRankItems.Length; ++i) {
                if (mRankItems[i] != null) {
                    Destroy(mRankItems[i].gameObject);
                    mRankItems[i] = null;
                }
            }
        }

        if (m_itemPreb != null) {
            if (mRankItems == null) {
                mRankItems = new WeddingHallUI_RankingItem[m_RankCount];
            }

            for (int rankIndex = 0; rankIndex < m_RankCount; ++rankIndex) {
                GameObject gameItem = (GameObject)Instantiate(m_itemPreb, m_itemPreb.transform.position, m_itemPreb.transform.rotation);

                if (gameItem != null) {
                    WeddingHallUI_RankingItem rankItem = gameItem.GetComponent<WeddingHallUI_RankingItem>();

                    if (rankItem != null) {
                        m_SimpleGrid.AddItemToGrid(gameItem, m_Shifting);

                        mRankItems[rankIndex] = rankItem;
                    } else {
                        // A prefab instance without the row component is discarded and its slot
                        // stays null.
                        Destroy(gameItem);
                    }
                }
            }
        }
    }

    private void RequestInit() {
        if (m_Control != null) m_Control.RequestSearch(this);
    }

    #region IOverlappedCell implement
    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex) {
        mParentGrid = parent;
        // The page index starts at 0 regardless of nCellIndex; OnCellShow and InitList set the
        // real page later.
        mCellIndex = 0;

        m_Control = NGUITools.FindInParents<WeddingHallUI_Control>(gameObject);
        m_RankList = NGUITools.FindInParents<WeddingHallUI_RankingList>(gameObject);
        m_optionList = m_RankList.GetOptionList();
        CreateRankList();
    }

    public override void OnCellSelect(int nCellIndex) {
        if (mCellIndex == nCellIndex) {
            if (m_RankList != null) m_RankList.Loading = true;

            RequestInit();
        } else {
            Debug.LogError("Overlapped cell select error!");
        }
    }

    public override void OnCellRefresh(int nCellIndex) {
        // Rows are cleared and hidden before the new request so stale data is not shown while
        // loading.
        mShowCount = 0;

        for (int i = 0; i < m_RankCount; ++i) {
            WeddingHallUI_RankingItem roomItem = mRankItems[i].GetComponent<WeddingHallUI_RankingItem>();
            if (roomItem != null) {
                roomItem.ClearItem();
            }

            mRankItems[i].gameObject.SetActive(false);
        }

        // Only a cell already set to this page requests data; a mismatch is logged instead.
        if (mCellIndex == nCellIndex) {
            if (m_RankList != null) m_RankList.Loading = true;

            RequestInit();
        } else {
            Debug.LogError("Overlapped cell refresh error!");
        }
    }

    public override void OnCellShow(int nCellIndex) {
        mCellIndex = nCellIndex;

        if (m_RankList != null) m_RankList.Loading = false;

        int index = 0;

        // Rows below mShowCount are shown and the rest hidden; index carries over between the two
        // loops.
        for (; index < mShowCount; ++index) {
            mRankItems[index].gameObject.SetActive(true);
        }

        for (; index < m_RankCount; ++index) {
            mRankItems[index].gameObject.SetActive(false);
        }
    }

    public override void OnCellHide() {
        mCellIndex = 0;
        mShowCount = 0;

        if (m_Control != null) m_Control.DestorySearch(this);

        for (int i = 0; i < m_RankCount; ++i) {
            WeddingHallUI_RankingItem rankItem = mRankItems[i].GetComponent<WeddingHallUI_RankingItem>();
            if (rankItem != null) {
                rankItem.ClearItem();
            }

            mRankItems[i].gameObject.SetActive(false);
        }
    }
    #endregion

    public void UpdateItem() {
        for (int index = 0; index < mShowCount; ++index) {
            if (mRankItems[index] != null) {
                WeddingHallUI_RankingItem GameItem = mRankItems[index].GetComponent<WeddingHallUI_RankingItem>();
                if (GameItem != null) {
                    GameItem.SetMarkSprite(m_optionList.CurrentSelID);
                }
            }
        }
    }

    public void InitList(int nCurPage, int nTotalCount, List<BlessingRankItemInfo> listInfo) {
        // Visible rows are the smaller of capacity and reply size, e.g. 4 slots and 3 records show
        // 3 and clear the fourth.
        mShowCount = m_RankCount > listInfo.Count ? listInfo.Count : m_RankCount;

        if (m_RankList != null) m_RankList.Loading = false;

        int index = 0;

        for (; index < mShowCount; ++index) {
            mRankItems[index].gameObject.SetActive(true);
            WeddingHallUI_RankingItem rankItem = mRankItems[index].GetComponent<WeddingHallUI_RankingItem>();

            if (rankItem != null) {
                rankItem.SetRankInfo(listInfo[index], m_optionList);
            }
        }

        for (; index < m_RankCount; ++index) {
            WeddingHallUI_RankingItem rankItem = mRankItems[index].GetComponent<WeddingHallUI_RankingItem>();
            if (rankItem != null) {
                rankItem.ClearItem();
            }

            mRankItems[index].gameObject.SetActive(false);
        }

        mCellIndex = nCurPage;

        // Ceiling of total over page size with a floor of one: 9 records at 4 per page give 8/4+1
        // = 3, 8 give 2, and 0 give -1/4+1 = 1, since integer division truncates toward zero.
        int total = (nTotalCount - 1) / m_RankCount + 1;

        if (mParentGrid != null) {
            mParentGrid.SyncCell(nCurPage, total);
        } 
    }
}
