/*
 * Sets which live room buttons are visible and enabled, based on the local player's role
 * (audience, dancer or operator) and the room's status. It also fills in the song, mode and level
 * labels and the ready button text. It keeps the default clothing checkbox in step with the room
 * setting and forwards the player's clicks on it to the live room controller.
 */
using UnityEngine;
using PrideLor.Client.Data;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.Role;

public class LiveRoomStatusBtn_Ctrl : MonoBehaviour
{
	/// <summary>
	/// Only the operator role sees the operator controls and guest UI and can use the default cloth
	/// checkbox. For a role value outside the three handled ones, the ready, audience, item and
	/// mall buttons keep their previous visibility, and the operator controls are hidden.
	/// </summary>
	public void SetBtnStatus(RoleRoomType roleType, LiveRoomStatus roomState)
	{
		bool bActiveOpr = false;
		if (roleType == RoleRoomType.Audience)
		{
			mReadyBtn.gameObject.SetActive(false);
			mAudienceBtn.gameObject.SetActive(true);
			mItemBtn.gameObject.SetActive(true);
			mMallBtn.gameObject.SetActive(true);
		}
		else if (roleType == RoleRoomType.Dancer)
		{
			// This compares enum order, so the ready button is shown only for statuses declared
			// before SongReady.
			if (roomState >= LiveRoomStatus.SongReady)
			{
				mReadyBtn.gameObject.SetActive(false);
			}
			else
			{
				mReadyBtn.gameObject.SetActive(true);
			}
			mAudienceBtn.gameObject.SetActive(false);
			mItemBtn.gameObject.SetActive(true);
			mMallBtn.gameObject.SetActive(true);
		}
		else if (roleType == RoleRoomType.Operator)
		{
			mReadyBtn.gameObject.SetActive(false);
			mAudienceBtn.gameObject.SetActive(false);
			mItemBtn.gameObject.SetActive(false);
			mMallBtn.gameObject.SetActive(false);
			bActiveOpr = true;
		}
		mStartBtn.gameObject.SetActive(bActiveOpr);
		mPlayerSetBtn.gameObject.SetActive(bActiveOpr);
		mCloseRoomBtn.gameObject.SetActive(bActiveOpr);
		mOpenVoteBtn.gameObject.SetActive(bActiveOpr);
		mCloseVoteBtn.gameObject.SetActive(bActiveOpr);
		mModeSetBtn.isEnabled = bActiveOpr;

		m_GuestUIBtn.SetActive(bActiveOpr);
		m_GuestUIGuestList.SetActive(bActiveOpr);

		m_DefaultClothCheckBox.gameObject.collider.enabled = bActiveOpr;
		// Only the initial checked state is set here; SetDefaultClothState changes it immediately.
		m_DefaultClothCheckBox.startsChecked = RoomData.UseDefaultCloth;

		// The player search button is hidden for every role.
		m_SearchBtn.gameObject.SetActive(false);
	}
	/// <summary>
	/// Enables or disables the role's own button set. For the operator this covers start, mode,
	/// player settings and close room, but not the vote buttons.
	/// </summary>
	public void BtnActiveStatus(RoleRoomType roleType, bool btnState)
	{
		if (roleType == RoleRoomType.Audience)
		{
			mAudienceBtn.isEnabled = btnState;
			mItemBtn.isEnabled = btnState;
			mMallBtn.isEnabled = btnState;
		}
		else if (roleType == RoleRoomType.Dancer)
		{
			mReadyBtn.isEnabled = btnState;
			mItemBtn.isEnabled = btnState;
			mMallBtn.isEnabled = btnState;
		}
		else if (roleType == RoleRoomType.Operator)
		{
			mStartBtn.isEnabled = btnState;
			mModeSetBtn.isEnabled = btnState;
			mPlayerSetBtn.isEnabled = btnState;
			mCloseRoomBtn.isEnabled = btnState;
		}
	}

