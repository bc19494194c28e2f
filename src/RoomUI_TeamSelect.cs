/*
 * Drives the team-flag selector in a room. A PlayMaker FSM opens and closes the choice list.
 * Picking blue, red or free closes the list and sends a team-mode switch only when the colour
 * differs from the last recorded team index. SetCurretnTeam and SetTeamMode refresh the flag
 * sprite, label, enabled state and background width from the player's role, the room mode and host
 * status.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Room;

public class RoomUI_TeamSelect : MonoBehaviour 
{
	[SerializeField]
	private UISprite m_CurrentTeamBtn;
	[SerializeField]
	private PlayMakerFSM m_PMFSM;
	[SerializeField]
	private UIImageButton m_BtnCurFlag;
	[SerializeField]
	private UILabel m_LblCurFlag;
	[SerializeField]
	private GameObject m_FreeGo;
	[SerializeField]
	private RoomUI_Control m_RoomUIControl;
	[SerializeField]
	private Transform m_Bg;
	[SerializeField]
	private float m_BgXIsHost;
	[SerializeField]
	private float m_BgXNotHost;
	private int m_CurrentTeamIndex;

	/// <summary>
	/// Indexed by the integer value of RoomTeamColor, so the entries must follow that enum's order.
	/// </summary>
	private string[] m_sSpriteName = new string[] { CommonDef.SPRITE_FLAG_FREE, CommonDef.SPRITE_FLAG_RED, CommonDef.SPRITE_FLAG_BLUE };

	void Start()
	{
		TweenBack ();
	}

	void OnSelectBlue()
	{
		TweenBack ();
		if( IsChangeTeam(RoomTeamColor.BLUE) )
		{
			m_RoomUIControl.RequestSwitchRoomTeamMode (RoomDanceMode.TEAM, RoomTeamColor.BLUE);
		}
	}

	void OnSelectRed()
	{
		TweenBack ();
		if( IsChangeTeam(RoomTeamColor.RED) )
		{
			m_RoomUIControl.RequestSwitchRoomTeamMode (RoomDanceMode.TEAM, RoomTeamColor.RED);
		}
	}

	/// <summary>
	/// Choosing free switches the room to SINGLE mode with no colour; blue and red switch to TEAM
	/// mode.
	/// </summary>
	void OnSelectFree()
	{
		TweenBack ();
		if( IsChangeTeam(RoomTeamColor.NONE) )
		{
			m_RoomUIControl.RequestSwitchRoomTeamMode (RoomDanceMode.SINGLE, RoomTeamColor.NONE);
		}
	}

	private void TweenBack()
	{
		//收回选择列表
		m_PMFSM.SendEvent("shouhui");
	}

	//设置当前队伍
	public void SetCurretnTeam(RoleRoomType type,RoomTeamColor teamType,bool isHost)
	{
		// The same index picks the host's flag sprite and builds the tip key; for example, index 2
		// gives "Room_Flag_2".
		int teamIndex = (int)teamType;
		//如果你是舞者
		if( type == RoleRoomType.Dancer )
		{
			//如果你是房主
			if( isHost )
			{
				m_CurrentTeamBtn.spriteName = m_sSpriteName [teamIndex];
			}
			else
			{
				m_CurrentTeamBtn.spriteName = CommonDef.SPRITE_FLAG_DISABLED;
			}
			m_LblCurFlag.text = SystemTips.GetTipsContent ("Room_Flag_" + teamIndex);
		}
		else
		{
			m_CurrentTeamBtn.spriteName = CommonDef.SPRITE_FLAG_DISABLED;
		}

		// Recorded for every role. It starts at 0, so before the first call a selection whose
		// colour value is 0 sends no request.
		if (teamIndex != m_CurrentTeamIndex) 
		{
			m_CurrentTeamIndex = teamIndex;
		}
	}

	//判断是否为新队伍颜色
	private bool IsChangeTeam(RoomTeamColor teamColor)
	{
		return !(m_CurrentTeamIndex == (int)teamColor);
	}

	/// <summary>
	/// The Free option and the flag button are enabled only for the host. In SINGLE mode the free
	/// flag is shown, but for a non-host the branch below then replaces it with the disabled
	/// sprite. This method does not change the recorded team index.
	/// </summary>
	public void SetTeamMode(RoleRoomType type,RoomDanceMode mode,bool isHost)
	{
		m_FreeGo.gameObject.SetActive (isHost);
		m_BtnCurFlag.isEnabled = isHost;
		//如果是自由编队，设置选中选项为自由
		if( mode == RoomDanceMode.SINGLE )
		{
			int teamIndex = (int)RoomTeamColor.NONE;
			m_CurrentTeamBtn.spriteName = m_sSpriteName [teamIndex];
			m_LblCurFlag.text = SystemTips.GetTipsContent ("Room_Flag_" + teamIndex);
		}

		// Only the x scale of the background changes; y and z are kept.
		Vector3 tempV3 = m_Bg.localScale;
		//如果你不是房主
		if( !isHost )
		{
			//如果是自由编队或者观众时选择框神隐
			if(mode == RoomDanceMode.SINGLE || type != RoleRoomType.Dancer)
			{
				TweenBack ();
				m_BtnCurFlag.isEnabled = false;
				m_CurrentTeamBtn.spriteName = CommonDef.SPRITE_FLAG_DISABLED;
			}
			else if (mode == RoomDanceMode.TEAM) {
				//如果是团体排队，并且你是舞者，选择框不可选
				m_CurrentTeamBtn.spriteName = CommonDef.SPRITE_FLAG_DISABLED;
				m_BtnCurFlag.isEnabled = false;
			}
			tempV3.x = m_BgXNotHost;
		}
		else
		{
			tempV3.x = m_BgXIsHost;
		}
		m_Bg.localScale = tempV3;
	}
}
