/*
 * Runs the incoming friend-application window. OnShowWnd takes a FriendUIAcceptData from the
 * window data, shows the applicant's name, VIP name colour and both relation titles, and starts a
 * 60-second countdown. Update shows the whole seconds left. Once the count falls below zero while
 * the object is active, Update refuses the application just as the ignore button does. Accept and
 * ignore each send the matching client-to-server message with the role id and both relation
 * values, then hide the window.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Friend;
using UnityEngine;
public class FriendUI_AcceptCtrl : UIWnd
{
    [SerializeField]
    private UILabel targetName;
    [SerializeField]
    private UILabel callHimName;
    [SerializeField]
    private UILabel callYouName;
    [SerializeField]
    private UILabel ignoreTimer;

    /// <summary>
    /// Set only when OnShowWnd receives non-null ExData; each button handler checks it and logs an
    /// error when it is null.
    /// </summary>
    private FriendUIAcceptData m_ApplicationInfo;
    private float m_TimeCount;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_friend_accept; }
    }

    public override void OnShowWnd(WndData wndData)
    {
        if (wndData != null && wndData.ExData != null)
        {
            m_ApplicationInfo = (FriendUIAcceptData)wndData.ExData;
            SetTargetName();
        }
        base.OnShowWnd(wndData);
    }

    #region MonoBehaviour functions

    void Update()
    {
        // Example: after StartTimeCount sets 60, half a second later the label shows (int)59.5 =
        // 59. The cast truncates, so a slightly negative remainder still shows 0 for that frame.
        if (m_TimeCount >= 0.0f)
        {
            m_TimeCount -= Time.deltaTime;
            ignoreTimer.text = (int)m_TimeCount + string.Empty;
        }
        else if (gameObject.activeSelf) OnClickIgnore();
    }

    #endregion

    private void SetTargetName()
    {
        if (m_ApplicationInfo != null)
        {
            targetName.text = m_ApplicationInfo.m_strRoleName;
            // m_CallTo and m_CallBy are cast to FriendRelationName to look up their titles, and
            // the same raw values go back in the accept or refuse message.
            callHimName.text = FriendData.GetRelNameTipString((FriendRelationName)m_ApplicationInfo.m_CallTo);
            callYouName.text = FriendData.GetRelNameTipString((FriendRelationName)m_ApplicationInfo.m_CallBy);
            StartTimeCount();

            ushort vipLevel = 0;
            if (m_ApplicationInfo.m_bIsVIP && m_ApplicationInfo.m_nVIPLevel > 0)
            {
                vipLevel = m_ApplicationInfo.m_nVIPLevel;
            }
            // Level 0 is used unless the applicant is VIP with a level above 0, so non-VIPs get
            // the level-0 colour.
            targetName.color = VIPData.GetVIPNameColor(vipLevel);
        }
    }

    // 开始计时
    private void StartTimeCount()
    {
        m_TimeCount = 60;
    }

    private void OnClickIgnore()
    {
        if (m_ApplicationInfo != null)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_RefuseApplication()
            {
                m_nRoleId = m_ApplicationInfo.m_nRoleId
                ,
                m_nCallBy = m_ApplicationInfo.m_CallBy
                ,
                m_nCallTo = m_ApplicationInfo.m_CallTo
            });
            UIMgr.HideUI(UIID);
        }
        else Debug.LogError("FriendUIAcceptData can not be null.");
    }

    private void ScanInfoClickEvent()
    {
        if (m_ApplicationInfo != null)
        {
            // Asks for the applicant's info card by role id; the window stays open.
            MainLogic.RequestViewInfocard(m_ApplicationInfo.m_nRoleId);
        }
        else Debug.LogError("FriendUIAcceptData can not be null.");
    }

    private void OnClickAccept()
    {
        if (m_ApplicationInfo != null)
        {
            GameMsg_C2S_AcceptApplication msg = new GameMsg_C2S_AcceptApplication();
            if (m_ApplicationInfo != null)
            {
                msg.m_nRoleID = m_ApplicationInfo.m_nRoleId;
                msg.m_nCallBy = m_ApplicationInfo.m_CallBy;
                msg.m_nCallTo = m_ApplicationInfo.m_CallTo;
                NetworkMgr.SendMsg(msg);
            }
            // The window hides whenever m_ApplicationInfo is set, after the accept message is
            // sent.
            UIMgr.HideUI(UIID);
        }
        else Debug.LogError("FriendUIAcceptData can not be null.");
    }
}
