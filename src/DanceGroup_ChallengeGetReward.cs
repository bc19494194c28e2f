/*
 * Sends challenge reward claims, either for one storey or for all, and shows the result. A
 * successful reply reloads the reward list and opens the reward window with the returned items,
 * using text chosen by the claim kind. A failed reply shows a tip keyed by the error code. A
 * reward notice from the server also reloads the list.
 */
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network.DanceGroup;

public class DanceGroup_ChallengeGetReward : NetMonoBehaviour
{
	#region ui control

	[SerializeField] private DanceGroup_ChallengeGetRewardList m_GetRewardList;

	#endregion

	#region public function

	public void InitGetReward()
	{
		m_GetRewardList.InitGetRewardList();
	}

	public void RequestGetReward(int storeyIndex)
	{
		GameMsg_C2S_RequestGetChallengeReward msg = new GameMsg_C2S_RequestGetChallengeReward();

		msg.m_bGetAll = false;
		
		msg.m_nRequestIndex = storeyIndex;

		NetworkMgr.SendMsg(msg);
	}

	#endregion

	#region net event 

	private void Start()
	{
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestGetChallengeRewardRes, OnGetChallengeReward);

		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChallengeRewardNotice, OnChallengeRewardNotice);
	}

	#endregion

	#region server msg 

	private void OnGetChallengeReward(GameMsgBase msg)
	{
		GameMsg_S2C_RequestGetChallengeRewardRes res = msg as GameMsg_S2C_RequestGetChallengeRewardRes;

		if(res != null)
		{
			// Zero means success; any other code selects a tip, so 3 reads
			// "Challenge_GetRewardRes_3".
			if(res.m_nErrorType == 0)
			{
				m_GetRewardList.InitGetRewardList();

				string tipsTitle = SystemTips.GetTipsContent("RewardWithVip_Title");
				
				string tipsContent = string.Empty;
				
				string storeyDes = string.Empty;
				
				if(res.m_bGetAll)
				{
					tipsContent = SystemTips.GetTipsContent("Challenge_GetAllReward");
				}
				else
				{
					// The storey text is built first and then placed inside the single-claim text.
					storeyDes = SystemTips.GetTipsContent("Challenge_Storey", string.Empty, res.m_nRequestIndex.ToString());
					
					tipsContent = SystemTips.GetTipsContent("Challenge_GetReward", string.Empty, storeyDes);
				}
				
				byte bCurrency = (byte)Money_Type.MB;
				
				RewardWithVipWndParam param = new RewardWithVipWndParam(tipsTitle, tipsContent, bCurrency);
				
				RewardItemAndMoney rewardInfo = new RewardItemAndMoney();
				
				rewardInfo.m_ListRewardItems = res.m_ListReward;
				
				param.m_ListRewards.Add(rewardInfo);
				
				UIMgr.ShowUISync(UIFlag.ui_rewardwithvip, param);
			}
			else
			{
				string errorTips = SystemTips.GetTipsContent("Challenge_GetRewardRes_" + res.m_nErrorType);
				
				TipsBoxMgr.ShowOKTipsBox(errorTips, null);
			}
		}
	}

	private void OnChallengeRewardNotice(GameMsgBase msg)
	{
		m_GetRewardList.InitGetRewardList();
	}

	#endregion

	#region ui event

	private void OnClickGetAlllBtn()
	{
		GameMsg_C2S_RequestGetChallengeReward msg = new GameMsg_C2S_RequestGetChallengeReward();

		msg.m_bGetAll = true;

		// A claim-all request sends index 0, where a single claim sends the storey.
		msg.m_nRequestIndex = 0;

		NetworkMgr.SendMsg(msg);
	}

	private void OnClickCloseBtn()
	{
		m_GetRewardList.HideAllItems();

		gameObject.SetActive(false);
	}

	#endregion
}
