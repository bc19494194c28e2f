/*
 * Drives a panel for sending and receiving vit with friends. Start registers the server handlers,
 * shows loading and requests friend contact info; the reply runs InitControl, which loads the send
 * list. m_VitFriendType holds the panel state (NONE when closed, SEND or ACCEPT when open). That
 * state drives the title, the "all" button, and whether the pending-receive count appears on the
 * swinging icon or on the notice. Send and accept requests go to the server, and their result
 * handlers reload the list and report failures. Friend-change notices request contact info again,
 * which reruns InitControl.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;
using UnityEngine;

public class LanternVitControl : NetMonoBehaviour
{
    [SerializeField]
    LanternVit_FriendGrid m_VitFriendGird = null;

    [SerializeField]
    UILabel m_LblTitle = null;

    [SerializeField]
    UILabel m_LblAllBtn = null;

    [SerializeField]
    UIImageButton m_BtnAll = null;

    [SerializeField]
    GameObject m_GoAcceptNotice = null;

    [SerializeField]
    UILabel m_LblAcceptNotice = null;

    [SerializeField]
    SwingAnimation_Control m_VitIconAniCtrl = null;

    [SerializeField]
    Transform m_VitGridInPos = null;

    [SerializeField]
    Transform m_VitGridOutPos = null;

    [SerializeField]
    int m_VitGirdToggleTime = 0;

    [SerializeField]
    UICheckboxExtern m_BtnSend = null;

    [SerializeField]
    BoxCollider m_Blocking = null;

    /// <summary>
    /// NONE means the grid is slid out and the blocker is hidden.
    /// </summary>
    ELanternVitType m_VitFriendType = ELanternVitType.LANTERN_VIT_NONE;

    public ELanternVitType VitFriendType
    {
        get { return m_VitFriendType; }
    }

    /// <summary>
    /// The handlers are registered before the contact-info request is sent, so its reply reaches
    /// OnGetFriendContactInfoResult.
    /// </summary>
    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetFriendContactInfoResult, OnGetFriendContactInfoResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GiveVitToFriendResult, OnGiveVitToFriendResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetVitFromFrinedResult, OnGetVitFromFrined);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GiveVitToFriendNotice, OnGetNewVitNotice);

        // 主动刷新
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AcceptApplicationSuc, OnUpdateFriend);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NotityHasBeenAccepted, OnUpdateFriend);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RemoveFriendSuc, OnUpdateFriend);

        m_Blocking.gameObject.SetActive(false);
        m_VitFriendGird.ShowLoading(true);

        // Starts closed, with the grid at its out position.
        ResetControl();
        GameMsg_C2S_GetFriendContactInfo reqMsg = new GameMsg_C2S_GetFriendContactInfo();
        NetworkMgr.SendMsg(reqMsg);
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GetFriendContactInfoResult);
    }

    /// <summary>
    /// Runs on every contact-info reply. It keeps m_VitFriendType but checks the Send tab and
    /// forces the grid to reload the send list.
    /// </summary>
    public void InitControl()
    {
        m_VitFriendGird.ShowLoading(false);
        RefreshAcceptCount();
        RefreshLbls();
        m_BtnSend.CheckedInstantly = true;
        m_VitFriendGird.ResetFilter(ELanternVitType.LANTERN_VIT_SEND, true);
    }

    public void OnSendVit(List<uint> sendIdList)
    {
        if (sendIdList != null)
        {
            GameMsg_C2S_GiveVitToFriend reqMsg = new GameMsg_C2S_GiveVitToFriend { m_SendIdList = sendIdList };
            NetworkMgr.SendMsg(reqMsg);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GiveVitToFriendResult);
        }
    }

    public void OnAcceptVit(List<uint> acceptIdList)
    {
        if (acceptIdList != null)
        {
            GameMsg_C2S_GetVitFromFrined reqMsg = new GameMsg_C2S_GetVitFromFrined { m_AcceptIdList = acceptIdList };
            NetworkMgr.SendMsg(reqMsg);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GetVitFromFrinedResult);
        }
    }

    /// <summary>
    /// The server-message overload of the same name unpacks the failed ids and calls this one.
    /// </summary>
    public void OnGiveVitToFriendResult(List<uint> sendFailIdList)
    {
        RefreshFriendList();

        if (sendFailIdList != null)
        {
            if (sendFailIdList.Count > 0)
            {
                int failCount = sendFailIdList.Count;
                string tips = null;

                // More than one failure shows the count in the tip; exactly one uses the
                // single-failure tip.
                if (failCount > 1)
                {
                    tips = SystemTips.GetTipsContent("LanternZone_VitSendFailMulti", string.Empty, failCount.ToString());
                }
                else
                {
                    tips = SystemTips.GetTipsContent("LanternZone_VitSendFail");
                }

                TipsBoxMgr.ShowOKTipsBox(tips, null);
            }
        }
    }

    public void OnGetVitFromFrined(Dictionary<uint, ushort> acceptFailIdDic)
    {
        RefreshFriendList();
        RefreshAcceptCount();

        if (acceptFailIdDic != null)
        {
            if (acceptFailIdDic.Count > 0)
            {
                string tips = string.Empty;

                // Only one tip is shown; when several values appear, 41 takes precedence, then 12,
                // then 36.
                if (acceptFailIdDic.ContainsValue(41))
                {
                    tips = SystemTips.GetTipsContent("LanternZone_VitAcceptFailMax");
                }
                else if (acceptFailIdDic.ContainsValue(12))
                {
                    tips = SystemTips.GetTipsContent("LanternZone_VitAcceptFailFull");
                }
                else if (acceptFailIdDic.ContainsValue(36))
                {
                    tips = SystemTips.GetTipsContent("LanternZone_VitAcceptFailNoVit");
                }

                TipsBoxMgr.ShowOKTipsBox(tips, null);
            }
        }
    }

    void ResetControl()
    {
        m_VitFriendType = ELanternVitType.LANTERN_VIT_NONE;
        m_VitFriendGird.transform.localPosition = m_VitGridOutPos.localPosition;
    }

    /// <summary>
    /// With the panel closed, the pending count shows on the animated icon. With it open, the count
    /// shows on the notice. A count of 0 hides both.
    /// </summary>
    void RefreshAcceptCount()
    {
        int count = LanternData.AlertCount;

        if (count > 0)
        {
            if (m_VitFriendType == ELanternVitType.LANTERN_VIT_NONE)
            {
                // 收取界面关闭，显示Ani，关闭提示
                ShowVitAni(count);
                HideAcceptNotice();
            }
            else
            {
                // 收取界面打开，关闭Ani，显示提示
                ShowAcceptNotice(count);
                HideVitAni();
            }
        }
        else
        {
            HideAcceptNotice();
            HideVitAni();
        }
    }

    /// <summary>
    /// Reapplying the current state refreshes the labels, and the forced reset reloads the grid
    /// with the updated data.
    /// </summary>
    void RefreshFriendList()
    {
        RefreshState(m_VitFriendType);
        m_VitFriendGird.ResetFilter(m_VitFriendType, true);
    }

    void RefreshState(ELanternVitType type)
    {
        m_VitFriendType = type;
        RefreshLbls();
    }

    void RefreshLbls()
    {
        string titleStr = string.Empty;
        string allBtnStr = string.Empty;
        bool isEnable = false;

        // Seconds are converted to whole hours by integer division: 7200 gives "2" and 5400 gives
        // "1".
        string dailyRestTime = (LanternData.m_nGiveGetVitResetTime / 3600u).ToString();

        switch (m_VitFriendType)
        {
            case ELanternVitType.LANTERN_VIT_ACCEPT:
                // While the day's receipts are below the maximum, the title shows the remainder,
                // for example max 10 and received 3 gives 7. Otherwise the full-title tip is used.
                if (LanternData.m_nDailyMaxGetVitNum > LanternData.m_nGetVitNum)
                {
                    string curNum = LanternData.m_nDailyMaxGetVitNum.ToString();
                    string restNum = (LanternData.m_nDailyMaxGetVitNum - LanternData.m_nGetVitNum).ToString();
                    titleStr = SystemTips.GetTipsContent("LanternVit_TitleAccept", string.Empty, restNum, curNum, dailyRestTime);
                }
                else
                {
                    titleStr = SystemTips.GetTipsContent("LanternVit_TitleAcceptFull");
                }

                // The "all" button is enabled for ACCEPT when there are pending receipts and for
                // SEND when m_SendIdCount is nonzero. In NONE it stays disabled with empty labels.
                isEnable = LanternData.AlertCount > 0;
                allBtnStr = SystemTips.GetTipsContent("LanternVit_AllAccept");
                break;
            case ELanternVitType.LANTERN_VIT_SEND:
                titleStr = SystemTips.GetTipsContent("LanternVit_TitleSend", string.Empty, dailyRestTime);
                allBtnStr = SystemTips.GetTipsContent("LanternVit_AllSend");
                isEnable = LanternData.m_SendIdCount != 0;
                break;
        }

        m_LblTitle.text = titleStr;
        m_LblAllBtn.text = allBtnStr;
        m_BtnAll.isEnabled = isEnable;
    }

    void ShowAcceptNotice(int count)
    {
        m_LblAcceptNotice.text = count.ToString();
        m_GoAcceptNotice.SetActive(true);
    }

    void HideAcceptNotice()
    {
        m_GoAcceptNotice.SetActive(false);
    }

    void ShowVitAni(int count)
    {
        m_VitIconAniCtrl.ShowTipLabel(count.ToString());
        m_VitIconAniCtrl.PlaySwingAni();
    }

    void HideVitAni()
    {
        m_VitIconAniCtrl.HideTipLabel();
        m_VitIconAniCtrl.StopSwingAni();
    }

    /// <summary>
    /// Acts only on the grid's visible page and records an event name before sending. Does nothing
    /// in the NONE state.
    /// </summary>
    void OnClickAll()
    {
        var shows = m_VitFriendGird.ShowItems;

        switch (m_VitFriendType)
        {
            case ELanternVitType.LANTERN_VIT_ACCEPT:
                GlobalFunc.SendUmengEventName("mofa_sd_get_all");
                OnAcceptVit(shows);
                break;
            case ELanternVitType.LANTERN_VIT_SEND:
                GlobalFunc.SendUmengEventName("mofa_sd_sent_all");
                OnSendVit(shows);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Toggles the panel. Closing hides the blocker and slides the grid out. Opening shows the
    /// blocker, selects the Send tab and slides the grid in.
    /// </summary>
    void OnClickVitIcon()
    {
        Vector3 destPos = Vector3.zero;

        if (m_VitFriendType != ELanternVitType.LANTERN_VIT_NONE)
        {
            // 关闭操作，隐藏阻断
            m_Blocking.gameObject.SetActive(false);
            RefreshState(ELanternVitType.LANTERN_VIT_NONE);
            destPos = m_VitGridOutPos.position;
        }
        else
        {
            // 打开操作，打开阻断
            m_Blocking.gameObject.SetActive(true);
            RefreshState(ELanternVitType.LANTERN_VIT_SEND);
            destPos = m_VitGridInPos.position;
            m_BtnSend.CheckedInstantly = true;
            m_VitFriendGird.ResetFilter(ELanternVitType.LANTERN_VIT_SEND, true);
        }

        iTween.MoveTo(m_VitFriendGird.gameObject, destPos, m_VitGirdToggleTime);
        // This runs after the state change, so the count moves between icon and notice to match
        // the new state.
        RefreshAcceptCount();
    }

    void OnClickShowAccept()
    {
        RefreshState(ELanternVitType.LANTERN_VIT_ACCEPT);
        // The reset is not forced, so clicking the tab that is already selected does not reload
        // the list.
        m_VitFriendGird.ResetFilter(ELanternVitType.LANTERN_VIT_ACCEPT, false);
    }

    void OnClickShowSend()
    {
        RefreshState(ELanternVitType.LANTERN_VIT_SEND);
        m_VitFriendGird.ResetFilter(ELanternVitType.LANTERN_VIT_SEND, false);
    }

    /// <summary>
    /// Same steps as the closing branch of OnClickVitIcon.
    /// </summary>
    void OnClickClose()
    {
        m_Blocking.gameObject.SetActive(false);
        RefreshState(ELanternVitType.LANTERN_VIT_NONE);
        Vector3 destPos = m_VitGridOutPos.position;
        iTween.MoveTo(m_VitFriendGird.gameObject, destPos, m_VitGirdToggleTime);
        RefreshAcceptCount();
    }

    #region MsgEvent

    void OnGetFriendContactInfoResult(GameMsgBase Msg)
    {
        InitControl();
    }

    void OnGiveVitToFriendResult(GameMsgBase msg)
    {
        GameMsg_S2C_GiveVitToFriendResult reqMsg = msg as GameMsg_S2C_GiveVitToFriendResult;
        if (reqMsg != null)
        {
            OnGiveVitToFriendResult(reqMsg.m_SendFailIdList);
        }
    }

    void OnGetVitFromFrined(GameMsgBase msg)
    {
        GameMsg_S2C_GetVitFromFrined reqMsg = msg as GameMsg_S2C_GetVitFromFrined;
        if (reqMsg != null)
        {
            OnGetVitFromFrined(reqMsg.m_AcceptFailIdDic);
        }
    }

    void OnGetNewVitNotice(GameMsgBase msg)
    {
        // This request has no StartWaiting. Its reply still goes to OnGetFriendContactInfoResult,
        // which reruns InitControl.
        GameMsg_C2S_GetFriendContactInfo reqInfo = new GameMsg_C2S_GetFriendContactInfo();
        NetworkMgr.SendMsg(reqInfo); 
    }

    void OnUpdateFriend(GameMsgBase msg)
    {
        GameMsg_C2S_GetFriendContactInfo reqInfo = new GameMsg_C2S_GetFriendContactInfo();
        NetworkMgr.SendMsg(reqInfo);
    }

    #endregion
}
