/*
 * Holds the paged grid for the exchange panel and tracks which grid cell and page are current.
 * Selecting or refreshing a cell makes it current and loads its page. If every medal's info on
 * that page is cached, the items go straight into the cell. Otherwise the missing infos are
 * requested, and the page is reloaded when MedalUI_Exchange sees the reply.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Medal;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Medal;

public class MedalUI_ExchangeList : MonoBehaviour
{
    [SerializeField]
    private UIOverlappedGrid m_Grid;
    [SerializeField]
    private MedalUI_Exchange m_Control;

    private bool m_hasInit = false;
    private MedalUI_ExchangeUnit m_curExchangeUnit;

    /// <summary>
    /// Page of the current cell; -1 until ChangeCurUnit first runs.
    /// </summary>
    int m_nCurPage = -1;
    /// <summary>
    /// 初始化兑换列表
    /// </summary>
    public void InitExchange()
    {
        // Replaces the serialized reference with the nearest MedalUI_Exchange up the hierarchy,
        // whose ItemCount and MaxPage drive paging.
        m_Control = NGUITools.FindInParents<MedalUI_Exchange>(gameObject);
        ReinitList();
    }
    /// <summary>
    /// 刷新兑换列表
    /// </summary>
    public void RefreshExchangeList()
    {
        InitExchangeList(m_nCurPage);
    }
    /// <summary>
    /// 初始化指定页面的兑换列表
    /// </summary>
    /// <param name="nPage"></param>
    public void InitExchangeList(int nPage)
    {

        // Example: page 2 with ItemCount 6 starts at position 12 and asks for up to 6 IDs.
        int nStartPos = nPage * m_Control.ItemCount;
        List<int> objListIDs = MedalData.GetRangeExchangeMedal(nStartPos, m_Control.ItemCount);
        List<int> objListEmpty = MedalData.CheckEmptyIDs(objListIDs);
        // Items are built only when every ID on the page has info, so a page is never filled with
        // partly known medals.
        if (0 == objListEmpty.Count)
        {
            CreateExchangeList(objListIDs);
        }
        else
        {
            GameMsg_C2S_GetMedalInfo msg = new GameMsg_C2S_GetMedalInfo();
            msg.m_ListIDs = new List<int>(objListEmpty);
            NetworkMgr.SendMsg(msg);
            // 开始等待服务器回应
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GET_MEDALINFO);
        }
    }
    /// <summary>
    /// 改变当前指向Unit
    /// </summary>
    /// <param name="exchangeUnit"></param>
    public void ChangeCurUnit(MedalUI_ExchangeUnit exchangeUnit)
    {
        m_curExchangeUnit = exchangeUnit;
        // The page comes from the cell's index, so the list loads whichever page the most recently
        // selected or refreshed cell stands for.
        m_nCurPage =m_curExchangeUnit.LibraryPage;
        InitExchangeList(m_nCurPage);
    }
    /// <summary>
    /// 创建指定填充数据的Units
    /// </summary>
    /// <param name="objListIDs"></param>
    void CreateExchangeList(List<int> objListIDs)
    {
        m_curExchangeUnit.CreateMedalExchangeItems(m_nCurPage, objListIDs);
    }
    /// <summary>
    /// 释放资源
    /// </summary>
    public void FreeResources()
    {
        if (null != m_curExchangeUnit)
        {
            // Passing 0 keeps no items, so every item in the current cell frees its icon and is
            // hidden.
            m_curExchangeUnit.FreeEmptyItemNode(0);
        }
    }
    /// <summary>
    ///  强制重设并初始化拖拽板
    /// </summary>
    public void ReinitList()
    {
        // The first call initialises the grid and later calls reinitialise it, so InitExchange can
        // run each time exchange info arrives.
        if (m_hasInit == false)
        {
            m_Grid.InitGrid(2);
            m_hasInit = true;
        }
        else
        {
            m_Grid.ReInitGrid();
        }
    }
    /// <summary>
    ///  刷新拖拽板
    /// </summary>
    public void RefreshCurrent()
    {
        m_Grid.RefreshCell();
    }
}
