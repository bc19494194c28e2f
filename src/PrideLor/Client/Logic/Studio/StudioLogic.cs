/*
 * Turns studio server messages into client state and scene changes. Each registered handler reads
 * its message's fields into StudioData, starts a StudioData coroutine on the shared MainCoroutine
 * runner, or shows a tip box or chat hint. Replies to the player's own requests and broadcast
 * notifications often make the same StudioData call, and the notifications sometimes add extra
 * feedback. Entering a studio unpacks the studio info before SwitchToStudio tears down the current
 * UI and animations and builds the studio scene. Close and quit handlers end in
 * StudioData.QuitStudio, either directly or from a tip box's OK callback.
 */
using System.Collections;
using UnityEngine;

using PrideLor.Client.Network;
using PrideLor.Client.Network.Studio;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Loader;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Invitee;
using PrideLor.Client.Logic.Chat;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Friend;


namespace PrideLor.Client.Logic.Studio
{
    /// <summary>
    /// Keeps no fields of its own: all studio state lives in the static StudioData, so every
    /// handler reads and writes that shared data.
    /// </summary>
    public class StudioLogic : BaseLogic
    {
        /// <summary>
        /// 消息中心
        /// </summary>
        public StudioLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {

        }

        #region 注册监听
        /// <summary>
        /// 增加事件监听
        /// </summary>
        public override void RegistNetMessage()
        {
            // Each handler is keyed by its message type and casts the incoming GameMsgBase to the
            // matching message class, so it relies on the observer passing only that type.
            this.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NotifyChangeMovement, OnNotifyChangeMovement);
            this.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeMovementSuc, OnChangeMovementSuc);
            this.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NotifyStudioPlayerState, OnNotifyStudioPlayerState);
            this.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_InviteeStudioNotice, OnInviteeStudioNotice);
            this.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeStudioStateSuc, OnStudioChangeStateSuc);
            this.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NotifyChangeStudioState, OnNotifyChangeStudioState); 
            this.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterStudioSuc, OnEnterStudioSuc);
            this.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_QuitStudioSuc, OnQuitStudioSuc);
            this.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StudioClosedNotification, OnStudioCloseNotification);
            this.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NotifyStudioSoonClose, OnNotifyStudioSoonClose);
            this.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_QuitStudioPlayer, OnQuitStudioPlayer);
            this.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_InviteeStudioResponseFail, OnInViteeResponseFail);
            this.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StudioRenewSuc, OnRenewSuc);
            this.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterStudioPlayer, OnEnterStudioPlayer);
            this.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StudioChangePlayerStateSuc, OnChangePlayerStateSuc);

            // The reply to the player's own curtain change and the broadcast of someone else's
            // change both end in the same ChangeCurtain call.
            this.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeCurtainSuc, OnChangeCurtainSuc);
            this.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NotifyChangeCurtain, OnNotifyChangeCurtain);
        }

        /// <summary>
        /// 获取逻辑类
        /// </summary>
        public static new StudioLogic CreateLogic(NetMsgObserver netObserver)
        {
            // The new modifier hides the base class's static CreateLogic, so callers get a
            // StudioLogic only through this type.
            return new StudioLogic(netObserver);
        }
        #endregion

        #region 监听处理函数
        void OnNotifyChangeMovement(GameMsgBase msg)
        {
            GameMsg_S2C_NotifyChangeMovement msgContent = msg as GameMsg_S2C_NotifyChangeMovement;
            // Unlike OnChangeMovementSuc, a broadcast movement change only plays the animation and
            // does not add the movement to the owned list.
            MainCoroutine.mainCoroutine.StartCoroutine(StudioData.PlayGroupAnimation(msgContent.m_bMovementID));
        }

        void OnQuitStudio()
        {
            MainCoroutine.mainCoroutine.StartCoroutine(StudioData.QuitStudio());//退出工作室，返回到大厅
        }

        void OnNotifyStudioSoonClose(GameMsgBase msg)
        {
            GameMsg_S2C_NotifyStudioSoonClose msgContent = msg as GameMsg_S2C_NotifyStudioSoonClose;
            // The server's remaining time overwrites the stored value; OnRenewSuc writes the same
            // field.
            StudioData.m_StudioTimeRemain = msgContent.m_Time;
        }

        //有玩家退出
        void OnQuitStudioPlayer(GameMsgBase msg)
        {
            GameMsg_S2C_QuitStudioPlayer msgContent = msg as GameMsg_S2C_QuitStudioPlayer;
            MainCoroutine.mainCoroutine.StartCoroutine(StudioData.OutStudioPlayer(msgContent.m_QuitPlayerId));
        }

        void OnChangeMovementSuc(GameMsgBase msg)
        {
            GameMsg_S2C_ChangeMovementSuc msgContent = msg as GameMsg_S2C_ChangeMovementSuc;
            // The movement is recorded as owned before its animation starts, so the owned list
            // already includes it while the coroutine runs.
            StudioData.AddOwnedGroupAction(msgContent.m_bMovementID);
            MainCoroutine.mainCoroutine.StartCoroutine(StudioData.PlayGroupAnimation(msgContent.m_bMovementID));
        }

        void OnInViteeResponseFail(GameMsgBase msg)
        {
            GameMsg_S2C_InviteeStudioResponseFail msgContent = msg as GameMsg_S2C_InviteeStudioResponseFail;
            // The key is built from the enum member's name, so a code with no enum member puts its
            // number in the key instead.
            StudioInviteeResponseError type = (StudioInviteeResponseError)msgContent.m_ErrorType;
            string tipsId = "Stuido_InviteeResponseError_" + type.ToString();
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(tipsId), null);
        }
        void OnInviteeStudioNotice(GameMsgBase msg)
        {
            GameMsg_S2C_InviteeStudioNotice msgContent = (GameMsg_S2C_InviteeStudioNotice)msg;
            // A blacklisted inviter never reaches the message box; the invite is declined at once
            // without asking the player.
            bool isInBlackList = FriendData.IsInBlackList(msgContent.m_nInviterId);

            if (!isInBlackList)
            {
                StudioInviteeData data = new StudioInviteeData();
                data.RoomID = msgContent.m_nRoomID;
                data.RoleId = msgContent.m_nInviterId;
                data.InviterName = msgContent.m_strInviterName;

                // The invite data carries the room id, so the later response can name the room it
                // answers.
                MsgBoxData.AddMsg(MsgBoxInfoType.Message, UIFlag.ui_studio_invitee, data, msgContent.m_strInviterName);//添加消息，打开button
            }
            else
            {//如果在黑名单，自动将responsemsg发送
                GameMsg_C2S_InviteeStudioResponse result = new GameMsg_C2S_InviteeStudioResponse();
                // The decline only needs the acceptance flag and the room id taken from the
                // invite.
                result.m_bAccept = false;
                result.m_nRoomID = msgContent.m_nRoomID;
                NetworkMgr.SendMsg(result);
            }
        }

        void OnStudioChangeStateSuc(GameMsgBase msg)
        {
            GameMsg_S2C_StudioChangeStateSuc msgContent = msg as GameMsg_S2C_StudioChangeStateSuc;
            StudioData.StudioState = (StudioState)msgContent.m_StudioState;

            // The player's own state change switches state quietly, while the broadcast version
            // below also posts a chat hint.
            StudioData.SwitchState();
        }

        void OnNotifyChangeStudioState(GameMsgBase msg)
        {
            GameMsg_S2C_NotifyChangeStudioState msgContent = msg as GameMsg_S2C_NotifyChangeStudioState;
            StudioData.StudioState = (StudioState)msgContent.m_StudioState;
            StudioData.SwitchState();

            string tipsId = string.Empty;
            // Free picks the cancel-preparation hint, and every other state picks the
            // begin-preparation hint.
            if (StudioData.StudioState == StudioState.Free)
            {
                tipsId = "Studio_TipCancelPrepareStudio";
            }
            else
            {
                tipsId = "Studio_TipBeginPrepareStudio";
            }

            ChatData.AddChatHint(ChatChannel.ChatChannelSystem, SystemTips.GetTipsContent(tipsId));
        }



        void OnNotifyStudioPlayerState(GameMsgBase msg)
        {
            GameMsg_S2C_NotifyStudioPlayerState msgConent = msg as GameMsg_S2C_NotifyStudioPlayerState;
            // The player's role id and new state are forwarded unchanged; StudioData decides which
            // player record to update.
            StudioData.UpdatePlayerState(msgConent.m_nRoleID,msgConent.m_nRoleState);
        }

        //续费
        void OnRenewSuc(GameMsgBase msg) {
            GameMsg_S2C_StudioRenewSuc msgContent = msg as GameMsg_S2C_StudioRenewSuc;
            StudioData.m_StudioTimeRemain = msgContent.m_Time;
        }

        void OnEnterStudioPlayer(GameMsgBase msg)
        {
            GameMsg_S2C_EnterStudioPlayer msgContent = msg as GameMsg_S2C_EnterStudioPlayer;

            // Only the new player's record is added here; no scene switch happens for other
            // players entering.
            StudioData.EnterStudioPlayer(msgContent.m_PlayerInfo);
        }

        /// <summary>
        /// 进入工作室，切换场景
        /// </summary>
        void OnEnterStudioSuc(GameMsgBase msg)
        {
            GameMsg_S2C_EnterStudioSuc msgContent = msg as GameMsg_S2C_EnterStudioSuc;
           
            // The studio info must be unpacked before SwitchToStudio runs, because that coroutine
            // creates characters and NPCs from StudioData.
            StudioData.SerializeStudio(msgContent.m_StudioMsgInfo);//拆包
            MainCoroutine.mainCoroutine.StartCoroutine(SwitchToStudio());
        }
        void OnStudioCloseNotification(GameMsgBase msg)
        {
            GameMsg_S2C_StudioClosedNotification msgContent = msg as GameMsg_S2C_StudioClosedNotification;
            StudioCloseType type = (StudioCloseType)msgContent.m_CloseType;
            // A close notice that arrives with no local player record is ignored, so no quit is
            // started.
            if (StudioData.m_Me != null)
            {
                if (StudioData.m_Me.m_bHost)
                {
                    // A host who closed the studio quits at once without a box. Any other close
                    // type, and every close for a non-host, shows a tip keyed "Studio_" plus the
                    // enum name, and the quit runs only after OK.
                    if (type == StudioCloseType.HostClose)
                    {//如果房主主动退出，相当于确定按钮按下
                        OnCloseYesCallback();
                    }
                    else
                    {
                        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Studio_" + type.ToString()), OnCloseYesCallback);
                    }
                }
                else
                {
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Studio_" + type.ToString()), OnCloseYesCallback);
                }

            }
        }

        void OnCloseYesCallback()
        {
			MainCoroutine.mainCoroutine.StartCoroutine(StudioData.QuitStudio());//退出工作室，返回到大厅
        }

        //退出工作室
        void OnQuitStudioSuc(GameMsgBase msg)
        {
            GameMsg_S2C_QuitStudioSuc msgContent = msg as GameMsg_S2C_QuitStudioSuc;
            // A role id of zero means the player left on their own and returns to the hall at
            // once; any other id goes through a tip box first.
            if (msgContent.m_nRoleID == 0)
            {//自己退出
                OnQuitStudio();
            }
            else
            {//被踢出
                StudioPlayerInfo info = StudioData.GetStudioPlayer(msgContent.m_nRoleID);
                // The tip text is filled with the role name stored for the id the message carries.
                // OnQuitStudio runs only from the box's OK callback.
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Studio_HostKick", string.Empty, info.m_strRoleName), OnQuitStudio);
            }
        }

        // 切换场景
        IEnumerator SwitchToStudio()
        {
            // The flag stays true for the whole scene build and is cleared only after the last
            // step.
            StudioData.m_IsCreatingStudio = true;
            IEnumerator iter = SwitchingControl.ShowSwitching(true, 100);
            // Each nested iterator is advanced by hand with MoveNext, yielding one frame per step.
            // Values the inner iterators yield are discarded, so every step lasts one frame, and
            // all the steps run inside the single coroutine started in OnEnterStudioSuc.
            while (iter.MoveNext()) { yield return null; } 
			
			// All UI is destroyed before the animations are cleared and the new scene is loaded,
			// so no old window remains while the switching screen covers the change.
			iter = UIMgr.DestoryAllUIAsync();                   //销毁所有ui
			while (iter.MoveNext()) { yield return null; }

            AnimationLoader.ClearRoomSceneAnimation();		    //清空大厅动画
            AnimationLoader.ClearStageSceneAnimation();         //清空舞台动画
            AnimationLoader.ClearGuideSceneAnimation();         //清空引导动画
            AnimationLoader.ClearWeddingOutSceneAnimation();
            iter = AnimationLoader.LoadStudioSceneAnimation();  //加载工作室动画
            while (iter.MoveNext()) { yield return null; }
            iter = SceneLoader.LoadStageScene("bj");//加载背景场景
            while (iter.MoveNext()) { yield return null; }
            // Characters are created only after the scene has loaded, and the NPCs after the
            // characters.
            iter = StudioData.CreateStudioPlayer(); //创建人物
            while (iter.MoveNext()) { yield return null; } 
            iter = StudioData.CreateStudioNPC();    //创建npc
            while (iter.MoveNext()) { yield return null; }
            // The StudioScene component is attached only when a current scene behaviour exists;
            // without one the scene listener and PlayerEnterScene call are skipped.
            if (CSceneBehaviour.Current != null)
            {
                StudioScene studioscene = CSceneBehaviour.Current.gameObject.AddComponent<StudioScene>(); //创建对应的场景监听教室
                if (studioscene != null)
                {
                    studioscene.PlayerEnterScene(true);
                }
            }
            // The interior UI is shown last, and the switching screen is hidden only after it has
            // loaded.
            iter = UIMgr.ShowUIAsync(UIFlag.ui_studio_interior);     //显示自己加入的房间界面
            while (iter.MoveNext()) { yield return null; }
            SwitchingControl.HideSwitching();

            StudioData.m_IsCreatingStudio = false;
        }

        void OnChangePlayerStateSuc(GameMsgBase msg) {
            GameMsg_S2C_StudioChangePlayerStateSuc msgContent = msg as GameMsg_S2C_StudioChangePlayerStateSuc;
            // Only the local player's record changes here, so StudioData.m_Me must already be set
            // by an earlier enter.
            StudioData.m_Me.m_State = msgContent.m_State;
            StudioData.SwitchState();
        }

        void OnChangeCurtainSuc(GameMsgBase msg)
        {
            GameMsg_S2C_ChangeCurtainSuc msgContent = msg as GameMsg_S2C_ChangeCurtainSuc;
            StudioData.ChangeCurtain(msgContent.m_CurtainIndex);
        }

        void OnNotifyChangeCurtain(GameMsgBase msg)
        {
            GameMsg_S2C_NotifyChangeCurtain msgContent = msg as GameMsg_S2C_NotifyChangeCurtain;
            StudioData.ChangeCurtain(msgContent.m_CurtainIndex);
        }

        #endregion
    }
}   // namespace PrideLor.Client.Logic.Studio
