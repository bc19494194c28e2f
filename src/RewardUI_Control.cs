/*
 * Shows a reward window: OnShowWnd takes a RewardWndParam from the window data, starts an optional
 * opening animation, fills the title, content and remind labels from tips keys chosen by the
 * reward type, and then passes the param to a RewardUI_RewardList that lays out the rewarded items
 * and currencies. The animation turns on a separate camera and disables the UI camera.
 * FinishPlayAnimation swaps them back, whether it is reached as the animation's completion
 * callback, called directly, or called after an exception. OnHideWnd runs the caller's hide
 * callback once and clears it, may open a follow-up equalize window, and broadcasts a ranking
 * message.
 */
using System;
using UnityEngine;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;

public class RewardUI_Control : UIWnd
{
	/// <summary>
	/// Identifies this window to UIMgr, and OnClickConfirmBtn uses it to hide this same window.
	/// </summary>
	public override UIFlag UIID
	{
		get
		{
			return UIFlag.ui_reward;
		}
	}

	/// <summary>
	/// The param is read only when both the window data and its ExData are present. Otherwise
	/// m_RewardParam and m_RewardType keep the values from the previous show and the labels are not
	/// refreshed. The base call runs last in both cases.
	/// </summary>
	public override void OnShowWnd(WndData wndData)
	{
		if (wndData != null && wndData.ExData != null)
		{
			// This is a direct cast, so an ExData of any other type throws InvalidCastException
			// before anything is drawn.
			this.m_RewardParam = (RewardWndParam)wndData.ExData;
			// The type is kept in its own field because InitInfo branches on this copy, while
			// PlayAnimation and the item list read the type from the param.
			this.m_RewardType = this.m_RewardParam.m_type;
			// Starts the reward animation, if the type has one, before the texts are filled. Other
			// types hand the screen back to the UI camera, so no earlier camera state persists.
			this.PlayAnimation(true);
			// InitInfo runs after PlayAnimation, so the labels and list are filled while the
			// animation camera may already be active.
			this.InitInfo();
		}
		base.OnShowWnd(wndData);
	}

	public override void OnHideWnd()
	{
		// The callback is cleared after it runs, so a second hide with the same param does not
		// fire it again. A later show with new data replaces the whole param, including its
		// callback.
		if (this.m_RewardParam != null && this.m_RewardParam.m_OnHideReward != null)
		{
			this.m_RewardParam.m_OnHideReward();
			this.m_RewardParam.m_OnHideReward = null;
		}
		// This check runs after the hide callback, so the equalize window depends on whatever
		// RewardData holds once the callback has finished.
		if (RewardData.HasEqualize)
		{
			UIMgr.ShowUISync(UIFlag.ui_rewardequalize, null);
		}
		// False is sent on the ranking message every time the window hides, even when no param was
		// ever set.
		Messenger<bool>.Broadcast("ShowRewardViewInRanking", false, MessengerMode.DONT_REQUIRE_LISTENER);
		base.OnHideWnd();
	}

