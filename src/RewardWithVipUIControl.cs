/*
 * Lists a set of rewards as stacked rows, one pooled RewardWithVipItem per entry, placed by a
 * shared running position. On show or refresh it checks each entry's medal ID. If any medal's info
 * is missing from MedalData, it requests those IDs and builds only when the server replies;
 * otherwise it builds at once. Building reads the main player's VIP status, registers the reward
 * source with VIPData, resets the position and places each row. For non-VIP players it inserts an
 * open-VIP prompt before a VIP-type second row. Confirm and close both remove the reward source
 * from VIPData.
 */
using UnityEngine;
using PrideLor.Client.Logic;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Medal;
using PrideLor.Client.Network.Medal;
using System.Collections.Generic;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Common.Messengers;

public class RewardWithVipUIControl : UIWnd
{
    [SerializeField]
    private UILabel m_LabelTitle;
    [SerializeField]
    private Transform m_TransParent;
    [SerializeField]
    private UIDraggablePanel m_DraggablePanel;
    [SerializeField]
    private UISimpleGrid m_SimpleGrid;
    [SerializeField]
    private GameObject m_GoRewardPrefab;
    [SerializeField]
    private GameObject m_GoOpenVip;
    /// <summary>
    /// This is the y position where the next row goes; each row lowers it by its own height through
    /// SetItemRewardPos.
    /// </summary>
    [HideInInspector]
    public Vector3 m_VecRewardPos = Vector3.zero;

