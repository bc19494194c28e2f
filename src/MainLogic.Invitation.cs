using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;

/// <summary>
/// The invitation (recruit) answers: binding an inviter's code, the own invitation info and its
/// rewards; and the notice that a newer installer is out.
/// </summary>
public partial class MainLogic : NetMonoBehaviour
{
    /// <summary>
    /// The inviter's code was bound to the main player.
    /// </summary>
    private void OnBindInvitationInfoSuc(GameMsgBase msg)
    {
        if (msg as GameMsg_S2C_BindInvitationCodeSuc != null)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Bind_Button_HaveBind"));
        }
    }

    private void OnBindInvitationInfoFail(GameMsgBase msg)
    {
        GameMsg_S2C_BindInvitationCodeFail res = msg as GameMsg_S2C_BindInvitationCodeFail;
        if (res != null)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(res.m_strError));
        }
    }

    /// <summary>
    /// The own invitation code, rule and rewards are kept for the recruit window, which is opened
    /// with them.
    /// </summary>
    private void OnGetInvitationInfoSuc(GameMsgBase msg)
    {
        GameMsg_S2C_GetInvitationInviterInfoSuc res = msg as GameMsg_S2C_GetInvitationInviterInfoSuc;
        if (res != null)
        {
            RecruitData.SerializableRecruit(res);
            if (!UIMgr.IsUIShowing(UIFlag.ui_recruit))
            {
                UIMgr.ShowUISync(UIFlag.ui_recruit, null);
            }
        }
    }

    private void OnGetInvitationInfoFail(GameMsgBase msg)
    {
        GameMsg_S2C_GetInvitationInviterInfoFail res = msg as GameMsg_S2C_GetInvitationInviterInfoFail;
        if (res != null)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(res.m_strError));
        }
    }

    /// <summary>
    /// A reward was taken: nothing is left to take at its level, and the invited count is the
    /// server's.
    /// </summary>
    private void OnGetInvitationRewardSuc(GameMsgBase msg)
    {
        GameMsg_S2C_GetInvitationInviterRewardSuc res = msg as GameMsg_S2C_GetInvitationInviterRewardSuc;
        if (res != null)
        {
            RecruitData.UpdateRewardInfo((RecruitRewardType)res.m_nType, res.m_nLevel, RecruitRewardFlag.UnReward);
            RecruitData.m_nInvitePeopNum = res.m_Cmulation;
        }
    }

    private void OnGetInvitationRewardFail(GameMsgBase msg)
    {
        GameMsg_S2C_GetInvitationInviterRewardFail res = msg as GameMsg_S2C_GetInvitationInviterRewardFail;
        if (res != null)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(res.m_strError));
        }
    }

    /// <summary>
    /// A newer installer is out: the player is told to update.
    /// </summary>
    private void OnUpgradeInstanller(GameMsgBase msg)
    {
        if (msg as GameMsg_S2C_UpgradeInstanller != null)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("UpgradeInstanller_Tips"));
        }
    }
}
