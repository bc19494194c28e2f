/*
 * Turns the server's UC VIP answers into the shared UCVIPData instance and the windows. The level
 * states are stored before the UC VIP window is shown. A level's details are stored and also shown
 * in the reward window. A taken reward is marked on its level, and failures show the server's
 * error key as tips text.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Network;
using PrideLor.Client.Network.VIP;

/// <summary>
/// The user-centre VIP rewards: the state of each level opens the UC VIP window, a level's
/// details open the reward window, and a taken reward marks its level.
/// </summary>
public partial class MainLogic : NetMonoBehaviour
{
    private void OnGetUCVIPStateSuc(GameMsgBase msg)
    {
        GameMsg_S2C_UCVIPStateSuc res = msg as GameMsg_S2C_UCVIPStateSuc;
        if (res != null)
        {
            UCVIPData.getInstance().SetStatus(res.m_StatusDic);
            UIMgr.ShowUISync(UIFlag.ui_ucvipreward, null);
        }
    }

    private void OnGetUCVIPDetailSuc(GameMsgBase msg)
    {
        GameMsg_S2C_GetUCVIPRewardDetailSuc res = msg as GameMsg_S2C_GetUCVIPRewardDetailSuc;
        if (res != null)
        {
            UCVIPData.getInstance().SetRewardDetail(res.mLevel, res.mLowLevel, res.mRewardItems);
            RewardWndParam param = new RewardWndParam();
            // The reward window gets the level and the low level as strings in m_ReservedData, in
            // that order; for level 3 and low level 1 it holds { "3", "1" }.
            param.m_ReservedData = new string[] { res.mLevel.ToString(), res.mLowLevel.ToString() };
            param.m_type = RewardWndType.UCVIPReward;
            // The same item list stored in UCVIPData above is handed to the window as
            // RewardItemElem entries.
            param.SetReward<RewardItemElem>(res.mRewardItems);
            UIMgr.ShowUISync(UIFlag.ui_reward, param);
        }
    }

    private void OnGetUCVIPExpRewardSuc(GameMsgBase msg)
    {
        GameMsg_S2C_GetUCVIPRewardSuc res = msg as GameMsg_S2C_GetUCVIPRewardSuc;
        if (res != null)
        {
            // Only the level is marked; no window is opened on this answer.
            UCVIPData.getInstance().SetRewardTaken(res.mLevel);
        }
    }

    private void OnGetUCVIPStateFail(GameMsgBase msg)
    {
        GameMsg_S2C_UCVIPStateFail res = msg as GameMsg_S2C_UCVIPStateFail;
        if (res != null)
        {
            // errorStr is a tips key turned into text by SystemTips.
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(res.errorStr));
        }
    }

    private void OnGetUCVIPDetailFail(GameMsgBase msg)
    {
        GameMsg_S2C_GetUCVIPRewardDetailFail res = msg as GameMsg_S2C_GetUCVIPRewardDetailFail;
        if (res != null)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(res.errorStr));
        }
    }
}
