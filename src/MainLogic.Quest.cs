using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Logic.Quest;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Network.Quest;

public partial class MainLogic : NetMonoBehaviour
{
    /// <summary>
    /// The number of finished quests whose reward waits to be claimed.
    /// </summary>
    private void OnUpdateQuestCount(GameMsgBase msg)
    {
        GameMsg_S2C_UnRewardQuest m = msg as GameMsg_S2C_UnRewardQuest;
        if (m != null)
        {
            QuestData.UpdateNewQuestCount(m.m_nQuestCount);
        }
    }

    /// <summary>
    /// Every missed fresher day was signed at once: the days that could be signed again are
    /// received now.
    /// </summary>
    private void OnFresherAllSignReward(GameMsgBase msg)
    {
        List<FresherRewardInfo> listReward = AllActivityData.m_FresherRewardDataInfo.GetFresherReward();
        for (int i = 0; i < listReward.Count; i++)
        {
            if (listReward[i].m_bState == FresherRewardState.ReceiveAgain)
            {
                AllActivityData.m_FresherRewardDataInfo.UpdateInfo(listReward[i].m_nID);
            }
        }
    }
}