	/// <summary>
	/// Picks the title, content and remind texts through one if-else chain on the reward type, then
	/// fills the item list. A type with no branch leaves all three labels holding the text from the
	/// previous window. A branch that sets only some labels leaves the others the same way.
	/// </summary>
	private void InitInfo()
	{
		// The value goes at index 1 and index 0 is left null. This matches the other argument
		// arrays here, which put string.Empty first and their values from index 1; for example,
		// m_str "3" gives {null, "3"}.
		string[] tipArgs = new string[2];
		tipArgs[1] = this.m_RewardParam.m_str;
		if (this.m_RewardType == RewardWndType.OnlineTime_NotYetGet)
		{
			this.m_Title.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Rewaed_OnLineTime");
			this.m_Content.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Rewaed_TimeNotCome", tipArgs);
			// This is one of three types, with PuzzleInfo and LanternStarReward, that blank the
			// remind label instead of showing a reminder.
			this.m_Remind.text = string.Empty;
		}
		else if (this.m_RewardType == RewardWndType.OnlineTime_AlreadyGet)
		{
			this.m_Title.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Rewaed_OnLineTime");
			this.m_Content.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Rewaed_TimeUp", tipArgs);
			this.m_Remind.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Reward_Remind");
		}
		else if (this.m_RewardType == RewardWndType.HourlyBasis)
		{
			this.m_Title.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Reward_HourlyBasis");
			this.m_Content.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Reward_HBContent", tipArgs);
			this.m_Remind.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Reward_Remind");
		}
		else if (this.m_RewardType == RewardWndType.LevelUp)
		{
			this.m_Title.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Reward_LevelUp");
			this.m_Content.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Reward_NextLevelReward", tipArgs);
			this.m_Remind.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Reward_Remind");
		}
		else if (this.m_RewardType == RewardWndType.FirstRecharge)
		{
			this.m_Title.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Reward_FirstRecharge");
			// Unlike most branches, this content key gets no arguments, so m_str is not shown.
			this.m_Content.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Reward_FirstReward");
			this.m_Remind.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Reward_Remind");
		}
		else if (this.m_RewardType == RewardWndType.SignInPackage)
		{
			this.m_Title.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Signin_Package");
			this.m_Content.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Signin_PackageReward", tipArgs);
			// SignInPackage and ActivenessRewardDetail are the only types that use the bag-full
			// reminder instead of Reward_Remind.
			this.m_Remind.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Reward_RemindBagFull");
		}
		else if (this.m_RewardType == RewardWndType.OpenBox)
		{
			this.m_Title.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("MsgBox_OpenBox_Title");
			this.m_Content.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("MsgBox_OpenBox_Content", tipArgs);
			this.m_Remind.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Reward_Remind");
		}
		else if (this.m_RewardType == RewardWndType.OpenPackage)
		{
			this.m_Title.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("MsgBox_OpenPackage_Title");
			this.m_Content.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("MsgBox_OpenPackage_Content", tipArgs);
			this.m_Remind.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Reward_Remind");
		}
		else if (this.m_RewardType == RewardWndType.VIPLevelUp)
		{
			this.m_Title.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Reward_LevelUp");
			this.m_Content.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("MsgBox_VIPLevelUp_Content", tipArgs);
			this.m_Remind.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Reward_Remind");
		}
		else if (this.m_RewardType == RewardWndType.VIPDailyReward)
		{
			this.m_Title.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Reward_VIPDaily");
			// The content shows the VIP daily exp bonus read from VIPData when the window opens,
			// not m_str.
			this.m_Content.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("MsgBox_VIPDaily_Content", new string[]
			{
				string.Empty,
				PrideLor.Client.Logic.VIP.VIPData.Instance.DailyExpBouns.ToString()
			});
			this.m_Remind.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Reward_Remind");
		}
		else if (this.m_RewardType == RewardWndType.RoomEndReward || this.m_RewardType == RewardWndType.LanternEndStageReward)
		{
			this.m_Title.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("RoomEndReward_Title");
			this.m_Content.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("RoomEndReward_Conent");
			this.m_Remind.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Reward_Remind");
		}
		else if (this.m_RewardType == RewardWndType.FestivalFreeGift)
		{
			this.m_Title.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Festival_Title");
			this.m_Content.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Festival_Content");
			this.m_Remind.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Reward_Remind");
		}
		else if (this.m_RewardType == RewardWndType.FestivalWish)
		{
			this.m_Title.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Festival_Wish_Title");
			this.m_Content.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Festival_Content_1");
			this.m_Remind.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Reward_Remind");
		}
		else if (this.m_RewardType == RewardWndType.BlessReward)
		{
			this.m_Title.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Festival_BlessTitle");
			this.m_Content.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Festival_BlessFriend_Suc");
			this.m_Remind.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Reward_Remind");
		}
		else if (this.m_RewardType == RewardWndType.LuckDraw)
		{
			this.m_Title.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("LuckDraw_Title");
			this.m_Content.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("LuckDraw_Content");
			this.m_Remind.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Reward_Remind");
		}
		else if (this.m_RewardType == RewardWndType.PuzzleInfo)
		{
			this.m_Title.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Puzzle_Title");
			this.m_Content.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Puzzle_Info", tipArgs);
			this.m_Remind.text = string.Empty;
		}
		else if (this.m_RewardType == RewardWndType.PuzzleReward)
		{
			this.m_Title.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Puzzle_Title");
			this.m_Content.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Puzzle_Reward", tipArgs);
			this.m_Remind.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Reward_Remind");
		}
		else if (this.m_RewardType == RewardWndType.SecurityQuiz)
		{
			this.m_Title.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Security_Title");
			this.m_Content.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Security_Reward", tipArgs);
			this.m_Remind.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Reward_Remind");
		}
		else if (this.m_RewardType == RewardWndType.FresherReward)
		{
			this.m_Title.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("FresherReward_Title");
			this.m_Content.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("FresherReward_Reward");
			this.m_Remind.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Reward_Remind");
		}
		else if (this.m_RewardType == RewardWndType.UCVIPReward)
		{
			this.m_Title.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("UcVIPPricilegeTitle");
			this.m_Remind.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Reward_Remind");
			// If the reserved data is null or holds fewer than two strings, the content label is
			// not written and keeps its earlier text. Reserved data of a type other than string[]
			// throws on the cast.
			if (this.m_RewardParam != null)
			{
				string[] vipDetail = (string[])this.m_RewardParam.m_ReservedData;
				if (vipDetail != null && vipDetail.Length >= 2)
				{
					this.m_Content.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("UcVIPDetailContent", new string[]
					{
						string.Empty,
						vipDetail[0],
						vipDetail[1]
					});
				}
			}
		}
		else if (this.m_RewardType == RewardWndType.Recompenstate)
		{
			// The title and content come straight from the caller as [title, content]. With fewer
			// than two entries, both labels keep their earlier text while the remind label is
			// still set.
			string[] titleAndContent = (string[])this.m_RewardParam.m_ReservedData;
			if (titleAndContent != null && titleAndContent.Length >= 2)
			{
				this.m_Title.text = titleAndContent[0];
				this.m_Content.text = titleAndContent[1];
			}
			this.m_Remind.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Reward_Remind");
		}
		else if (this.m_RewardType == RewardWndType.DanceGroupActivityReward)
		{
			this.m_Title.text = SystemTips.GetTipsContent("DanceGroup_ActivityRewardTitle");
			this.m_Content.text = SystemTips.GetTipsContent("DanceGroup_ActivityRewardContent");
			this.m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
		}
		else if (this.m_RewardType == RewardWndType.DanceGroupActivityRewardGain)
		{
			this.m_Title.text = SystemTips.GetTipsContent("DanceGroup_ActivityRewardTitle");
			this.m_Content.text = SystemTips.GetTipsContent("DanceGroup_ActivityRewardGainContent");
			this.m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
		}
		else if (this.m_RewardType == RewardWndType.DanceGroupActivityRewardFirstLogin)
		{
			this.m_Title.text = SystemTips.GetTipsContent("DanceGroup_ActivityRewardTitle");
			this.m_Content.text = SystemTips.GetTipsContent("DanceGroup_ActivityRewardFirsLoginContent");
			this.m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
		}
		else if (this.m_RewardType == RewardWndType.LanternStarReward)
		{
			this.m_Title.text = SystemTips.GetTipsContent("LanternStar_RewardTitle");
			this.m_Content.text = SystemTips.GetTipsContent("LanternStar_RewardContent");
			this.m_Remind.text = string.Empty;
		}
		else if (this.m_RewardType == RewardWndType.LanternStarRewardGained)
		{
			this.m_Title.text = SystemTips.GetTipsContent("LanternStar_RewardTitle");
			this.m_Content.text = SystemTips.GetTipsContent("LanternStar_RewardGainedContent");
			this.m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
		}
		else if (this.m_RewardType == RewardWndType.LanternStarDustReward)
		{
			// The star dust name is inserted at index 1 into both the title and the content.
			this.m_Title.text = SystemTips.GetTipsContent("LanternDust_RewardTitle", new string[]
			{
				string.Empty,
				PrideLor.Client.Logic.Lantern.LanternData.m_StarDustName
			});
			this.m_Content.text = SystemTips.GetTipsContent("LanternDust_RewardContent", new string[]
			{
				string.Empty,
				PrideLor.Client.Logic.Lantern.LanternData.m_StarDustName
			});
			this.m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
		}
		else if (this.m_RewardType == RewardWndType.WeddingGiftReward)
		{
			this.m_Title.text = SystemTips.GetTipsContent("WeddingGift_RewardTitle");
			this.m_Content.text = SystemTips.GetTipsContent("WeddingGift_RewardContent");
			this.m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
		}
		else if (this.m_RewardType == RewardWndType.ShareReward)
		{
			this.m_Title.text = SystemTips.GetTipsContent("ShareStudio_RewardTitle");
			// Here, and for OpenMutipleBox and OpenMutiplePackage, the content is m_str as given
			// rather than text from a tips key.
			this.m_Content.text = this.m_RewardParam.m_str;
			this.m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
		}
		else if (this.m_RewardType == RewardWndType.DredgeMonthCardReward)
		{
			this.m_Title.text = SystemTips.GetTipsContent("MonthCard_RewardTitle");
			this.m_Content.text = SystemTips.GetTipsContent("MonthCard_OpenSuccess");
			this.m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
		}
		else if (this.m_RewardType == RewardWndType.RenewMonthCardReward)
		{
			this.m_Title.text = SystemTips.GetTipsContent("MonthCard_RewardTitle");
			this.m_Content.text = SystemTips.GetTipsContent("MonthCard_RenewSuccess");
			this.m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
		}
		else if (this.m_RewardType == RewardWndType.OpenMutipleBox)
		{
			this.m_Title.text = SystemTips.GetTipsContent("MsgBox_OpenBox_Title");
			this.m_Content.text = this.m_RewardParam.m_str;
			this.m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
		}
		else if (this.m_RewardType == RewardWndType.OpenMutiplePackage)
		{
			this.m_Title.text = SystemTips.GetTipsContent("MsgBox_OpenPackage_Title");
			this.m_Content.text = this.m_RewardParam.m_str;
			this.m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
		}
		else if (this.m_RewardType == RewardWndType.ActivenessRewardDetail)
		{
			this.m_Title.text = SystemTips.GetTipsContent("Activeness_RewardDetail_Title");
			// The reserved data is turned into text with ToString, so any object type is accepted;
			// for example, an int 5 becomes "5".
			string arg = this.m_RewardParam.m_ReservedData.ToString();
			this.m_Content.text = SystemTips.GetTipsContent("Activeness_RewardDetail_Content", new string[]
			{
				string.Empty,
				arg
			});
			this.m_Remind.text = SystemTips.GetTipsContent("Reward_RemindBagFull");
		}
		else if (this.m_RewardType == RewardWndType.ActivenessReceiveReward)
		{
			this.m_Title.text = SystemTips.GetTipsContent("Activeness_ReceiveReward_Title");
			this.m_Content.text = SystemTips.GetTipsContent("Activeness_ReceiveReward_Content");
			this.m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
		}
		else if (this.m_RewardType == RewardWndType.FairyLastReward)
		{
			this.m_Title.text = SystemTips.GetTipsContent("FairyRank_RewardTitle");
			this.m_Content.text = SystemTips.GetTipsContent("FairyRank_RewardContent");
			this.m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
		}
		else if (this.m_RewardType == RewardWndType.CatWalkReward)
		{
			this.m_Title.text = SystemTips.GetTipsContent("CatWalkReward_Title");
			this.m_Content.text = SystemTips.GetTipsContent("CatWalkReward_RewardContent");
			this.m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
		}
		else if (this.m_RewardType == RewardWndType.StarShowLevelUpSuc)
		{
			this.m_Title.text = SystemTips.GetTipsContent("StarShowLevelUpSuc_Title");
			this.m_Content.text = SystemTips.GetTipsContent("StarShowLevelUpSuc_RewardContent");
			this.m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
		}
		else if (this.m_RewardType == RewardWndType.StarShowAnnReward)
		{
			this.m_Title.text = SystemTips.GetTipsContent("StarShowAnnReward_Title");
			this.m_Content.text = SystemTips.GetTipsContent("StarShowAnnReward_RewardContent");
			this.m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
		}
		else if (this.m_RewardType == RewardWndType.VisitorReward)
		{
			this.m_Title.text = SystemTips.GetTipsContent("VistiorReward_Title");
			this.m_Content.text = SystemTips.GetTipsContent("VistiorReward_RewardContent");
			this.m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
		}
		// Runs after every branch, including types with no text branch, so the list always
		// reflects the current param.
		this.InitRewardItemList(this.m_RewardParam);
	}

