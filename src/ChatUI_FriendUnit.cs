/*
 * Shows one page of a friend, chat-mate or play-mate list as a cell of an overlapped grid. When
 * the cell is created it finds the ChatUI_PlayerList above it and builds a fixed pool of row
 * objects. After that the grid drives it with show, select, refresh and hide calls, and
 * PlayerInfoList takes the page's slice of the FriendData list chosen by the list's m_friendType.
 * InitList fills and activates rows for that slice and reports the current page and page count
 * back to the parent grid. Rows are reused across pages by switching them on and off.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Logic.Friend;

public class ChatUI_FriendUnit : UIOverlappedCell
{
    /// <summary>
    /// 列表的单元
    /// </summary>
    [SerializeField]
    private UISimpleGrid m_SimpleGrid;

    /// <summary>
    /// 单列的玩家信息
    /// </summary>
    [SerializeField]
    private GameObject m_itemPreb;

    /// <summary>
    ///  每页最大数量
    /// </summary>
    [SerializeField]
    private int m_PlayerItemMaxCount = 7;

    /// <summary>
    ///  当前页显示数量
    /// </summary>
    private int mShowCount;

    /// <summary>
    /// 每个排行榜条目
    /// </summary>
    private ChatUI_PlayerItem[] chatUI_PlayerItem;

    /// <summary>
    /// Parent list found in OnCellCreate. It supplies the friend type and the option list passed to
    /// each row, so PlayerInfoList needs OnCellCreate to have run first.
    /// </summary>
    private ChatUI_PlayerList chatUI_PlayerList;

    /// <summary>
    /// 每个首先向量修正值
    /// </summary>
    [SerializeField]
    private Vector3 m_Shifting = Vector3.zero;


    /// <summary>
    /// Instantiates m_PlayerItemMaxCount copies of the row prefab, adds each one to the grid offset
    /// by m_Shifting, and keeps it hidden. A copy without a ChatUI_PlayerItem component is
    /// destroyed, and its array slot stays empty.
    /// </summary>
    private void CreateRankList()
    {
        if (m_itemPreb != null)
        {
            if (chatUI_PlayerItem == null)
            {
                chatUI_PlayerItem = new ChatUI_PlayerItem[m_PlayerItemMaxCount];
            }

            for (int nIndex = 0; nIndex < m_PlayerItemMaxCount; nIndex++)
            {
                GameObject obj = GameObject.Instantiate(m_itemPreb,
                    m_itemPreb.transform.position, m_itemPreb.transform.rotation) as GameObject;

                if (obj != null)
                {
                    // 添加列表
                    ChatUI_PlayerItem item = obj.GetComponent<ChatUI_PlayerItem>();
                    if (item != null)
                    {
                        m_SimpleGrid.AddItemToGrid(obj, m_Shifting);
                        obj.SetActive(false);
                        chatUI_PlayerItem[nIndex] = item;
                    }
                    else
                    {
                        GameObject.Destroy(obj);
                    }
                }
            }
        }
    }

    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        // Starts on page zero. OnCellShow later stores the real page index.
        mCellIndex = 0;

        chatUI_PlayerList = NGUITools.FindInParents<ChatUI_PlayerList>(gameObject);
        CreateRankList();
    }

    public override void OnCellSelect(int nCellIndex)
    {
        PlayerInfoList();
    }

    public override void OnCellRefresh(int nCellIndex)
    {
        // A refresh goes back to the first page. The rows are hidden, the grid is told page 0 of
        // 0, and PlayerInfoList then resyncs with the real page count if the list has entries.
        mCellIndex = 0;
        mShowCount = 0;

        // 隐藏所有
        for (int nIndex = 0; nIndex < m_PlayerItemMaxCount; nIndex++)
        {
            chatUI_PlayerItem[nIndex].gameObject.SetActive(false);
        }

        mParentGrid.SyncCell(0, 0);

        PlayerInfoList();
    }

    public override void OnCellShow(int nCellIndex)
    {
        // Only stores the page. The rows are filled when OnCellSelect or OnCellRefresh calls
        // PlayerInfoList.
        mCellIndex = nCellIndex;
    }

    public override void OnCellHide()
    {
        mCellIndex = 0;
        mShowCount = 0;

        // 隐藏所有
        for (int nIndex = 0; nIndex < m_PlayerItemMaxCount; nIndex++)
        {
            chatUI_PlayerItem[nIndex].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Takes at most m_PlayerItemMaxCount entries, starting at page * m_PlayerItemMaxCount. With 7
    /// rows per page, page 2 and 20 friends, nBegin is 14 and nCount is 20 - 14 = 6, so entries 14
    /// to 19 are shown. If the start lies past the end of the list, nothing is filled and the rows
    /// keep their current state.
    /// </summary>
    public void PlayerInfoList()
    {
        List<FriendInfo> infoList = GetPlayers(chatUI_PlayerList.m_friendType);
        int nBegin = mCellIndex * m_PlayerItemMaxCount;
        if (nBegin < infoList.Count)
        {
            int nCount = infoList.Count - mCellIndex * m_PlayerItemMaxCount;
            if (nCount > m_PlayerItemMaxCount)
            {
                nCount = m_PlayerItemMaxCount;
            }
            List<FriendInfo> mplayerList = infoList.GetRange(nBegin, nCount);
            InitList(mCellIndex, infoList.Count, mplayerList);
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void InitList(int nCurPage, int nTotalCount, List<FriendInfo> mplayerList)
    {
        // Clamped to the pool size, so a longer list cannot index past the row array.
        mShowCount = m_PlayerItemMaxCount > (mplayerList.Count) ? (mplayerList.Count) : m_PlayerItemMaxCount;
        for (int nIndex = 0; nIndex < mShowCount; nIndex++)
        {
            chatUI_PlayerItem[nIndex].gameObject.SetActive(true);
            ChatUI_PlayerItem rankItem = chatUI_PlayerItem[nIndex].GetComponent<ChatUI_PlayerItem>();
            if (rankItem != null)
            {
                rankItem.Show(mplayerList[nIndex], chatUI_PlayerList.friendOptionList, chatUI_PlayerList.m_friendType);
            }
        }
        mCellIndex = nCurPage;

        // Ceiling division: 20 entries at 7 per page give (19 / 7) + 1 = 3 pages. When called from
        // PlayerInfoList, nTotalCount is at least 1 because the start index lies inside the list.
        int nPageCount = ((nTotalCount - 1) / m_PlayerItemMaxCount) + 1;
        if (mParentGrid != null)
        {
            mParentGrid.SyncCell(nCurPage, nPageCount);
        }
    }

    /// <summary>
    /// ChatFriend and PlayerMate return the shared FriendData lists themselves. FriendList builds a
    /// new list with online friends first and offline friends after, each group kept in its
    /// original order; null entries are logged and dropped. Any other type gives null.
    /// </summary>
    private List<FriendInfo> GetPlayers(FriendType sType)
    {
        List<FriendInfo> infoList;
        switch (sType)
        {
            case FriendType.ChatFriend:
                infoList = FriendData.m_ChatMateList;
                break;
            case FriendType.FriendList:
                {
                    infoList = FriendData.m_FriendList;
                    List<FriendInfo> OnlineList = new List<FriendInfo>();
                    List<FriendInfo> outLineList = new List<FriendInfo>();
                    int count = infoList.Count;

                    for (int i = 0; i < count; i++)
                    {
                        FriendInfo info = infoList[i];
                        if (info != null)
                        {
                            if (info.IsOnLine)
                            {
                                OnlineList.Add(info);
                            }
                            else
                            {
                                outLineList.Add(info);
                            }
                        }
                        else
                        {
                            Debug.LogError("ChatUI_PlayerList GetPlayers failed.FriendInfo can not be null.");
                        }
                    }
                    OnlineList.AddRange(outLineList);
                    return OnlineList;
                }
            case FriendType.PlayerMate:
                infoList = FriendData.m_PlayMateList;
                break;
            default:
                return null;
        }

        return infoList;
    }
}
