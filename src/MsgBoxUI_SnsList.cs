/*
 * Pages through SNS messages on an overlapped grid whose cells are MsgBoxUI_SnsUnit pages. When a
 * cell becomes current it calls ChangeCurUnit, which takes the page from the cell and refreshes;
 * the refresh fetches the page's IDs and either fills the cell at once, when every message's data
 * is already held, or asks the server for the missing ones and waits.
 */
using UnityEngine;
using PrideLor.Client.Logic.MsgBox;
using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.MsgBox;

public class MsgBoxUI_SnsList : NetMonoBehaviour
{
    [SerializeField]
    private UIOverlappedGrid                m_Grid;
    [SerializeField]
    private UISprite                        m_LoadingAni;
    [SerializeField]
    private BoxCollider                     m_LoadingBlock;
    [SerializeField]
    private MsgBoxUI_Sns                    m_Control;

    [SerializeField]
    private GameObject                      m_scrollBarGroup;

    private bool                            m_hasInit;
    private int                             m_nCurPage;

    private MsgBoxUI_SnsUnit                m_curSnsUnit;


    public int CurPage
    {
        get
        {
            return m_nCurPage;
        }
    }


    /// <summary>
    /// Write-only switch for the loading animation and the input-blocking collider; either may be
    /// unassigned.
    /// </summary>
    public bool Loading
    {
        set
        {
            if (null != m_LoadingAni)
            {
                m_LoadingAni.gameObject.SetActive(value);
            }
            if (null != m_LoadingBlock)
            {
                m_LoadingBlock.gameObject.SetActive(value);
            }
        }
    }



    private void Start()
    {
        Loading = false;
    }


    public void InitSnsList(int nPage)
    {
        m_nCurPage = nPage;
        ReinitList();
    }


    public void ChangeCurUnit(MsgBoxUI_SnsUnit petHatchUnit)
    {
        m_curSnsUnit = petHatchUnit;
        m_nCurPage    = m_curSnsUnit.CurPage;
        RefreshSnsList();
    }


    public void RefreshSnsList()
    {
        // The page slice starts at page times page size: page 2 with 5 per page asks for up to 5
        // IDs from index 10; a null result hides the scroll bar and draws nothing.
        List<uint> idList = MsgBoxData.GetSnsListRange(m_nCurPage * m_Control.ItemCount, m_Control.ItemCount);
        if (null == idList)
        {
            m_scrollBarGroup.SetActive(false);
            return;
        }
        m_scrollBarGroup.SetActive(true);
        List<uint> requestList = MsgBoxData.CheckHasSnsData(idList);
        if (requestList.Count == 0)
        {
            CreateSnsList(idList);
        }
        else
        {
            // Items are not created here; this call only sends the request for the IDs that lack
            // data.
            NetworkMgr.SendMsg(new GameMsg_C2S_InfoCenterGetIDRes() { m_listIDs = requestList });
            MsgWaitMgr.StartWaiting(GameMsgType.Msg_S2C_InfoCenterGetIDRes);
        }
    }


    private void CreateSnsList(List<uint> snsIDList)
    {
        // Needs a unit already set by ChangeCurUnit.
        m_curSnsUnit.CreateSnsItems(snsIDList, m_nCurPage, m_Control.MaxCount);
    }


    public void ReinitList()
    {
        if (!m_hasInit)
        {
            // The grid is built only on the first call; later calls reinitialise the existing
            // grid.
            m_Grid.InitGrid(2);
            m_hasInit = true;
        }
        else
        {
            m_Grid.ReInitGrid();
        }
    }


    public void RefreshCurrent()
    {
        m_Grid.RefreshCell();
    }
}
