/*
 * Window shown when another player invites the local player to an amusement device. It fills the
 * name, sex and notice labels from the invite parameters passed in the window data. It answers by
 * sending a DoAmusementAction message that carries accept or refuse. On confirm, if the device is
 * found in the current scene, the main player walks to it and accepts on arrival, and any joystick
 * movement during the walk sends a refusal instead; if the device isn't found, it accepts at once.
 * Cancel refuses directly, and both buttons hide the window.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Amusement;

public class AmusementUI_GetRequest : UIWnd
{
	[SerializeField]
	private UILabel m_RoleName;
	[SerializeField]
	private UILabel m_RoleSex;
	[SerializeField]
	private UILabel m_Info;
	
	AmusementActionParam_GetRequest m_Paran;
	uint m_RoleID;
	byte m_ItemIndex;
	
	public override UIFlag UIID
	{
		get 
		{
			return UIFlag.ui_amusementinvitedevice;
		}
	}
	
	public override void OnShowWnd(WndData wndData)
	{
		// Without invite data the fields keep their previous values, so a later response would use
		// the last invite's role and item index.
		if(wndData != null && wndData.ExData != null)
		{
			m_Paran = (AmusementActionParam_GetRequest)wndData.ExData;
			InitGetRequest();
		}
		
		base.OnShowWnd(wndData);
	}
	
	private void InitGetRequest()
	{
		m_ItemIndex = m_Paran.m_ItemIndex;
		m_RoleID = m_Paran.m_RoleID;
		m_RoleName.text = m_Paran.m_RoleName;
		SetVIPColor(m_Paran.m_bIsVIP, m_Paran.m_nVIPLevel);
		
		// The sex value selects a tips key, e.g. sex 1 looks up "Amusement_Sex_1".
		m_RoleSex.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Amusement_Sex_" + m_Paran.m_RoleSex.ToString());
		
		string noticeStr = m_Paran.m_Notice;
		if(CSceneBehaviour.Current != null)
		{
			ISceneItem item = CSceneBehaviour.Current.GetSceneObjByIndex(m_Paran.m_ItemIndex);
			if(item != null)
			{
				// The device ID is appended to the notice key, so notice "X" with device 5 looks
				// up the tips entry "X5"; with no scene or device the bare notice key is used.
				noticeStr += item.DeviceID.ToString();
			}
		}
		m_Info.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent(noticeStr);
	}

	private void SetVIPColor(bool bIsVIP, ushort nVIPLevel)
	{
		ushort level = 0;
		// Non-VIP players and VIP level 0 both map to level 0, with white passed as the fallback
		// color.
		if(bIsVIP && nVIPLevel > 0)
		{
			level = nVIPLevel;
		}
		
		m_RoleName.color = VIPData.GetVIPNameColor(level, new Color(1.0f,1.0f,1.0f));
	}
	
	private void OnClickInfoBtn()
	{
		MainLogic.RequestViewInfocard(m_RoleID);
	}
	
	private void OnClickConfirmBtn()
	{
		if(CSceneBehaviour.Current != null)
		{
			if(AmusementData.IsPhotoMode)
			{
				//关闭PhotoMode
				AmusementMgr.ShowPhotoMode(false);
			}
			
			ISceneItem item = CSceneBehaviour.Current.GetSceneObjByIndex(m_ItemIndex);
			if(item != null)
			{
				// A pose the player is holding is stopped before walking off to the device.
				if(AmusementData.m_MePoseID != 0)
				{
					AmusementMgr.RequestStopPose();
				}
				
				//接受邀请，前往此互动器械
				JoystickControl.Singletion.AddMoveCallBack(RefuseRequest);
				// RefuseRequest was registered above as a move callback, so steering the joystick
				// during the walk refuses; ResponseRequest unregisters it on the first response.
				PlayerBase mainPlayer = CommonLogicData.MainPlayer;
				if(mainPlayer != null)
				{
					// Any auto-move in progress is cancelled before walking to the device center;
					// AcceptRequest runs on arriving within item.Distance.
					mainPlayer.MovementMotor.StopAutoMove();
					mainPlayer.MovementMotor.AutoMove(item.Center.position, 
					                                  item.Distance,
					                                  AcceptRequest);
				}
			}
			else
			{
				AcceptRequest();
			}
		}
		
		//确定，关闭窗口
		UIMgr.HideUI(UIID);
	}
	
	private void OnClickCancelBtn()
	{
		RefuseRequest();
		
		//取消，关闭窗口
		UIMgr.HideUI(UIID);
	}
	
	private void AcceptRequest()
	{
		ResponseRequest(true);
	}
	
	private void RefuseRequest()
	{
		ResponseRequest(false);
	}
	
	private void ResponseRequest(bool accept)
	{
		// Unregistering first keeps a later joystick move from sending another, refusing response.
		JoystickControl.Singletion.CancelMoveCallBack(RefuseRequest);
		
		AmusementActionParam_Response paran = new AmusementActionParam_Response();
		paran.m_Accept = accept;
		paran.m_RoleID = m_RoleID;
		paran.m_ItemIndex = m_ItemIndex;
		
		NetworkMgr.SendMsg(new GameMsg_C2S_DoAmusementAction()
		                   {
							 m_ActionType = paran.ActionType,
							 m_Param = paran,
		                   });
	}
}