	/// <summary>
	/// The parameter has the same name as the field and hides it; the only call passes the field
	/// itself.
	/// </summary>
	private void InitRewardItemList(RewardWndParam m_RewardParam)
	{
		this.m_RewardList.InitItemList(m_RewardParam);
	}

	/// <summary>
	/// With isPlay true, the animation camera is turned on and the UI camera off first. Every path
	/// below must then end in FinishPlayAnimation: as the animation controller's OnFinished
	/// callback, as a direct call for types with no animation, or when isPlay is false.
	/// </summary>
	private void PlayAnimation(bool isPlay)
	{
		try
		{
			if (isPlay)
			{
				this.m_AniCamera.gameObject.SetActive(true);
				this.m_UICamera.enabled = false;
				// These three types animate the actual reward item and currency lists and pass 8.
				if (this.m_RewardParam.m_type == RewardWndType.OpenBox || this.m_RewardParam.m_type == RewardWndType.OpenPackage || this.m_RewardParam.m_type == RewardWndType.LanternStarRewardGained)
				{
					this.m_AnimationCon.PlayBoxAnimation(this.m_RewardParam.Rewards, this.m_RewardParam.MoneyRewardList, 8, new RewardUI_AnimationControl.OnFinished(this.FinishPlayAnimation));
				}
				else if (this.m_RewardParam.m_type == RewardWndType.LanternStarDustReward)
				{
					this.m_AnimationCon.PlayLanternAnimation(new RewardUI_AnimationControl.OnFinished(this.FinishPlayAnimation));
				}
				else if (this.m_RewardParam.m_type == RewardWndType.OpenMutipleBox || this.m_RewardParam.m_type == RewardWndType.OpenMutiplePackage)
				{
					// The multi-open types pass null lists and 9 instead of the rewards and 8.
					this.m_AnimationCon.PlayBoxAnimation(null, null, 9, new RewardUI_AnimationControl.OnFinished(this.FinishPlayAnimation));
				}
				else
				{
					this.FinishPlayAnimation();
				}
			}
			else
			{
				this.FinishPlayAnimation();
			}
		}
		catch (Exception ex)
		{
			this.FinishPlayAnimation();
			Debug.LogError("Play box animation error." + ex);
		}
	}