    private RewardWithVipWndParam m_WndParam;
    private bool m_bPlayerIsVip;
    private DragpanelItemCache<RewardWithVipItem> m_ItemCache;
    /// <summary>
    /// Set when any reward carries a medal; while it is true, SetRewardInfo disables dragging of
    /// the panel.
    /// </summary>
    private bool m_hasMedal;
    /// <summary>
    /// True only between sending a medal-info request and receiving the reply; hiding the window
    /// clears it so a late reply does not build the window.
    /// </summary>
    private bool m_bWaitMedalInfo;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_rewardwithvip; }
    }

    void Start()
    {
        // The handler is registered once at Start, and it acts only while m_bWaitMedalInfo is set,
        // so replies arriving at other times are ignored.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GET_MEDALINFO, OnMsgGetMedalInfo);
    }

    void OnMsgGetMedalInfo(GameMsgBase msg)
    {
        if (!m_bWaitMedalInfo)
        {
            return;
        }
        m_bWaitMedalInfo = false;
        CreateWnd();
    }

    public override void OnShowWnd(WndData wndData)
    {
        if (null != wndData && null != wndData.ExData)
        {
            // If the new window data carries no parameter, the one from the previous showing stays
            // in use.
            m_WndParam = wndData.ExData as RewardWithVipWndParam;
        }
        _InitWnd();
        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        m_bWaitMedalInfo = false;
        base.OnHideWnd();
    }

    public override void OnRefreshWnd()
    {
        _InitWnd();
        ReadyShow = true;
    }

    void _InitWnd()
    {
        //check是否有勋章数据并向服务器请求
        List<int> medalList = new List<int>();
        // Collects medal IDs whose info is missing locally. For example, medal IDs 0, 12 and 15
        // with only 12 cached send a request for 15 alone.
        for (int i = 0; i < m_WndParam.m_ListRewards.Count; i++)
        {
            int medalId = m_WndParam.m_ListRewards[i].m_nMedalID;
            if (medalId != 0)
            {
                m_hasMedal = true;

                MedalInfo info = MedalData.GetMedalInfo(medalId);
                if (null == info)
                {
                    medalList.Add(m_WndParam.m_ListRewards[i].m_nMedalID);
                }
            }
        }

        if (medalList.Count > 0)
        {
            m_bWaitMedalInfo = true;
            NetworkMgr.SendMsg(new GameMsg_C2S_GetMedalInfo { m_ListIDs = medalList });
            // The window is built only after the reply, in OnMsgGetMedalInfo, so every row can
            // look up its medal's info.
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GET_MEDALINFO);
        }
        else
        {
            CreateWnd();
        }
    }

    void CreateWnd()
    {
        // The prompt is hidden before each build and shown again in SetRewardInfo only if a row
        // needs it.
        m_GoOpenVip.SetActive(false);
        if (PrideLor.Client.Logic.CommonLogicData.MainPlayer != null &&
            PrideLor.Client.Logic.CommonLogicData.MainPlayer.RoleAttr != null)
        {
            m_bPlayerIsVip = PrideLor.Client.Logic.CommonLogicData.MainPlayer.RoleAttr.IsVIP;
        }

        // Registers the reward source; confirm and close remove it again.
        VIPData.Instance.PushRewardFromToList(m_WndParam.m_nGetRewardFrom);
        InitInfo();
    }

    public void SetItemRewardPos(Vector3 offset)
    {
        // Moves the position down by the row height. For example, y -200 with an offset of 120
        // becomes -320.
        Vector3 vec = m_VecRewardPos;
        vec.y -= offset.y;
        m_VecRewardPos = vec;
    }

    void InitInfo()
    {
        if (!string.IsNullOrEmpty(m_WndParam.m_strTitle))
        {
            m_LabelTitle.text = m_WndParam.m_strTitle;
        }
        else
        {
            m_LabelTitle.text = SystemTips.GetTipsContent("RewardWithVip_Title");
        }
        // The position restarts at zero on every build, so a refresh lays out its rows from the
        // top again.
        m_VecRewardPos = Vector3.zero;
        SetRewardInfo();
    }

    void SetRewardInfo()
    {
        bool isUseVipContent = true;
        m_GoOpenVip.SetActive(false);
        if (null == m_ItemCache)
        {
            m_ItemCache = new DragpanelItemCache<RewardWithVipItem>(m_GoRewardPrefab, m_SimpleGrid);
        }
        m_ItemCache.ResetCache();
        for (int i = 0; i < m_WndParam.m_ListRewards.Count; i++)
        {
            RewardWithVipItem rewardItem = m_ItemCache.OccupyItem();
            if (null != rewardItem)
            {
                string str = string.Empty;

                //编辑奖励文本
                if (0 == i)
                {
                    str = m_WndParam.m_strContent;
                }
                else if (1 == i && 1 == m_WndParam.m_ListRewards[i].m_nRewardType)
                {
                    //开通VIP的奖励
                    if (m_bPlayerIsVip)
                    {
                        str = SystemTips.GetTipsContent("RewardWithVip_IsVip");
                    }
                    else
                    {
                        str = string.Empty;

                        //非VIP 且第一次开通VIP奖励的需要显示开通VIP的文字
                        if (isUseVipContent)
                        {
                            isUseVipContent = false;
                            m_GoOpenVip.SetActive(true);
                            m_SimpleGrid.AddItemToGrid(m_GoOpenVip);
                            m_GoOpenVip.transform.parent = m_TransParent;
                            m_GoOpenVip.transform.localPosition = m_VecRewardPos;
                            m_GoOpenVip.transform.localScale = new Vector3(1f, 1f, 1f);
                            // The prompt takes 15 units, so the VIP row is placed below it.
                            m_VecRewardPos.y -= 15f;
                        }
                    }
                }

                rewardItem.transform.parent = m_TransParent;
                // The row is positioned before SetRewardItem is called, and that call then lowers
                // m_VecRewardPos for the next row.
                rewardItem.transform.localPosition = m_VecRewardPos;
                rewardItem.transform.localScale = new Vector3(1f, 1f, 1f);
                rewardItem.SetRewardItem(m_WndParam.m_ListRewards[i], str, this);
            }
        }

        // The scroll position is reset only after all rows are in place.
        m_DraggablePanel.ResetPosition();

        if(m_hasMedal)
        {
            m_DraggablePanel.enabled = false;
        }
        else
        {
            m_DraggablePanel.enabled = true;
        }
    }

    void OnClcikOpenVip()
    {
        UIMgr.ShowUISync(UIFlag.ui_vip, UIID, null, UIID);
    }

    void OnClickConfirmBtn()
    {
        if (null != m_WndParam)
        {
            VIPData.Instance.RemoveRewardFrom(m_WndParam.m_nGetRewardFrom);
        }
        UIMgr.HideUI(UIID);
    }

    void OnClickCloseBtn()
    {
        if (null != m_WndParam)
        {
            VIPData.Instance.RemoveRewardFrom(m_WndParam.m_nGetRewardFrom);
        }

        // During the dance group guide, closing broadcasts BIGMAMA_GUIDE_SHOWREWARD, which is
        // allowed to have no listener.
        if (DanceGroupBigMamaData.m_bInGuide)
        {
            Messenger.Broadcast("BIGMAMA_GUIDE_SHOWREWARD", MessengerMode.DONT_REQUIRE_LISTENER);
        }
            
        // Close goes through UIMgr.CloseUI, while confirm uses UIMgr.HideUI.
        UIMgr.CloseUI(this);
    }
}