	public void UpdateStageInfo(string name, SongMode mode, SongLevel level)
	{
		m_SongName.text = name;

		string strModeName = string.Empty;
		if (mode == SongMode.ModeAll)
		{
			strModeName = SystemTips.GetTipsContent("Room_ModeAll");
		}
		else if (ModelDataMgr.GetModelByID((byte)mode) != null)
		{
			strModeName = ModelDataMgr.GetModelByID((byte)mode).m_strModelName;
		}
		m_ModeName.text = strModeName;

		string strLevelName = string.Empty;
		if (level == SongLevel.Easy)
		{
			strLevelName = SystemTips.GetTipsContent("Room_LevelEasy");
		}
		else if (level == SongLevel.Normal)
		{
			strLevelName = SystemTips.GetTipsContent("Room_LevelNormal");
		}
		else
		{
			// Any level other than Easy or Normal is shown as hard.
			strLevelName = SystemTips.GetTipsContent("Room_LevelHard");
		}
		m_LevName.text = strLevelName;
	}

	public void UpdatePlayerState(RoleRoomState state)
	{
		// Once the player is ready, the button text changes to the cancel text, so the same button
		// toggles readiness.
		if (state == RoleRoomState.Ready)
		{
			mLabelReady.text = SystemTips.GetTipsContent("Studio_Cancel");
		}
		else
		{
			mLabelReady.text = SystemTips.GetTipsContent("Studio_Prepare");
		}
	}

	public void UpdateOperatorState(bool isMainOperator, bool hasMainOperator, bool openVote, LiveRoomStatus roomState)
	{
		if (RoomData.Me == null)
		{
			return;
		}

		// The controls stay enabled unless a main operator exists and it is not this player, or
		// the room is ending. For example, hasMainOperator true and isMainOperator false gives
		// false.
		bool bShowBtn = true;
		if (hasMainOperator)
		{
			bShowBtn &= isMainOperator;
		}
		if (roomState == LiveRoomStatus.Ending)
		{
			bShowBtn = false;
		}

		mStartBtn.isEnabled = bShowBtn;
		mModeSetBtn.isEnabled = bShowBtn;
		mCloseRoomBtn.isEnabled = bShowBtn;
		mPlayerSetBtn.isEnabled = bShowBtn;
		m_DefaultClothCheckBox.gameObject.collider.enabled = bShowBtn;
		// When enabled, exactly one vote button is visible: the open button when openVote is true
		// and the close button otherwise. When disabled, both are hidden.
		if (bShowBtn)
		{
			mOpenVoteBtn.gameObject.SetActive(openVote);
			mCloseVoteBtn.gameObject.SetActive(!openVote);
		}
		else
		{
			mOpenVoteBtn.gameObject.SetActive(false);
			mCloseVoteBtn.gameObject.SetActive(false);
		}

		// At End, bShowBtn can still be true, but close room is disabled for both Ending and End.
		if (roomState == LiveRoomStatus.Ending || 
			roomState == LiveRoomStatus.End)
		{
			mCloseRoomBtn.isEnabled = false;
		}
	}

	void OnClickDefaultCloth()
	{
		// Sends the checkbox's current state; the box is only clickable when its collider was
		// enabled for an operator.
		if (m_LiveRoomCtrl != null)
		{
			m_LiveRoomCtrl.RequestSetDefaultCloth(m_DefaultClothCheckBox.isChecked);
		}
	}

	public void SetDefaultClothState(bool isCheck)
	{
		m_DefaultClothCheckBox.CheckedInstantly = isCheck;
	}

	[SerializeField] private LiveRoomUI_Ctrl m_LiveRoomCtrl;
	[SerializeField] private UILabel m_SongName;
	[SerializeField] private UILabel m_ModeName;
	[SerializeField] private UILabel m_LevName;
	[SerializeField] private UIImageButton mReadyBtn;
	[SerializeField] private UIImageButton mStartBtn;
	[SerializeField] private UIImageButton mModeSetBtn;
	[SerializeField] private UIImageButton mPlayerSetBtn;
	[SerializeField] private UIImageButton mCloseRoomBtn;
	[SerializeField] private GameObject mOpenVoteBtn;
	[SerializeField] private GameObject mCloseVoteBtn;
	[SerializeField] private UIImageButton mItemBtn;
	[SerializeField] private UIImageButton mMallBtn;
	[SerializeField] private UIImageButton mAudienceBtn;
	[SerializeField] private UILabel mLabelReady;

	[SerializeField] private UICheckboxExtern m_DefaultClothCheckBox;

    [SerializeField] private GameObject m_GuestUIBtn;

    [SerializeField] private GameObject m_GuestUIGuestList;

	[SerializeField] private UIImageButton m_SearchBtn;	// 查找在线玩家按钮
}