	/// <summary>
	/// Reverses the two camera changes made at the start of PlayAnimation. When no animation ran,
	/// it just sets the same resting state again.
	/// </summary>
	private void FinishPlayAnimation()
	{
		this.m_AniCamera.gameObject.SetActive(false);
		this.m_UICamera.enabled = true;
	}

	/// <summary>
	/// Closes this window by its own UIID.
	/// </summary>
	private void OnClickConfirmBtn()
	{
		UIMgr.HideUI(this.UIID);
	}

	/// <summary>
	/// Disabled while the animation camera is active and enabled again by FinishPlayAnimation.
	/// </summary>
	[SerializeField]
	private Camera m_UICamera;

	/// <summary>
	/// Its GameObject is activated for the reward animation and deactivated again in
	/// FinishPlayAnimation.
	/// </summary>
	[SerializeField]
	private Camera m_AniCamera;

	[SerializeField]
	private UILabel m_Title;

	[SerializeField]
	private UILabel m_Content;

	[SerializeField]
	private UILabel m_Remind;

	[SerializeField]
	private RewardUI_RewardList m_RewardList;

	/// <summary>
	/// Plays the box or lantern animation and calls FinishPlayAnimation back when it ends.
	/// </summary>
	[SerializeField]
	private RewardUI_AnimationControl m_AnimationCon;

	/// <summary>
	/// Set on each show that carries data, and read by OnHideWnd for its callback, by PlayAnimation
	/// and by the item list.
	/// </summary>
	private RewardWndParam m_RewardParam;

	private RewardWndType m_RewardType;
}
