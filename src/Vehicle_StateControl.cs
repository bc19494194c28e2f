/*
 * Drives the vehicle buttons and fly-state widgets on a scene HUD from the shared VehicleData
 * state. InitVehicleState sets the off-vehicle layout, in which only the call button depends on
 * the scene flag m_bCanUseVehicle. CheckVehicleState sets the on-vehicle layout, with recall and
 * invite for the owner or leave for a passenger, and falls back to InitVehicleState when the
 * player is on no vehicle. Start registers three server handlers (use result, cancel result and
 * vehicle sync), each ending in CheckVehicleState. Recall and leave send the same cancel request
 * tagged with the scene id.
 */
using UnityEngine;
using PrideLor.Client.Data.Scene;
using PrideLor.Client.Logic;

using PrideLor.Client.Network;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Vehicle;
using PrideLor.Client.Logic.Vehicle;
using PrideLor.Client.Logic.Amusement;

public class Vehicle_StateControl : NetMonoBehaviour
{
    // 选择坐骑按钮
    [SerializeField]
    private UIImageButton m_BtnCallVehicle;

    // 召回坐骑
    [SerializeField]
    private UIImageButton m_BtnCancelVehicle;

    // 邀请同乘按钮
    [SerializeField]
    private UIImageButton m_BtnInvite;

    // 离开同乘按钮
    [SerializeField]
    private UIImageButton m_BtnLeave;

    // 当前场景是否支持坐骑
    [SerializeField]
    private bool m_bCanUseVehicle;

    // 当前场景是否支持邀请同乘
    [SerializeField]
    private bool m_bCanInvite;

    // 当前场景是否还可以飞行
    [SerializeField]
    private GameObject m_GoForbidFly;

    // 当前场景是否还可以飞行的标记
    [SerializeField]
    private UISprite m_SpriteForbid;

    // 飞行切换按钮
    [SerializeField]
    private Glob_FlyStateControl m_FlyControl;

    // 控制的场景
    [SerializeField]
    private SceneMove m_SceneID = SceneMove.None;

    /// <summary>
    /// Off-vehicle layout: recall, invite and leave are hidden whatever the scene flags, and the
    /// fly toggle is shown again.
    /// </summary>
    public void InitVehicleState()
    {
        if (m_bCanUseVehicle)
        {
            m_BtnCallVehicle.gameObject.SetActive(true);
        }
        else
        {
            m_BtnCallVehicle.gameObject.SetActive(false);
        }
        
        m_BtnCancelVehicle.gameObject.SetActive(false);
        m_BtnInvite.gameObject.SetActive(false);
        m_BtnLeave.gameObject.SetActive(false);
        if (m_GoForbidFly != null)
        {
            m_GoForbidFly.SetActive(false);
        }
        if (m_FlyControl != null)
        {
            m_FlyControl.gameObject.SetActive(true);
        }
    }

    public void CheckVehicleState()
    {
        if (VehicleData.IsOnVehicle)
        {
            m_BtnCallVehicle.gameObject.SetActive(false);
            if (VehicleData.IsMyVehicle)
            {
                m_BtnCancelVehicle.gameObject.SetActive(true);
                m_BtnLeave.gameObject.SetActive(false);
                // Invite is shown only when the scene allows it and VehicleData reports a free
                // seat. CheckHaveSpace then enables or greys it, so a visible button can still be
                // disabled.
                bool haveFreeSeat = VehicleData.CheckCanInvite();
                bool showInviteBtn = m_bCanInvite && haveFreeSeat;
                m_BtnInvite.gameObject.SetActive(showInviteBtn);
                if (showInviteBtn)
                {
                    bool haveSpace = VehicleData.CheckHaveSpace();
                    m_BtnInvite.isEnabled = haveSpace;
                }
            }
            else
            {
                // Passenger layout: of the three, only the leave button is shown.
                m_BtnCancelVehicle.gameObject.SetActive(false);
                m_BtnInvite.gameObject.SetActive(false);
                m_BtnLeave.gameObject.SetActive(true);
            }


            if (m_GoForbidFly != null)
            {
                // The forbid-fly marker is shown while riding; its sprite is hidden only while the
                // main player's move type is Fly.
                m_GoForbidFly.SetActive(true);

                // 飞行标记
                PlayerBase main = (PlayerBase)CommonLogicData.MainPlayer;
                if (main != null && m_SpriteForbid != null)
                {
                    if (main.PlayerMoveType == PlayerMoveType.Fly)
                    {
                        m_SpriteForbid.gameObject.SetActive(false);
                    }
                    else
                    {
                        m_SpriteForbid.gameObject.SetActive(true);
                    }
                }
            }

            if (m_FlyControl != null)
            {
                // The fly toggle stays hidden for the whole ride, for both owner and passenger.
                m_FlyControl.gameObject.SetActive(false);
            }
        }
        else
        {
            // Off a vehicle, the layout is rebuilt through the same path used at scene init.
            InitVehicleState();
        }
    }

    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestUseVehicleRes, OnGetUseVehicleRes);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestCancelVehicleRes, OnGetCancelVehicleRes);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SYNC_HorseDataNew, OnSyncVehicleState);
    }

    private void OnGetUseVehicleRes(GameMsgBase msg)
    {
        GameMsg_S2C_RequestUseVehicleRes revMsg = msg as GameMsg_S2C_RequestUseVehicleRes;
        if (revMsg != null)
        {
            // A non-zero error type leaves the buttons as they are.
            if (revMsg.m_nErrorType == 0)
            {
                CheckVehicleState();
            }
        }

    }

    private void OnGetCancelVehicleRes(GameMsgBase msg)
    {
        GameMsg_S2C_RequestCancelVehicleRes revMsg = msg as GameMsg_S2C_RequestCancelVehicleRes;
        if (revMsg != null)
        {
            if (revMsg.m_nErrorType == 0)
            {
                CheckVehicleState();
            }
        }
    }

    private void OnSyncVehicleState(GameMsgBase msg)
    {
        // Only the message type is checked; its fields are not read, and the new layout comes from
        // VehicleData.
        GameMsg_S2C_SyncPlayerVehicleState revMsg = msg as GameMsg_S2C_SyncPlayerVehicleState;
        if (revMsg != null)
        {
            CheckVehicleState();
        }
    }

    private void OnClickCallVehicleBtn()
    {
        PlayerBase main = CommonLogicData.MainPlayer;
        if (main != null && main.MovementMotor != null)
        {
            main.MovementMotor.StopAutoMove();
        }

        // The pose is stopped only in the amusement scene, while auto-move is stopped in any
        // scene.
        if (m_SceneID == SceneMove.Amusement && AmusementData.m_MePoseID != 0)
        {
            AmusementMgr.RequestStopPose();
        }

        // The scene id is handed to the vehicle selection window as its extra data.
        UIMgr.ShowUISync(UIFlag.ui_vehicle, m_SceneID);
    }

    private void OnClickCancelVehicleBtn()
    {
        // This is the same request the leave button sends; OnGetCancelVehicleRes handles its
        // reply.
        NetworkMgr.SendMsg(new GameMsg_C2S_RequestCancelVehicle()
        {
            m_nSceneID = (ushort)m_SceneID
        });
    }

    private void OnClickInviteBtn()
    {
        UIMgr.ShowUISync(UIFlag.ui_vehicleinvite, m_SceneID);
    }

    private void OnClickLeaveBtn()
    {
        NetworkMgr.SendMsg(new GameMsg_C2S_RequestCancelVehicle()
        {
            m_nSceneID = (ushort)m_SceneID
        });
    }
}
