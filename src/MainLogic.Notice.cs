using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.AntiAddictionTip;
using PrideLor.Client.Network.SystemSetting;

/// <summary>
/// Notices the server pushes at any time: the anti-addiction tip and the invitation to rate the
/// game.
/// </summary>
public partial class MainLogic : NetMonoBehaviour
{
    private void OnAntiAddictionTip(GameMsgBase msg)
    {
        GameMsg_S2C_AntiAddictionTip res = msg as GameMsg_S2C_AntiAddictionTip;
        if (res != null && !string.IsNullOrEmpty(res.m_strTipText))
        {
            TipsBoxMgr.ShowOKTipsBox(res.m_strTipText);
        }
    }

    private void OnGetRatingNotification(GameMsgBase msg)
    {
        if (msg as GameMsg_S2C_PushRatingNotification != null)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("PushRating_Tips"));
        }
    }
}
