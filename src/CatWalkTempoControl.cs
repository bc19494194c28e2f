/*
 * Drives a rhythm-tapping panel. When the panel is shown, it has the tempo-mode manager singleton
 * build the stage data, creates one grid item per data entry (LineCount × ItemCount), and places a
 * cursor at the head of the first line. Play reveals the panel and starts the manager's timer.
 * Update then slides the cursor right by Speed each frame, while the manager reports per-item
 * results and group ends through callbacks. Each group end either scrolls the grid up one line and
 * re-places the cursor, or, on the third, sends per-line click counts to the server and hides the
 * panel.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Network.CatWalk;
using PrideLor.Client.Network;

public class CatWalkTempoControl : UIWnd
{
    [SerializeField]
    CatWalkTempoScreenAdaptation    m_CatWalkTempoScreenAdaptation;
    [SerializeField]
    CatWalkTempoItem                m_preCatWalkTempoItem;
    [SerializeField]
    GameObject                      m_objParent;
    [SerializeField]
    UISimpleGrid                    m_SimpleGridItem;
    [SerializeField]
    Transform                       m_transCursor;
    [SerializeField]
    TweenAlpha                      m_tweenBackGround;
    [SerializeField]
    TweenPosition                   m_tweenGrid;

    [SerializeField]
    float   m_nLineSpace;
    [SerializeField]
    float   m_nItemSpace;

    bool m_isPlaying = false;

    List<CatWalkTempoItem> m_listTempoItem = new List<CatWalkTempoItem>();

    /// <summary>
    /// Index of the line the cursor is on; the item at m_nCurLineCount * ItemCount is that line's
    /// head.
    /// </summary>
    int m_nCurLineCount = 0;

    /// <summary>
    /// X distance one line spans, set in OnShowWnd and compared against the cursor's x at each
    /// group end.
    /// </summary>
    float m_nLineWidth;

    /// <summary>
    /// How far the cursor had passed m_nLineWidth at the last group end; it is added to the next
    /// head position so the overshoot carries over. Starts at 0.
    /// </summary>
    float m_nOutLen;

    /// <summary>
    /// Set in Start, so Instance returns null until a started instance exists, and the most
    /// recently started one wins.
    /// </summary>
    static  CatWalkTempoControl m_this = null;

    public override PrideLor.Client.Common.UIFlag UIID
    {
        get
        {
            return PrideLor.Client.Common.UIFlag.ui_catwalktempomode;
        }
    }

    public static CatWalkTempoControl Instance { get { return m_this; } }
    void Start()
    {
        m_this = this;
    }
    public override void OnShowWnd(WndData wndData)
    {
        // Called before any of the manager's LineCount, ItemCount, UnitTime or item info is read
        // below.
        CatWalkStageTempoModeManage.Instance.InitCatWalkStageInfo(127, m_nItemSpace);
        // Kept hidden until Play; the grid is still rebuilt while hidden.
        m_objParent.SetActive(false);
        // Assigned with =, so it replaces any earlier begin handler; OnCallBackItemBegin does
        // nothing.
        CatWalkStageTempoModeManage.Instance.CallBackBegin = OnCallBackItemBegin;
        // Added with += while CallBackBegin is assigned with =, so any earlier handler is removed
        // first to keep one handler for click and group end.
        CatWalkStageTempoModeManage.Instance.CallBackClick -= OnCallBackItemEnd;
        CatWalkStageTempoModeManage.Instance.CallBackClick += OnCallBackItemEnd;
        CatWalkStageTempoModeManage.Instance.CallBackGroupEnd -= OnCallBackGroupEnd;
        CatWalkStageTempoModeManage.Instance.CallBackGroupEnd += OnCallBackGroupEnd;

        m_tweenBackGround.duration = CatWalkStageTempoModeManage.Instance.UnitTime;
        // Items from an earlier show are detached before Destroy, because Unity destroys at frame
        // end and the grid would otherwise still hold them as children this frame.
        for (int i = 0; i < m_listTempoItem.Count; i++)
        {
            if (m_listTempoItem[i] != null)
            {
                m_listTempoItem[i].transform.parent = null;
                Destroy(m_listTempoItem[i].gameObject);
            }
        }
        m_listTempoItem.Clear();
        m_SimpleGridItem.GridItems.Clear();
        // For example, 3 lines of 8 items request 24 entries. A null entry is logged and skipped,
        // leaving fewer items in the list.
        int count = CatWalkStageTempoModeManage.Instance.LineCount * CatWalkStageTempoModeManage.Instance.ItemCount;
        for (int index = 0; index < count; index++)
        {
            var ItemData = CatWalkStageTempoModeManage.Instance.GetTempoItemInfo(index);
            if (ItemData != null)
            {
                GameObject go = (GameObject)Instantiate(m_preCatWalkTempoItem.gameObject);
                m_SimpleGridItem.AddItemToGrid(go);
                go.name = index.ToString();
                CatWalkTempoItem item = go.GetComponent<CatWalkTempoItem>();
                item.InitItem(ItemData.ItemType,ItemData.IsMask);
                m_listTempoItem.Add(item);
            }
            else
            {
                Debug.LogError("CatWalkTempoControl OnShowWnd, Error Count ,m_arrCatWalkTempoItem.cout != Data.cout, Index = " + index);
            }

        }
        // Example: 8 items at 100 spacing gives 8 * 100 - 50 = 750.
        m_nLineWidth = CatWalkStageTempoModeManage.Instance.ItemCount * m_nItemSpace - m_nItemSpace / 2;

        Reset();

        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        base.OnHideWnd();
        
    }

    public void Play()
    {
        m_CatWalkTempoScreenAdaptation.ChangeView();

        m_objParent.SetActive(true);
        m_isPlaying = true;

        CatWalkStageTempoModeManage.Instance.PlayTimer();
    }

    void Reset()
    {
        Vector3 gridPos = m_tweenGrid.transform.localPosition;
        gridPos.y = 0;
        m_tweenGrid.transform.localPosition = gridPos;
        m_nCurLineCount = 0;
        SetCursorToGroupHead();
    }

    
    /// <summary>
    /// Restores every existing item's look from the manager's data by list position and rewinds to
    /// the first line, leaving m_isPlaying and panel visibility untouched.
    /// </summary>
    public void ResetToNextTime()
    {
        CatWalkStageTempoModeManage.Instance.ResetToNextTime();
        for (int i = 0; i < m_listTempoItem.Count; i++)
        {
            var ItemData = CatWalkStageTempoModeManage.Instance.GetTempoItemInfo(i);
            if (ItemData != null)
            {
                m_listTempoItem[i].InitItem(ItemData.ItemType, ItemData.IsMask);
            }
        }
        Reset();
    }


    /// <summary>
    /// Places the cursor half an item spacing left of the current line's head item, shifted by
    /// m_nOutLen. If the head index is past the list or the item is null, it logs and leaves the
    /// cursor where it is.
    /// </summary>
    void SetCursorToGroupHead()
    {
        int index = m_nCurLineCount * CatWalkStageTempoModeManage.Instance.ItemCount;
        if (m_listTempoItem.Count - 1 < index)
        {
            Debug.LogError("CatWalkTempoControl SetCursorToGroupHead, m_listTempoItem cout error! : "
                + m_listTempoItem.Count + "," + index);
            return;
        }
        CatWalkTempoItem Item = m_listTempoItem[index];
        if (Item == null)
        {
            Debug.LogError("CatWalkTempoControl SetCursorToGroupHead, CatWalkTempoItem can not be null! Index : " + index);
            return;
        }
        if (m_transCursor != null)
        {
            // Example: head at x = 800, spacing 100, m_nOutLen 20 gives 800 - 50 + 20 = 770.
            Vector3 pos = Item.transform.localPosition - new Vector3(m_nItemSpace / 2, 0, 0)
                + new Vector3(m_nOutLen, 0, 0);
            m_transCursor.localPosition = pos;
        }
        else
        {
            Debug.LogError("CatWalkTempoControl SetCursorToGroupHead, m_transCursor can not be null.");
        }
    }

    void OnCallBackItemBegin(int nIndex)
    {
        
    }

    /// <summary>
    /// nIndex is used as both the data index and the list index; only the upper bound is checked.
    /// </summary>
    void OnCallBackItemEnd(int nIndex)
    {
        if (m_listTempoItem.Count > nIndex)
        {
            TempoItemInfo itemData = CatWalkStageTempoModeManage.Instance.GetTempoItemInfo(nIndex);
            if (itemData != null)
            {
                m_listTempoItem[nIndex].SetItemState(itemData.ClickState);
            }
            else
            {
                Debug.LogError("CatWalkTempoControl OnCallBackItemEnd, gtItemInfo can not be null.");
            }
        }
        else
        {
            Debug.LogError("CatWalkTempoControl OnCallBackItemEnd,Count Error : " + m_listTempoItem.Count + " " + nIndex);
        }
    }

    void OnCallBackGroupEnd()
    {
        m_nCurLineCount++;
        // The count is incremented before the check, so this branch runs at the third group end.
        if (m_nCurLineCount >= 3)
        {//write to server
            SendTempoScore();

            m_isPlaying = false;
            m_objParent.SetActive(false);
        }
        else
        {
            // Measured before the cursor jumps: a cursor at x = 770 with a line width of 750 gives
            // 20.
            m_nOutLen = m_transCursor.localPosition.x-m_nLineWidth;
            SetCursorToGroupHead();
            Vector3 gridPos = m_tweenGrid.transform.localPosition;
            // The tween starts from the current grid position and ends one m_nLineSpace higher;
            // Reset comes before Play so the tween restarts with these new ends.
            m_tweenGrid.from = gridPos;
            m_tweenGrid.to = gridPos + Vector3.up * m_nLineSpace;
            m_tweenGrid.Reset();
            m_tweenGrid.Play(true);
        }
    }

    /// <summary>
    /// Walks the data in index order, line by line, counting Click entries; Miss and None add
    /// nothing. Example: a line with 5 clicks out of 8 adds the byte 5.
    /// </summary>
    void SendTempoScore()
    {
        List<byte> listTempoResult = new List<byte>();
        int itemCount = CatWalkStageTempoModeManage.Instance.ItemCount;
        int lineCount = CatWalkStageTempoModeManage.Instance.LineCount;
        int index = 0;
        for (int i = 0; i < lineCount; i++)
        {
            byte score = 0;
            for (int j = 0; j < itemCount; j++)
            {
                var itemData = CatWalkStageTempoModeManage.Instance.GetTempoItemInfo(index);
                switch (itemData.ClickState)
                {
                    case TempoClickState.Click:
                        score++;
                        break;
                    case TempoClickState.None:
                        break;
                }
                index++;
            }
            listTempoResult.Add(score);
        }


        GameMsg_C2S_TShow_SyncRoleScore msg = new GameMsg_C2S_TShow_SyncRoleScore();


        msg.m_listRound = listTempoResult;

        // Derived from CatWalkBattleData.MovePart minus one and cast to a byte.
        msg.m_nTimes = (byte)(CatWalkBattleData.MovePart - 1);

        NetworkMgr.SendMsg(msg);
    }

    /// <summary>
    /// The manager is ticked every frame, whether or not the cursor is moving. The cursor moves
    /// Speed units per second only while m_isPlaying is true.
    /// </summary>
    void Update()
    {
        CatWalkStageTempoModeManage.Instance.OnUpdate();
        if (!m_isPlaying)
        {
            return;
        }
        if (m_transCursor != null)
        {
            
            Vector3 pos = m_transCursor.transform.localPosition;
            pos.x += Time.deltaTime * CatWalkStageTempoModeManage.Instance.Speed;
            m_transCursor.transform.localPosition = pos;
        }
        
    }


    /// <summary>
    /// The press is passed to the manager as an item type; in this code an item's look changes only
    /// when the manager raises CallBackClick.
    /// </summary>
    void OnClickLeft()
    {
        CatWalkStageTempoModeManage.Instance.ClickItem(TempoItemType.left);
    }

    void OnClickRight()
    {
        CatWalkStageTempoModeManage.Instance.ClickItem(TempoItemType.right);
    }
}
