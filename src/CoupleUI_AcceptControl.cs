using UnityEngine;
using PrideLor.Client.Network;

/// <summary>
/// Incoming couple-request window: either the accept or refuse prompt, or the result of one's own
/// request when m_IsResult is set.
/// </summary>
public class CoupleUI_AcceptControl : UIWnd
{
    [SerializeField]
    UILabel m_RoleName;
    [SerializeField]
    GameObject m_GoAccpt;
    [SerializeField]
    CoupleUI_AppResControl m_AppRes;
    [SerializeField]
    CoupleUI_AcceptRefuse m_RefuseCon;

    PrideLor.Client.Network.Couple.CoupleApplyResData m_ApplyRole;

    public override PrideLor.Client.Common.UIFlag UIID
    {
        get
        {
            return PrideLor.Client.Common.UIFlag.ui_couple_accept;
        }
    }

    public override void OnShowWnd(WndData wndData)
    {
        if (wndData != null && wndData.ExData != null)
        {
            // ExData must hold CoupleApplyResData; any other type throws on this cast.
            m_ApplyRole = (PrideLor.Client.Network.Couple.CoupleApplyResData)wndData.ExData;
            if (m_ApplyRole != null)
            {
                // Both panels are hidden first so only the branch below is visible.
                m_GoAccpt.SetActive(false);
                m_AppRes.gameObject.SetActive(false);
                if (m_ApplyRole.m_IsResult)
                {
                    m_AppRes.gameObject.SetActive(true);
                    m_AppRes.Show(m_ApplyRole);
                }
                else
                {
                    m_GoAccpt.SetActive(true);
                    m_RoleName.text = m_ApplyRole.m_RoleName;
                    // The refuse sub-panel is reset hidden each time the window opens for a new
                    // request.
                    m_RefuseCon.gameObject.SetActive(false);
                }
            }
            else
            {
                Debug.LogError("CoupleUI_AcceptControl.OnShowWnd.m_ApplyRole can not be null");
            }
        }
        base.OnShowWnd(wndData);
    }

    //关闭界面
    public void CloseAccept()
    {
        UIMgr.HideUI(UIID);
    }

    //请求同意
    public void RequestAgree()
    {
        var msg = new PrideLor.Client.Network.Couple.GameMsg_C2S_AcceptCoupleApply
        {
            m_RoleId = m_ApplyRole.m_RoleId
        };
        NetworkMgr.SendMsg(msg);
        // Blocks input until either the success or failure reply arrives.
        PrideLor.Client.Logic.Loading.MsgWaitMgr.StartWaiting(
            PrideLor.Client.Network.GameMsgType.MSG_S2C_AcceptCoupleRequestSuc,
            PrideLor.Client.Network.GameMsgType.MSG_S2C_AcceptCoupleRequestFail);
    }

    //请求拒绝
    public void RequestRefuse(string reason)
    {
        var msg = new PrideLor.Client.Network.Couple.GameMsg_C2S_RefuseCoupleApply()
        {
            m_RoleId = m_ApplyRole.m_RoleId,
            m_Reason = reason
        };
        NetworkMgr.SendMsg(msg);
        // Refusing expects no reply, so the window closes at once.
        OnClickCloseBtn();
    }

    void Start()
    {
        NetObserver.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_S2C_AcceptCoupleRequestSuc, OnAcceptSuc);
        NetObserver.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_S2C_AcceptCoupleRequestFail, OnAcceptFail);
    }

    //查看
    void OnClickViewBtn()
    {
        // Skips the view for an id of 0 and for the player's own role.
        if (m_ApplyRole != null
            && m_ApplyRole.m_RoleId != 0
            && !PrideLor.Client.Logic.CommonLogicData.IsMainPlayer(m_ApplyRole.m_RoleId))
        {
            MainLogic.RequestViewInfocard(m_ApplyRole.m_RoleId);
        }
    }

    //同意
    void OnClickAgreeBtn()
    {
        RequestAgree();
    }

    //拒绝
    void OnClickRefuseBtn()
    {
        m_RefuseCon.gameObject.SetActive(true);
        m_RefuseCon.InitRefuseInfo(m_ApplyRole.m_RoleName);
    }

    //关闭
    public void OnClickCloseBtn()
    {
        CloseAccept();
    }

    //忽略
    void OnClickIgnorBtn()
    {
        // Ignoring is sent as a refusal with an empty reason; RequestRefuse already closes the
        // window.
        RequestRefuse(string.Empty);
        OnClickCloseBtn();
    }

    //同意组队成功
    void OnAcceptSuc(PrideLor.Client.Network.GameMsgBase msg)
    {
        PrideLor.Client.Network.Couple.GameMsg_S2C_AcceptCoupleRequestSuc sucMsg = msg as PrideLor.Client.Network.Couple.GameMsg_S2C_AcceptCoupleRequestSuc;
        if (sucMsg != null)
        {
            var coupleInfo = new PrideLor.Client.Network.Couple.CoupleInfo()
            {
                m_CoupleRoleId = sucMsg.m_RoleId,
                m_CoupleName = sucMsg.m_RoleName,
                m_CoupleDate = sucMsg.m_CoupleDate,
                m_nSmallRoleId = sucMsg.m_nSmallRoleId
            };
            // Local couple state is updated before the tip so other UI sees the new pair.
            PrideLor.Client.Logic.Couple.CoupleData.BeCouple(coupleInfo, sucMsg.m_PairId);

            string tips = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Couple_AcceptSuc", new string[] { string.Empty, sucMsg.m_RoleName });
            PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(tips, OnClickCloseBtn);
        }
    }

    //同意组队失败
    void OnAcceptFail(PrideLor.Client.Network.GameMsgBase msg)
    {
        PrideLor.Client.Network.Couple.GameMsg_S2C_AcceptCoupleRequestFail failMsg = msg as PrideLor.Client.Network.Couple.GameMsg_S2C_AcceptCoupleRequestFail;
        if (failMsg != null)
        {
            // The server sends a tip key, not display text.
            string tips = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent(failMsg.m_strError);
            PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(tips, null);
        }
    }
}
