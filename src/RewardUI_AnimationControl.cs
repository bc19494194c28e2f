/*
 * Starts two reward animations run by PlayMaker state machines and reports their end through a
 * stored callback. PlayLanternAnimation disables the blocking sprite and fires the lantern state
 * machine. PlayBoxAnimation first fills the fixed icon slots, then enables the blocking sprite,
 * writes the box id into the box state machine's giftboxtype variable and fires its event. Each
 * call replaces the callback, so only the most recent caller is notified when OnFinishAnimation
 * runs.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Common;

public class RewardUI_AnimationControl : MonoBehaviour
{
	public delegate void OnFinished();

	[SerializeField]
	private UISprite m_BlockSprite;

	[SerializeField]
	private PlayMakerFSM m_LanternGodFsm;

	[SerializeField]
	private PlayMakerFSM m_OpenBoxFsm;

	[SerializeField]
	private GlobUI_GoodsItem[] m_RewardIcons;

	public OnFinished onFinished;

	public void PlayLanternAnimation( OnFinished finish )
	{
		onFinished = finish;
		m_BlockSprite.enabled = false;
		m_LanternGodFsm.SendEvent("ShowLanternGod");
	}

	public void PlayBoxAnimation(List<IItemBriefInfo> rewardList, 
	                    List<RewardMoneyElem> moneyRewardList, 
	                    int boxId,
	                    OnFinished finish)
	{
		InitRewardIcons(rewardList,moneyRewardList);

		onFinished = finish;
		m_BlockSprite.enabled = true;
		// The variable is written before SendEvent so the state machine sees the new box type when
		// the event starts it.
		var type = m_OpenBoxFsm.FsmVariables.GetFsmInt("giftboxtype");
		type.Value = boxId;
		m_OpenBoxFsm.SendEvent("gift_box_test");
	}
	
	private void InitRewardIcons(List<IItemBriefInfo> rewardList,List<RewardMoneyElem> moneyRewardList)
	{  
		int index = 0;
		int iconMaxCount = m_RewardIcons.Length;
		// Every slot is hidden first, so slots left over from an earlier, longer reward list do
		// not stay visible.
		for(int i =0; i<iconMaxCount; i++)
		{
			var icon = m_RewardIcons[i];
			if(icon != null)
			{
				icon.gameObject.SetActive(false);
			}
			else 
			{
				Debug.LogError("RewardUI_AnimationControl InitRewardIcons failed.RewardItemElem can not be null.");
			}
		}   

		if(rewardList != null)
		{
			int rewardCount = rewardList.Count;
			// Item rewards take the first slots, and any beyond the array length are dropped.
			for(int i=0; i<rewardCount && i < iconMaxCount;i++)
			{
				m_RewardIcons[i].gameObject.SetActive(true);
				m_RewardIcons[i].InitGlobItem(rewardList[i].ItemId);
				++index;
			}
			// Remaining capacity for money rewards. For example, 6 slots and 4 items leave 2, so
			// only the first two money entries are shown.
			iconMaxCount-=rewardCount;
		}

		if(moneyRewardList != null)
		{
			int moneyRewardCount = moneyRewardList.Count;
			for(int i = 0; i < moneyRewardCount && i < iconMaxCount; i++)
			{
				var moneyReward = moneyRewardList[i];
				if(moneyReward.m_nCurrencyType == Money_Type.GoldCoin)
				{
					m_RewardIcons[index].gameObject.SetActive(true);
					m_RewardIcons[index].InitMoney((int)moneyReward.m_nAmount);
				}
				else if(moneyReward.m_nCurrencyType == Money_Type.MBbind)
				{
					m_RewardIcons[index].gameObject.SetActive(true);
					m_RewardIcons[index].InitMbindcoin((int)moneyReward.m_nAmount);
				}
				else if(moneyReward.m_nCurrencyType == Money_Type.MB)
				{
					m_RewardIcons[index].gameObject.SetActive(true);
					m_RewardIcons[index].InitMcoin((int)moneyReward.m_nAmount);
				}
				// The slot index advances even for a currency type none of the branches handle,
				// which leaves that slot hidden.
				++index;
			}
		}
	}

	/// <summary>
	/// Invokes the callback stored by whichever Play method ran last, and does nothing when none is
	/// set.
	/// </summary>
	private void OnFinishAnimation()
	{
		if(onFinished != null)
		{
			onFinished();
		}
	}
}
