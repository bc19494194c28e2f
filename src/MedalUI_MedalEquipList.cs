/*
 * Holds the paged grid of the equip panel and tracks its current cell and page. Loading a page
 * takes that page's in-use position keys and looks up the medal ID at each. The cell is built only
 * when every such medal's info is cached. Otherwise the missing infos are requested, and
 * MedalUI_MedalEquip reloads the page on the reply. Hook mode and hook icon changes go only to the
 * current cell.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Medal;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Medal;


// 拖拽列表

public class MedalUI_MedalEquipList : MonoBehaviour
{
    [SerializeField]
    private UIOverlappedGrid m_Grid;
    [SerializeField]
    private MedalUI_MedalEquip m_Control;

    private bool m_hasInit = false;
    private MedalUI_MedalEquipUnit m_curEquipUnit;

    /// <summary>
    /// Page of the current cell; -1 until ChangeCurUnit first runs.
    /// </summary>
    int m_nCurPage = -1;
    /// <summary>
    /// 拖拽板初假设横纵列上限
    /// </summary>
    public void InitMedalEquip()
    {
        // The controller found up the hierarchy supplies ItemCount for paging.
        m_Control = NGUITools.FindInParents<MedalUI_MedalEquip>(gameObject);
        ReinitList();
    }
    /// <summary>
    /// 选择模式设置
    /// </summary>
    /// <param name="isEnable"></param>
    public void EnableHookModel(bool isEnable)
    {
        // Before any cell is current, this and EnableHookIcon do nothing.
        if (null != m_curEquipUnit)
        {
            m_curEquipUnit.EnableHookModel(isEnable);
        }
    }
    /// <summary>
    /// 刷选择模式的时候是否显示已经装配的勋章
    /// </summary>
    /// <param name="nKey"></param>
    /// <param name="isEnable"></param>
    public void EnableHookIcon(int nKey, bool isEnable)
    {
        if (null != m_curEquipUnit)
        {
            m_curEquipUnit.EnableHookIcon(nKey,isEnable);
        }
    }
    /// <summary>
    /// 刷新数据
    /// </summary>
    public void RefreshMedalEquipList()
    {
        InitMedalEquipList(m_nCurPage);
    }

    /// <summary>
    /// 初始化新的数据
    /// </summary>
    /// <param name="nPage"></param>
    public void InitMedalEquipList(int nPage)
    {
        // Example: page 1 with ItemCount 4 asks for the keys at positions 4 to 7.
        int nStartPos = nPage * m_Control.ItemCount;
        List<byte> objListKeys = MedalData.GetRangeEquipKeys(nStartPos, m_Control.ItemCount);
        List<int> objListIDs = new List<int>();
        for (int i = 0; i < objListKeys.Count; i++)
        {
            int nID = MedalData.GetMedalIDOnUsingPos(objListKeys[i]);
            // ID 0 marks an empty position, which needs no info, so it is left out of the check.
            if (nID != 0)
            {
                objListIDs.Add(nID);
            }
        }
        List<int> objListEmpty = MedalData.CheckEmptyIDs(objListIDs);
        if (0 == objListEmpty.Count)
        {
            // The cell is given the position keys rather than the looked-up IDs.
            CreateEquipList(objListKeys);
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
    /// 改变当前
    /// </summary>
    /// <param name="useMedalUnit"></param>
    public void ChangeCurUnit(MedalUI_MedalEquipUnit  useMedalUnit)
    {
        m_curEquipUnit = useMedalUnit;
        m_nCurPage = m_curEquipUnit.LibraryPage;
        InitMedalEquipList(m_nCurPage);
    }
    /// <summary>
    /// 初试化已经装配的
    /// </summary>
    /// <param name="objListIDs"></param>
    void CreateEquipList(List<byte> objListIDs)
    {
        m_curEquipUnit.CreateMedalEquipItems(m_nCurPage, objListIDs);
    }
    /// <summary>
    /// 回收资源
    /// </summary>
    public void FreeResources()
    {
        if (null != m_curEquipUnit)
        {
            m_curEquipUnit.FreeEmptyItemNode(0);
        }
    }
    /// <summary>
    ///  强制重设并初始化拖拽板
    /// </summary>
    public void ReinitList()
    {
        // Initialises the grid on first use and reinitialises it on later calls.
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
