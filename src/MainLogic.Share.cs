/*
 * Keeps ShareData.m_MapShareState, which marks per share window whether a first-share reward is
 * still open. The server's list goes through UpdateShareState, and each finished share sets its
 * window's entry to false.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Share;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Share;

/// <summary>
/// Sharing: a finished share uses up its first-share reward; the server tells which windows still
/// have one.
/// </summary>
public partial class MainLogic : NetMonoBehaviour
{
    private void OnSocialShare(GameMsgBase msg)
    {
        GameMsg_S2C_SocialShare res = msg as GameMsg_S2C_SocialShare;
        if (res != null)
        {
            // A plain social share has no window number, so it is kept under ShareUIFlag.None.
            ShareData.m_MapShareState[ShareUIFlag.None] = false;
            if (!string.IsNullOrEmpty(res.m_strTip))
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(res.m_strTip));
            }
        }
    }

    private void OnActivitySocialShare(GameMsgBase msg)
    {
        GameMsg_S2C_ActivitySocialShare res = msg as GameMsg_S2C_ActivitySocialShare;
        if (res != null)
        {
            // An activity share names its window by number, cast to ShareUIFlag.
            ShareData.m_MapShareState[(ShareUIFlag)res.m_nUIFlag] = false;
        }
    }

    private void OnActivitySocialShareFirst(GameMsgBase msg)
    {
        GameMsg_S2C_CanSocialShareFirst res = msg as GameMsg_S2C_CanSocialShareFirst;
        if (res != null)
        {
            ShareData.UpdateShareState(res);
        }
    }
}
