/*
 * Shows an incoming invitation to ride on another player's vehicle, with a 30 second countdown.
 * The invite info comes in as the window's extra data and fills the inviter name and vehicle name.
 * Update subtracts the frame time and refreshes the countdown label every 15th frame. Accepting
 * first stops auto-move, any pose and photo mode, then replies true. Cancelling, or the countdown
 * running out, replies false, and each path then hides the window.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Scene;
using PrideLor.Client.Data.Vehicle;
using PrideLor.Client.Logic;

using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Logic.Vehicle;

using PrideLor.Client.Network.Vehicle;
using PrideLor.Client.Data.Tips;



public class Vehicle_ReceiveWnd : UIWnd
{
    [SerializeField]
    private UILabel m_LabelPlayerName;
    [SerializeField]
    private UILabel m_LabelVehicleName;
    [SerializeField]
    private UILabel m_LabelCountDown;

    /// <summary>
    /// Null when the window was shown without extra data; then the labels keep their earlier text
    /// and AnswerInvite sends nothing.
    /// </summary>
    private VehicleInviteInfo m_InviteInfo;
    /// <summary>
    /// Seconds left; reset to 30 each time a non-null invite is shown.
    /// </summary>
    private float m_fCountDownTime = 30f;

    public override PrideLor.Client.Common.UIFlag UIID
    {
        get
        {
            return UIFlag.ui_vehiclereceive;
        }
    }

    public override void OnShowWnd(WndData wndData)
    {
        if (wndData != null)
        {
            if (wndData.ExData != null)
            {
                m_InviteInfo = (VehicleInviteInfo)wndData.ExData;
            }
        }

        InitInviteInfo();
        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        base.OnHideWnd();
    }
    void Update()
    {
        m_fCountDownTime -= Time.deltaTime;

        // The label refresh runs only every 15th frame, so the timeout is also detected only on
        // those frames.
        if (Time.frameCount % 15 == 0)
        {
            SetCountDown(m_fCountDownTime);
        }
    }

    private void InitInviteInfo()
    {
        if (m_InviteInfo != null)
        {
            m_LabelPlayerName.text = m_InviteInfo.m_strInviteName;

            string strVehicleName = string.Empty;
            VehicleInfo vehicle = StaticData.VehicleMgr.GetVehicleInfoByID(m_InviteInfo.m_nVehicleID);
            if (vehicle != null)
            {
                strVehicleName = vehicle.m_strVehicleName;
            }

            m_LabelVehicleName.text = SystemTips.GetTipsContent("Vehicle_InviteTips", new string[] 
            {
                string.Empty,
                strVehicleName
            });


            m_fCountDownTime = 30f;
        }
    }

    private void SetCountDown(float cdTime)
    {
        // The cast truncates toward zero and 1 is added, so 29.4 shows 30 and 0.5 shows 01; sec
        // stays at 0 or more until cdTime reaches -2, for example -1.5 still gives 0.
        int sec = (int)cdTime + 1;
        if (sec >= 0)
        {
            m_LabelCountDown.text = SystemTips.GetTipsContent("Vehicle_InviteCD", new string[] 
            {
                string.Empty,
                sec.ToString("D2")
            });
        }
        else
        {
            // 超时
            m_LabelCountDown.text = SystemTips.GetTipsContent("Vehicle_InviteCD", new string[] 
            {
                string.Empty,
                "00"
            });

            // A timeout counts as a decline, so the inviter gets the same false reply as from
            // Cancel.
            AnswerInvite(false);
            UIMgr.HideUI(UIID);
        }
    }

    private void AnswerInvite(bool agree)
    {
        if (m_InviteInfo != null)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_ReplyCarpoolVehicle()
            {
                m_bAccept = agree,
                m_nInviterID = m_InviteInfo.m_nInviteID,
                m_nVehicleID = m_InviteInfo.m_nVehicleID,
                m_nSceneID = m_InviteInfo.m_nSceneID
            });
        }
    }


    private void OnClickCancelBtn()
    {
        AnswerInvite(false);
        UIMgr.HideUI(UIID);
    }

    private void OnClickConfirmBtn()
    {
        PlayerBase main = CommonLogicData.MainPlayer;
        if (main != null && main.MovementMotor != null)
        {
            // Auto-move, posing and photo mode are cleared on this client before the accept reply
            // is sent.
            main.MovementMotor.StopAutoMove();
        }

        if (AmusementData.m_MePoseID != 0)
        {
            AmusementMgr.RequestStopPose();
        }

        if (AmusementData.IsPhotoMode)
        {
            AmusementMgr.ShowPhotoMode(false);
        }

        AnswerInvite(true);
        UIMgr.HideUI(UIID);
    }

    private void OnClickInfoBtn()
    {
        if (m_InviteInfo != null)
        {
            // Opens the inviter's info card by the inviter id.
            MainLogic.RequestViewInfocard(m_InviteInfo.m_nInviteID);
        }
    }
}
