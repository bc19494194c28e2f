/*
 * Drives the medal exchange panel. ShowMedalExchangePage asks the server for exchange info and
 * waits for the reply. That reply runs InitMedalExchangeList, which sets the page count, rebuilds
 * the list grid and shows the player's credit. Medal-info replies refresh the list in place. An
 * exchange reply shows a success or failure tip and refreshes the list and credit only on success.
 * Start registers the three reply handlers.
 */
using UnityEngine;

using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Medal;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Medal;
using PrideLor.Client.Data.Tips;

public class MedalUI_Exchange : NetMonoBehaviour
{
    [SerializeField]
    private UILabel m_LblMedalCredit;
    [SerializeField]
    private MedalUI_ExchangeList m_medalExchangeList;
    [SerializeField]
    private int m_nItemCount;
    /// <summary>
    /// Number of list pages, derived in InitMedalExchangeList and read through MaxPage when a unit
    /// syncs the grid.
    /// </summary>
    private int m_nMaxPage;

    public int MaxPage
    {
        get { return m_nMaxPage; }
    }

    public int ItemCount
    {
        get { return m_nItemCount; }
    }

    void Start()
    {
        // 增加消息监听
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MEDAL_EXCHANGE_INFO, OnMsg_GetExchangeList);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GET_MEDALINFO, OnMsg_GetMedalInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MEDAL_EXCHANGE, OnMsg_DoMedalExchange);
    }
    /// <summary>
    /// 处理兑换勋章消息
    /// </summary>
    /// <param name="msg"></param>
    void OnMsg_DoMedalExchange(GameMsgBase msg)
    {
        // A message that is not an exchange reply becomes null in the as cast and is ignored.
        GameMsg_S2C_Medal_Exchange msgInfo = msg as GameMsg_S2C_Medal_Exchange;
        if (null != msgInfo)
        {
            // Only eMedalExchangeSuccess counts as success; every other value, including zero,
            // shows the failure tip.
            if (msgInfo.m_nErrorCode != (byte)eMedalExchangeRes.eMedalExchangeSuccess)
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Medal_MedalExchangeFail"));
            }
            else
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Medal_MedalExchangeSuc"));
                // On success the list is rebuilt first so each item's button state is recomputed,
                // then the credit label is re-read from the player's items.
                m_medalExchangeList.RefreshExchangeList();
                RefreshMedalCredit();
            }
        }
    }
    /// <summary>
    /// 刷新兑换信息消息
    /// </summary>
    /// <param name="msg"></param>
    void OnMsg_GetMedalInfo(GameMsgBase msg)
    {
        if (null != m_medalExchangeList)
        {
            m_medalExchangeList.RefreshExchangeList();
        }
        else
        {
            Debug.LogError("MedalUI_Exchange OnMsg_GetMedalInfo,m_medalExchangeList can not be null.");
        }
    }
    /// <summary>
    /// 处理获取服务器的兑换列表
    /// </summary>
    /// <param name="msg"></param>
    void OnMsg_GetExchangeList(GameMsgBase msg)
    {
        InitMedalExchangeList();
    }
    //显示勋章兑换信息
    public void ShowMedalExchangePage()
    {
        GameMsg_C2S_MedalExchangeInfo msg = new GameMsg_C2S_MedalExchangeInfo();
        NetworkMgr.SendMsg(msg);
        // 开始等待服务器回应
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_MEDAL_EXCHANGE_INFO);
    }
    /// <summary>
    /// 勋章兑换列表
    /// </summary>
    public void InitMedalExchangeList()
    {
        // Ceiling division: 10 exchange IDs with ItemCount 4 give (10 + 3) / 4 = 3 pages, and 0
        // IDs give 0 pages; ItemCount must be nonzero or this throws DivideByZeroException.
        m_nMaxPage = (MedalData.ExchangeIDCount + ItemCount - 1) / ItemCount;
        // Rebuilds the grid; the visible page's unit then fills itself through
        // MedalUI_ExchangeList.ChangeCurUnit.
        m_medalExchangeList.InitExchange();
        RefreshMedalCredit();
    }
    /// <summary>
    /// 刷新显示勋章勋章数量
    /// </summary>
    private void RefreshMedalCredit()
    {
        m_LblMedalCredit.text = GetMedalCreditsCount().ToString();
    }
    /// <summary>
    /// 删除所有勋章兑换的资源
    /// </summary>
    public void ClearAllExchangeResources()
    {
        m_medalExchangeList.FreeResources();
    }
    /// <summary>
    /// 获取勋章积分数量  
    /// </summary>
    /// <returns></returns>
    private uint GetMedalCreditsCount()
    {
        uint nCount = 0;
        PlayerBase newPlayer = CommonLogicData.MainPlayer;
        if (null != newPlayer && null != newPlayer.RoleItem)
        {//勋章积分ID  31295
        // Credit is the total count of this item across the player's items; without a main player
        // or role items the label shows 0.
        nCount = newPlayer.RoleItem.GetAllItemTotalCount(31295u);
        }

        return nCount;
    }
}
