/*
 * Shows or hides the room's start-area buttons according to whether the player is host, their role
 * (dancer or audience) and their ready state. Click handlers forward each choice to RoomUI_Control
 * as a request.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Room;

public class RoomUI_StartAreaControl : MonoBehaviour 
{
	[SerializeField]
	private RoomUI_Control m_Control;
	[SerializeField]
	private UIImageButton m_StartBtn;
	[SerializeField]
	private UIImageButton m_ReadyBtn;
	[SerializeField]
	private UIImageButton m_CancleBtn;
	[SerializeField]
	private UIImageButton m_InviteBtn;
	[SerializeField]
	private UIImageButton m_WatchBtn;
	[SerializeField]
	private UIImageButton m_JoinBtn;
	[SerializeField]
	private UISprite m_Watching;

	//根据情况设置开始区
	public void SetStartArea(bool ishost,RoleRoomType playerType,RoleRoomState playerState)
	{
		//如果是房主
		if(ishost)
		{
			//房主不需要准备
			m_StartBtn.gameObject.SetActive(true);
			m_ReadyBtn.gameObject.SetActive(false);
			m_CancleBtn.gameObject.SetActive(false);
			m_InviteBtn.gameObject.SetActive(true);
			//房主不需要变观众
			m_WatchBtn.gameObject.SetActive(false);
			m_JoinBtn.gameObject.SetActive(false);
			m_Watching.gameObject.SetActive(false);
		}//如果不是房主
		else
		{
			// A non-host never sees Start or Invite. A dancer sees exactly one of Ready or Cancel,
			// chosen by the current state.
			m_StartBtn.gameObject.SetActive(false);
			m_InviteBtn.gameObject.SetActive(false);
			//如果不是房主，身份是舞者
			if(playerType == RoleRoomType.Dancer)
			{
				//如果不是房主，身份是舞者，状态是准备
				if(playerState == RoleRoomState.Ready)
				{
					m_ReadyBtn.gameObject.SetActive(false);
					m_CancleBtn.gameObject.SetActive(true);
				}
				else//如果不是房主，身份是舞者，状态是未准备
				{
					m_ReadyBtn.gameObject.SetActive(true);
					m_CancleBtn.gameObject.SetActive(false);
				}
				m_WatchBtn.gameObject.SetActive(true);
				m_JoinBtn.gameObject.SetActive(false);
				m_Watching.gameObject.SetActive(false);
			}//如果不是房主，身份是观众
			else
			{
				// For the audience, only the Join button and the watching marker are visible.
				m_ReadyBtn.gameObject.SetActive(false);
				m_CancleBtn.gameObject.SetActive(false);
				m_WatchBtn.gameObject.SetActive(false);
				m_JoinBtn.gameObject.SetActive(true);
				m_Watching.gameObject.SetActive(true);
			}
		}
		//如果是仙境自由模式不显示邀请，我也要看，我要跳舞
		if (RoomData.RoomType == CreateRoomType.Fairy)
		{
			// Applied after both branches, so in a Fairy room these four stay hidden whatever the
			// role. Start, Ready and Cancel keep the state set above.
			m_InviteBtn.gameObject.SetActive(false);
			m_WatchBtn.gameObject.SetActive(false);
			m_JoinBtn.gameObject.SetActive(false);
			m_Watching.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Disables clicks on all six buttons but leaves their visibility alone. SetStartArea only
	/// changes active state, so it does not re-enable them.
	/// </summary>
	public void ForbidBtn()
	{
		m_StartBtn.isEnabled = false;
		m_ReadyBtn.isEnabled = false;
		m_CancleBtn.isEnabled = false;
		m_InviteBtn.isEnabled = false;
		m_WatchBtn.isEnabled = false;
		m_JoinBtn.isEnabled = false;
	}

	/// <summary>
	/// Public entry that reuses the Cancel click path and sends a not-ready state change.
	/// </summary>
	public void RequestCancelState()
	{
		OnClickCancleBtn();
	}

	private void OnClickStartBtn()
	{
		m_Control.RequestStartRoom();
	}
	private void OnClickReadyBtn()
	{
		m_Control.RequestChangeState(true);
	}
	private void OnClickCancleBtn()
	{
		m_Control.RequestChangeState(false);
	}
	private void OnClickInviteBtn()
	{
		m_Control.RequestGetInviteList();
	}
	private void OnClickWatchBtn()
	{
		m_Control.RequestBeAudience();
	}
	private void OnClickJoinBtn()
	{
		m_Control.RequestBeDancer();
	}
}
