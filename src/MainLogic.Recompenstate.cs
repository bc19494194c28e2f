using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;

/// <summary>
/// The compensation the server offers: whether there is one, and the one taken.
/// </summary>
public partial class MainLogic : NetMonoBehaviour
{
    /// <summary>
    /// The compensation was taken: it is shown in the reward window with the server's title and
    /// text, and there is none left.
    /// </summary>
    private void OnGetRecompenstateRes(GameMsgBase msg)
    {
        GameMsg_S2C_GetRecompenstateSuc res = msg as GameMsg_S2C_GetRecompenstateSuc;
        if (res != null)
        {
            RecompenstateData.m_IsOpen = false;
            RewardWndParam param = new RewardWndParam();
            param.m_type = RewardWndType.Recompenstate;
            param.m_ReservedData = new string[] { res.m_strTitle, res.m_strContent };
            param.AddMoney(Money_Type.GoldCoin, (uint)res.m_nMoney);
            UIMgr.ShowUISync(UIFlag.ui_reward, param);
        }
    }

    private void OnSyncRecompenstateData(GameMsgBase msg)
    {
        GameMsg_S2C_SyncRecompenstateData res = msg as GameMsg_S2C_SyncRecompenstateData;
        if (res != null)
        {
            RecompenstateData.SerializeRecompenstateData(res);
        }
    }

    /// <summary>
    /// The world window shows the failure tip itself; elsewhere it is shown here.
    /// </summary>
    private void OnGetRecompenstateFail(GameMsgBase msg)
    {
        GameMsg_S2C_GetRecompenstateFail res = msg as GameMsg_S2C_GetRecompenstateFail;
        if (res != null && !UIMgr.IsUIShowing(UIFlag.ui_world))
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(res.m_strError));
        }
    }
}
