/*
 * Drives the front page of the player's own dance group. This covers the header with icon, ID and
 * name, the group chat feed, the activity list, a red-envelope indicator, and buttons for chat,
 * activities, shop, red envelopes and the group ceremony. Start registers network handlers:
 * incoming group chat refreshes the feed, an open-activity reply shows the activity list, and four
 * red-envelope messages each re-run UpdateRedEnvelopeState. ShowPost fills the header and asks the
 * server for the claimable envelope count. The ceremony button checks the package type, a feature
 * switch and whether the player already sits in another room, then chooses between a local fake
 * ceremony scene, a direct enter request, or a prompt to switch lines.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Chat;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Network.RedEnvelope;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Network.SwitchLine;
using PrideLor.Client.Data.Tips;

public class MyDanceGroupUI_Post : NetMonoBehaviour
{
    [SerializeField]
    private MyDanceGroupUI_ActivityList m_ActivityList;

    [SerializeField]
    private MyDanceGroupUI_Icon m_DanceGroupIcon;

    [SerializeField]
    private ChatUI_ScreenList m_ChatScreenList;

    [SerializeField]
    private UILabel m_DanceGroupId;

    [SerializeField]
    private UILabel m_DanceGroupName;

    [SerializeField]
    private GameObject m_GoActivityTip;

    [SerializeField]
    private SwingAnimation_Control m_SwingAniRedEnvelope;

    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CHAT, OnRecvChat);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_OpenDanceGroupActivity, OnOpenDanceGroupActivity);
        // The count update, new-envelope notice, open result and list result messages share one
        // handler, since each only needs the indicator redrawn from RedEnvelopeData.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateCanGetRedEnevlopeNum, OnUpdateRedEnvelopeNum);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NewRedEnvelopeNotice, OnUpdateRedEnvelopeNum);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_OpenRedEnvelopeResult, OnUpdateRedEnvelopeNum);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetRedEnvelopeListResult, OnUpdateRedEnvelopeNum);
    }

    public void ShowPost()
    {
        m_DanceGroupIcon.ShowIcon();
        this.m_DanceGroupId.text = PrideLor.Client.Logic.DanceGroup.MyDanceGroupData.m_MyGroupInfo.m_nGroupID.ToString();
        this.m_DanceGroupName.text = PrideLor.Client.Logic.DanceGroup.MyDanceGroupData.m_MyGroupInfo.m_strGroupName;
        this.m_ChatScreenList.RefreshMyDanceGroupList();
        // The indicator is first drawn from the count cached now, and is redrawn whenever one of
        // the red-envelope messages registered in Start arrives.
        UpdateRedEnvelopeState();
        //请求一次红包数
        PrideLor.Client.Network.RedEnvelope.GameMsg_C2S_GetCanGetRedEnevlopeNum pMsg = new PrideLor.Client.Network.RedEnvelope.GameMsg_C2S_GetCanGetRedEnevlopeNum();
        PrideLor.Client.Network.NetworkMgr.SendMsg(pMsg);
    }

    public void SetActivityTip(bool isShow)
    {
        m_GoActivityTip.SetActive(isShow);
    }

    private void OnRecvChat(GameMsgBase msg)
    {
        PrideLor.Client.Network.Chat.GameMsg_S2C_Chat chatMsg = msg as PrideLor.Client.Network.Chat.GameMsg_S2C_Chat;
        if (chatMsg != null)
        {
            // Only DanceGroup-channel messages refresh the feed; other channels and non-chat
            // messages are ignored.
            if (chatMsg.m_nChannel == ChatChannel.DanceGroup)
            {
                m_ChatScreenList.RefreshMyDanceGroupList();
            }
        }
    }

    private void OnOpenDanceGroupActivity(GameMsgBase msg)
    {
        PrideLor.Client.Network.DanceGroup.GameMsg_S2C_OpenDanceGroupActivity res = (msg as PrideLor.Client.Network.DanceGroup.GameMsg_S2C_OpenDanceGroupActivity);
        // A message of another type only logs, and the activity list stays as it was.
        if (res != null)
        {
            m_ActivityList.gameObject.SetActive(true);
            m_ActivityList.InitActivityList(res.m_ActivityInfoList);
        }
        else
        {
            UnityEngine.Debug.Log("MyDanceGroupUI_Post.OnOpenDanceGroupActivity res can not be null");
        }
    }
    //更新红包数
    private void OnUpdateRedEnvelopeNum(GameMsgBase msg)
    {
        UpdateRedEnvelopeState();
    }

    private void OnClickChatBtn()
    {
        // The chat window opens on the DanceGroup channel with m_NeedFixedChannel set.
        PrideLor.Client.Common.ChatWndParam pChatWndParam = new PrideLor.Client.Common.ChatWndParam();
        pChatWndParam.m_Channel = ChatChannel.DanceGroup;
        pChatWndParam.m_NeedFixedChannel = true;
        UIMgr.ShowUISync(UIFlag.ui_chat, pChatWndParam);
    }

    /// <summary>
    /// A new-type package gets a download prompt, and a disabled ceremony switch shows
    /// Ceremony_NotOpen. Otherwise every occupied-room check runs; if any of them matches, the
    /// message of the last matching check is shown. With no room occupied, a ceremony that is not
    /// open or already finished enters the fake ceremony. An open ceremony on the player's line
    /// sends an enter request, and on another line a yes/no box offers to switch line or enter the
    /// fake ceremony.
    /// </summary>
    private void OnClickCeremonyBtn()
    {
        if (CommonValue.s_PackageType == Package_Type.New)
        {
            ShowDownWholeTips();
        }
        else if (PrideLor.Client.Network.SystemSetting.SystemManager.SysMgr.GetFunctionState(FunctionSwitch.DanceGroupCeremony))
        {
            bool bCanEnterCeremony = true;
            string sMessage = string.Empty;
            // The checks are not exclusive: each match overwrites sMessage, so a player in both a
            // room and a wedding room sees the wedding text.
            if (0 != PrideLor.Client.Logic.Room.RoomData.RoomID)
            {
                bCanEnterCeremony = false;
                sMessage = SystemTips.GetTipsContent("Ceremony_EnterFakeRoom_InRoom");
            }

            if (0 != PrideLor.Client.Logic.Amusement.AmusementData.m_RoomId)
            {
                bCanEnterCeremony = false;
                sMessage = SystemTips.GetTipsContent("Ceremony_EnterFakeRoom_InAmuse");
            }

            if (0 != PrideLor.Client.Logic.Wedding.MyWeddingRoomData.m_WeddingRoomId)
            {
                bCanEnterCeremony = false;
                sMessage = SystemTips.GetTipsContent("Ceremony_EnterFakeRoom_InWedding");
            }

            if (DanceGroupCeremonyData.m_bHasRoom)
            {
                bCanEnterCeremony = false;
                sMessage = SystemTips.GetTipsContent("Ceremony_EnterFakeRoom_InCeremony");
            }

            if (DanceGroupBigMamaData.m_bHadRoom)
            {
                bCanEnterCeremony = false;
                sMessage = SystemTips.GetTipsContent("Ceremony_EnterFakeRoom_InBigMama");
            }

            if (PrideLor.Client.Logic.CatWalk.CatWalkBackStageData.Instance.HasRoom)
            {
                bCanEnterCeremony = false;
                sMessage = SystemTips.GetTipsContent("Ceremony_EnterFakeRoom_InCatWalk");
            }

            // Ceremony states other than NoOpen, Finish and Open lead to no action and no message.
            if (bCanEnterCeremony)
            {
                //先看看是否在仪式
                if (DanceGroupCeremonyData.m_nMyGroupCeremonyState == CeremonyState.CeremonyState_NoOpen
                    || DanceGroupCeremonyData.m_nMyGroupCeremonyState == CeremonyState.CeremonyState_Finish)
                {
                    DoEnterFakeCeremony();
                }
                else if (DanceGroupCeremonyData.m_nMyGroupCeremonyState == CeremonyState.CeremonyState_Open)
                {
                    PlayerBase pPlayer = PrideLor.Client.Logic.CommonLogicData.MainPlayer;
                    // If the main player or its attributes are missing, the click does nothing.
                    if (pPlayer != null)
                    {
                        if (pPlayer.RoleAttr != null)
                        {
                            //判断我的线是不是仪式线
                            if (pPlayer.RoleAttr.CurLineID == DanceGroupCeremonyData.m_nMyGroupCeremonyLineID)
                            {
                                //直接进入
                                PrideLor.Client.Network.DanceGroup.GameMsg_C2S_RequestEnterCeremony pMsg = new PrideLor.Client.Network.DanceGroup.GameMsg_C2S_RequestEnterCeremony();
                                PrideLor.Client.Network.NetworkMgr.SendMsg(pMsg);
                                // Waits on the enter-ceremony reply type after sending the
                                // request.
                                PrideLor.Client.Logic.Loading.MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_EnterCeremonyRes);
                            }
                            else
                            {
                                // The tip's second parameter is the ceremony line name; the first
                                // one is left empty.
                                sMessage = SystemTips.GetTipsContent("Ceremony_MsgBoxTipsOtherLine", new string[] { string.Empty, DanceGroupCeremonyData.m_strMyGroupCeremonyLineName });
                                // The first callback switches to the ceremony line and the second
                                // enters the fake ceremony.
                                TipsBoxMgr.ShowYesNoTipsBox(sMessage, SystemTips.GetTipsContent("Ceremony_MsgBoxGo"), DoSwitchLine, DoEnterFakeCeremony);
                            }
                        }
                    }
                }
            }
            else if (!string.IsNullOrEmpty(sMessage))
            {
                TipsBoxMgr.ShowOKTipsBox(sMessage);
            }
        }
        else
        {
            string sMessagests = SystemTips.GetTipsContent("Ceremony_NotOpen");
            TipsBoxMgr.ShowOKTipsBox(sMessagests);
        }
    }

    /// <summary>
    /// Offers the full package download, with the tip filled from CommonValue.PackageSize; only a
    /// confirm callback is given.
    /// </summary>
    void ShowDownWholeTips()
    {
        TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("UpdateResource_DownTips", new string[] { string.Empty, CommonValue.PackageSize }),
        () =>
        {
            PAutoUpdateLogic.DownloadPackage();
        });
    }

    private void DoEnterFakeCeremony()
    {
        // The fake-room flag is set before TrySwitch starts the scene switch.
        DanceGroupCeremonyData.IsFakeRoom = true;

        SceneSwitchMgr.TrySwitch(new CeremonyOutRoomSceneSwitch());
    }

    private void DoSwitchLine()
    {
        GameMsg_C2S_SwitchLine pMessage = new GameMsg_C2S_SwitchLine();
        // Targets the group's ceremony line, and the wait covers both the switch-line reply and
        // the role-created message types.
        pMessage.m_LineId = DanceGroupCeremonyData.m_nMyGroupCeremonyLineID;

        NetworkMgr.SendMsg(pMessage);
        PrideLor.Client.Logic.Loading.MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_SwitchLineRes, GameMsgType.MSG_S2C_CreateRoleSuc);
    }

    private void OnClickActivityBtn()
    {
        MyDanceGroupData.SendOpenActivityMsg();
    }

    private void OnClickShopBtn()
    {
        // Opens the group shop, passing this group window's flag along with it.
        UIMgr.ShowUISync(UIFlag.ui_dancegroupshop, UIFlag.ui_mydancegroup, null);
    }

    private void OnClickRedEnvelope()
    {
        UIMgr.ShowUISync(UIFlag.ui_redenvelope, null);
    }

    /// <summary>
    /// Reads CanOpenNum: above zero it shows the number on the label and swings the icon (e.g. 3
    /// shows "3"); zero or less hides the label and stops the swing. Nothing happens if no
    /// animation control is assigned.
    /// </summary>
    private void UpdateRedEnvelopeState()
    {
        if (m_SwingAniRedEnvelope != null)
        {
            if (PrideLor.Client.Logic.RedEnvelope.RedEnvelopeData.RedEnvelopeDataInstance.CanOpenNum > 0)
            {
                m_SwingAniRedEnvelope.ShowTipLabel(PrideLor.Client.Logic.RedEnvelope.RedEnvelopeData.RedEnvelopeDataInstance.CanOpenNum.ToString());
                m_SwingAniRedEnvelope.PlaySwingAni();
            }
            else
            {
                m_SwingAniRedEnvelope.HideTipLabel();
                m_SwingAniRedEnvelope.StopSwingAni();
            }
        }
    }
}
