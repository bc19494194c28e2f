/*
 * Page browser for a UIOverlappedGrid: it shows the grid's current and total page in two labels
 * and flips pages by button or by the left and right arrow keys. The grid can be chosen at
 * runtime. Find collects every UIOverlappedGrid in the scene, OnGUI lists them as buttons while
 * mInFind is set, and picking one makes it the target. Dragging mDrag moves mContent, Shift+R
 * brings it back to the origin, and Close hides it.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIPageEx : MonoBehaviour 
{
    public UIOverlappedGrid mOverGrid;

    public UILabel mLabelTotal;

    public UILabel mLabelCur;

    public GameObject mDrag;
    public GameObject mContent;

    public BoxCollider mBlocking;

    /// <summary>
    /// Lets the labels fill on the first Update that has a grid, including one assigned in the
    /// Inspector.
    /// </summary>
    private bool mHasInit;
    private bool mInFind;
    private Vector2 mScrollPosition = Vector2.zero;
    private List<GridItem> mListResult = new List<GridItem>();

    public void Update()
    {
        // Left Shift is held while R goes down this frame; this re-shows the content and undoes
        // any dragging.
        if (Input.GetKey(KeyCode.LeftShift) && Input.GetKeyDown(KeyCode.R))
        {
            mContent.gameObject.SetActive(true);
            mContent.transform.localPosition = Vector3.zero;
        }
        if (Input.GetKeyUp(KeyCode.LeftArrow))
        {
            OnClickPre();
        }
        if (Input.GetKeyUp(KeyCode.RightArrow))
        {
            OnClickNext();
        }
        if (!mHasInit && null != mOverGrid)
        {
            RefreshUI();
            mHasInit = true;
        }
    }

    void Awake()
    {
        UIEventListener.Get(mDrag).onDrag = OnDragBg;
    }

    void OnDragBg(GameObject go, Vector2 delta)
    {
        Vector3 pos = mContent.transform.localPosition;
        pos.x += delta.x;
        pos.y += delta.y;
        mContent.transform.localPosition = pos;
    }

    void OnClickPre()
    {
        if (null != mOverGrid)
        {
            mOverGrid.ShowPreviouse();
            RefreshUI();
        }
    }

    void OnClickNext()
    {
        if (null != mOverGrid)
        {
            mOverGrid.ShowNext();
            RefreshUI();
        }
    }

    void OnClickSure()
    {
        if (null != mOverGrid)
        {
            int index = -1;
            // The label shows a 1-based page, so the text 3 opens page index 2.
            int.TryParse(mLabelCur.text, out index); 
            if(index != -1)
            {
                mOverGrid.ShowPage(index - 1);
                RefreshUI();
            }
        }
    }

    void RefreshUI()
    {
        if (null != mOverGrid)
        {
            // CurPage is 0-based while the label is 1-based.
            mLabelCur.text = (mOverGrid.CurPage + 1).ToString();
            mLabelTotal.text = mOverGrid.TotalPage.ToString();
        }
    }

    void OnClickReset()
    {
        RefreshUI();
    }

    /// <summary>
    /// Toggles the result list. mBlocking's collider is enabled while the list is open and disabled
    /// when it closes.
    /// </summary>
    void OnClickFind()
    {
        if (!mInFind)
        {
            Find();
        }
        else
        {
            mInFind = false;
        }

        mBlocking.enabled = mInFind;
    }

    void OnClickClose()
    {
        mContent.gameObject.SetActive(false);
    }


    class GridItem
    {
        private string mAssetName;
        private UIOverlappedGrid mGrid;

        public string AssetName
        {
            get
            {
                return mAssetName;
            }
            set
            {
                mAssetName = value;
            }
        }

        public UIOverlappedGrid Grid
        {
            get
            {
                return mGrid;
            }
            set
            {
                mGrid = value;
            }
        }
    }

    protected void OnGUI()
    {
        if (mInFind)
        {
            ShowResult();
        }
    }

    void ShowResult()
    {
        mScrollPosition = GUILayout.BeginScrollView(mScrollPosition);
        foreach (GridItem i in mListResult)
        {
            if (GUILayout.Button(i.AssetName))
            {
                mInFind = false;
                // Picking an entry closes the list in the same frame and switches the target grid.
                SetGridItem(i);
            }
        }
        GUILayout.EndScrollView();
    }

    void SetGridItem(GridItem item)
    {
        mBlocking.enabled = false;
        mOverGrid = item.Grid;
        RefreshUI();
    }

    void Find()
    {
        mListResult.Clear();
        UIOverlappedGrid[] gridArray = FindObjectsOfType(typeof(UIOverlappedGrid)) as UIOverlappedGrid[];
        foreach (UIOverlappedGrid mono in gridArray)
        {
            GridItem item = new GridItem();
            item.Grid = mono;
            item.AssetName = GetItemName(mono);
            mListResult.Add(item);
        }
        // Opens the list only when at least one grid was found; otherwise mInFind stays false and
        // the caller turns the blocking collider off.
        mInFind = mListResult.Count > 0;
    }

    /// <summary>
    /// Three known object names map to fixed display labels; any other grid is listed under its
    /// object name.
    /// </summary>
    string GetItemName(UIOverlappedGrid grid)
    {
        string goName = grid.gameObject.name;
        if (goName.Equals("MallGoodsGrid"))
        {
            return "商城";
        }
        else if (goName.Equals("ItemGrid"))
        {
            return "背包";
        }
        else if (goName.Equals("LibraryGrid"))
        {
            return "图鉴";
        }
        else
        {
            return goName;
        }
    }
}
