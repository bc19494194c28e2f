/*
 * Shows ceremony praise records one page at a time inside an overlapped grid. When a record cell
 * is selected or refreshed, it asks the window to request its page from the server, and the window
 * remembers that cell as the one awaiting a reply. The window's network handler updates the page
 * label. Once OnShowWnd has initialised the list, the handler passes the reply back to that cell,
 * which fills its items and header labels and syncs the grid to the reported total. Hiding or
 * destroying a cell, or hiding the window, drops the cell from tracking, so replies are no longer
 * delivered to it.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;

//舞社典礼-祝词拍-祝词拍记录栏
public class DanceGroup_CeremonyRecordUnit : UIOverlappedCell
{
    //记录item准备
    private DragpanelItemCache<DanceGroup_CeremonyRecordItem> m_ItemCache;
    //记录item排列
    [SerializeField]
    private UISimpleGrid m_SimpleGrid;
    //记录prefab
    [SerializeField]
    private GameObject m_GoRecordPrefab;
    //祝词拍时间
    [SerializeField]
    private UILabel m_LabelCeremonyDate;
    //祝词拍发起者
    [SerializeField]
    private UILabel m_LabelCeremonyName;

    //一页的记录个数
    [SerializeField]
    private int m_nRecordCount = 8;
    //每个未显示的item偏移量
    [SerializeField]
    private Vector3 m_VectShifting = Vector3.zero;
    /// <summary>
    /// Colour restored to the applicant name label when items are hidden, and passed to
    /// VIPData.GetVIPNameColor alongside the level.
    /// </summary>
    [SerializeField]
    private Color m_ColorOrgLabel = Color.white;

    //记录显示个数
    private int m_nShowCount = 0;
    //记录控制器
    private DanceGroup_CeremonyRecordWnd m_RecordControl;
    //记录列表控制器
    private DanceGroup_CeremonyRecordList m_RecordList;

    /// <summary>
    /// Page index this cell asks the server for: it is set in OnCellShow, reset to 0 on create and
    /// hide, and overwritten with the server's page in InitInfoList.
    /// </summary>
    public int RecordPage { get { return mCellIndex; } }

    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        // Starts at 0 rather than nCellIndex; OnCellShow assigns the real index, and select or
        // refresh only act once it matches.
        mCellIndex = 0;

        // Both lookups climb the hierarchy, so the cell must sit under the record window and list;
        // if either is missing, requests or loading flags are skipped.
        m_RecordControl = NGUITools.FindInParents<DanceGroup_CeremonyRecordWnd>(gameObject);
        m_RecordList = NGUITools.FindInParents<DanceGroup_CeremonyRecordList>(gameObject);
    }

    public override void OnCellSelect(int nCellIndex)
    {
        // A mismatch sends no request and only logs an error.
        if (mCellIndex == nCellIndex)
        {
            if (m_RecordList != null)
            {
                // Loading stays true until InitInfoList or OnCellShow clears it.
                m_RecordList.Loading = true;
            }
            RequestInit();
        }
        else
        {
            Debug.LogError("Overlapped cell select error!");
        }

    }

    public override void OnCellRefresh(int nCellIndex)
    {
        // The count is cleared before re-requesting, so the old page size is not kept while the
        // reply is pending.
        m_nShowCount = 0;
        if (mCellIndex == nCellIndex)
        {
            if (m_RecordList != null)
            {
                m_RecordList.Loading = true;
            }
            RequestInit();
        }
        else
        {
            Debug.LogError("Overlapped cell refresh error!");
        }
    }

    public override void OnCellShow(int nCellIndex)
    {
        mCellIndex = nCellIndex;
        if (m_RecordList != null)
        {
            m_RecordList.Loading = false;
        }
    }

    public override void OnCellHide()
    {
        mCellIndex = 0;
        m_nShowCount = 0;

        if (m_RecordControl != null)
        {
            // Stops the window from routing a pending reply to this hidden cell.
            m_RecordControl.DestorySearch(this);
        }
        HideAllItem();
    }

    //显示祝词拍信息
    public void InitInfoList(int curPage, int totalCount, CeremonyRecordInfo recordInfo)
    {
        if (m_RecordList != null)
        {
            m_RecordList.Loading = false;
        }

        if (m_ItemCache == null)
        {
            // The cache is built on the first fill, so HideAllItem before then only clears the
            // labels.
            m_ItemCache = new DragpanelItemCache<DanceGroup_CeremonyRecordItem>(m_GoRecordPrefab, m_SimpleGrid, m_VectShifting);
        }
        
        HideAllItem();

        if (recordInfo != null)
        {
            // Shows at most one page: with m_nRecordCount 8, a reply with 3 praises shows 3, and
            // one with 12 shows only the first 8.
            m_nShowCount = m_nRecordCount > recordInfo.m_ListPraiseInfo.Count ? recordInfo.m_ListPraiseInfo.Count : m_nRecordCount;

            for (int i = 0; i < m_nShowCount; i++)
            {
                var recordItem = m_ItemCache.OccupyItem();
                // A null item is skipped, so fewer items than m_nShowCount may appear.
                if (recordItem != null)
                {
                    recordItem.InitRecordItem(recordInfo.m_nLogID, recordInfo.m_ListPraiseInfo[i], m_RecordControl);
                }
            }

            m_LabelCeremonyDate.gameObject.SetActive(true);
            m_LabelCeremonyName.gameObject.SetActive(true);
            SetVIPColor(recordInfo.m_bIsVIP, recordInfo.m_nVIPLevel);
            // The date is turned into a DateTime by CommonFunc and formatted down to the minute.
            m_LabelCeremonyDate.text = CommonFunc.GetDateTimeByUnsignedInt32From1970(recordInfo.m_nCeremonyDate).ToString("yyyy-MM-dd HH:mm");
            // The first argument slot is left empty and the applicant name fills the next one.
            m_LabelCeremonyName.text = SystemTips.GetTipsContent("Ceremony_RecordDate", new string[] { string.Empty, recordInfo.m_strApplicantName });
        }

        // The server's page overrides the shown index, keeping RecordPage in step with the reply.
        mCellIndex = curPage;
        int orgTotalCount = totalCount;
        // A total of 0 is raised to 1, so the grid is synced with at least one page even when
        // there are no records.
        if(orgTotalCount == 0)
        {
            orgTotalCount = 1;
        }
        
        if (mParentGrid != null)
        {
            mParentGrid.SyncCell(mCellIndex, orgTotalCount);
        }
    }

    private void SetVIPColor(bool isVIP, ushort vipLevel)
    {
        // Level 0 is used unless the applicant is VIP with a nonzero level; isVIP true with level
        // 0, or isVIP false with level 3, both pass 0.
        ushort currentLevel = 0;
        if (isVIP)
        {
            if (vipLevel > 0)
            {
                currentLevel = vipLevel;
            }
        }

        m_LabelCeremonyName.color = VIPData.GetVIPNameColor(currentLevel, m_ColorOrgLabel);
    }

    void Awake()
    {
        // Keeps at least one record per page, so the fill loop in InitInfoList has room to show an
        // entry.
        if (m_nRecordCount < 1)
        {
            m_nRecordCount = 1;
        }

        m_LabelCeremonyDate.font = GlobalValue.s_UIFont;
        m_LabelCeremonyName.font = GlobalValue.s_UIFont;
    }

    void OnDestroy()
    {
        if (m_RecordControl != null)
        {
            m_RecordControl.DestorySearch(this);
        }
    }

    //请求显示内容
    private void RequestInit()
    {
        if (m_RecordControl != null)
        {
            m_RecordControl.RequestSearch(this);
        }
    }

    //清空消息列表
    private void HideAllItem()
    {
        // Labels are emptied and hidden and the name colour reset, so a reply without record info
        // leaves a blank header.
        m_LabelCeremonyDate.text = string.Empty;
        m_LabelCeremonyName.text = string.Empty;
        m_LabelCeremonyName.color = m_ColorOrgLabel;

        m_LabelCeremonyDate.gameObject.SetActive(false);
        m_LabelCeremonyName.gameObject.SetActive(false);

        if (m_ItemCache != null)
        {
            m_ItemCache.ResetCache();
        }
    }
}


//舞社典礼-祝词拍-祝词拍记录
public class DanceGroup_CeremonyRecordWnd : UIWnd
{
    public override PrideLor.Client.Common.UIFlag UIID
    {
        get
        {
            return PrideLor.Client.Common.UIFlag.ui_dancegroupceremonyrecord;
        }
    }

    //记录栏
    [SerializeField]
    private DanceGroup_CeremonyRecordList m_RecordList;
    //点赞祝福查看界面
    [SerializeField]
    private DanceGroup_CeremonyPraiseDetail m_PraiseDetail;
    //点赞祝词规则
    [SerializeField]
    private UILabel m_LabelCeremonyTips;
    //记录分页
    [SerializeField]
    private UILabel m_LabelRecordPage;

    //列表是否初始化完毕
    private bool m_bListInit = false;
    //请求信息
    private DanceGroup_CeremonyRecordUnit m_RecordUnit;

    //记录有几页
    private int m_nPageCount = 2;

    public override void OnShowWnd(WndData wndData)
    {
        m_PraiseDetail.gameObject.SetActive(false);

        BuildCeremonyTips();

        // The page count is reset to 2 and the list rebuilt before m_bListInit is set, which
        // releases any InitList coroutine waiting on it.
        m_nPageCount = 2;
        m_RecordList.ReinitList(m_nPageCount);
        m_bListInit = true;

        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        if (m_RecordUnit != null)
        {
            // Hiding the tracked cell also clears m_RecordUnit through DestorySearch, so a reply
            // arriving after the window hides is dropped.
            m_RecordUnit.OnCellHide();
        }
        base.OnHideWnd();
    }

    //记录栏控制器摧毁
    public void DestorySearch(DanceGroup_CeremonyRecordUnit recordUnit)
    {
        // Clears the tracked unit only when the unit calling it is the one awaiting a reply.
        if (m_RecordUnit == recordUnit)
        {
            m_RecordUnit = null;
        }
    }

    //请求显示
    public void RequestSearch(DanceGroup_CeremonyRecordUnit recordUnit)
    {
        // Only the latest requester is tracked; a reply to an earlier request goes to this cell
        // instead.
        m_RecordUnit = recordUnit;

        RequestServerRecordInfo(recordUnit.RecordPage);
    }

    //请求记录
    public void RequestServerRecordInfo(int page)
    {
        // The cell's page index is sent as is; the reply's m_nCurIndex is treated as zero-based
        // when shown.
        NetworkMgr.SendMsg(new GameMsg_C2S_RequestCeremonyRecord
        {
            m_nRecordIndex = page,
        });
    }


    //查看祝福详细
    public void CheckPlayerPraiseDetail(uint logID, CeremonyPraiseGainedInfo info)
    {
        // The panel is shown before being filled, and OnShowWnd hides it again the next time the
        // window opens.
        m_PraiseDetail.gameObject.SetActive(true);
        m_PraiseDetail.InitPraiseDetail(logID, info);
    }

    void Start()
    {
        // From here on, replies of this type are routed to OnSearchResponse.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestCeremonyRecordRes, OnSearchResponse);
    }

    //初始化记录列表
    private void OnSearchResponse(GameMsgBase msg)
    {
        // Replies that arrive with no tracked cell, or that are of another type, are dropped.
        if (m_RecordUnit != null)
        {
            var resMsg = msg as GameMsg_S2C_RequestCeremonyRecordRes;

            if (resMsg != null)
            {
                // The label shows a one-based page: m_nCurIndex 0 with total 0 reads as page 1 of
                // 1, while the raw total, not the raised one, goes to InitList.
                var searchPage = resMsg.m_nCurIndex + 1;
                var totalPage = resMsg.m_nTotleCount;
                if(totalPage == 0)
                {
                    totalPage = 1;
                }
                m_LabelRecordPage.text = SystemTips.GetTipsContent("Ceremony_RecordPage", new string[] { string.Empty, searchPage.ToString()
                    , totalPage.ToString()});
                
                StartCoroutine(InitList(resMsg.m_nCurIndex, resMsg.m_nTotleCount, resMsg.m_recordInfo));
            }
        }
    }

    //初始化记录列表中等待协程
    IEnumerator InitList(int page, int totle, CeremonyRecordInfo info)
    {
        // Waits one frame at a time until OnShowWnd has rebuilt the list.
        while (!m_bListInit)
        {
            yield return null;
        }
        // Uses whichever cell is tracked when the coroutine resumes, not when the reply came in.
        m_RecordUnit.InitInfoList(page, totle, info);
    }

    private void BuildCeremonyTips()
    {
        StringBuilder strBuilder = new StringBuilder();
        var rule = SystemTips.GetTipsContent("Ceremony_Rule");
        var rewardRule = SystemTips.GetTipsContent("Ceremony_RewardRule");

        // Rule text, then a blank line, then the reward rule.
        strBuilder.Append(rule);
        strBuilder.Append("\n\n");
        strBuilder.Append(rewardRule);

        m_LabelCeremonyTips.text = strBuilder.ToString();
    }

    private void OnClickCloseBtn()
    {
        // Closes this window through UIMgr.
        UIMgr.CloseUI(this);
    }
}
