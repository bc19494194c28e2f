/*
 * Registers six chat message handlers. Each casts its message to the expected type, ignores it
 * when the cast fails, and passes the data to the static ChatData. Ordinary chat lines are handed
 * over whole, while the player's own whisper echo is rebuilt into a ChatInfo with the player as
 * sender. Auto speech and chat skin replies update ChatData only when they report success, and
 * auto speech replies count only while speech is running.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Chat;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Chat;

namespace PrideLor.Client.Logic
{
    /// <summary>
    /// MainLogic finds this module through its PrideLor.Client.Logic import.
    /// Puts received chat lines, the player's own whispers, the auto speech settings and the chat
    /// skin states into ChatData before the chat windows handle the same messages.
    /// </summary>
    public class ChatLogic : BaseLogic
    {
        public ChatLogic(NetMsgObserver netObserver) : base(netObserver)
        {
        }

        public static ChatLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new ChatLogic(netObserver);
        }

        private void OnRecvChat(GameMsgBase msg)
        {
            GameMsg_S2C_Chat chat = msg as GameMsg_S2C_Chat;
            if (chat != null)
            {
                ChatData.AddChat(chat);
            }
        }

        /// <summary>
        /// A whisper the player sent comes back here; on success it goes into the private channel
        /// as a line from the player to the receiver.
        /// </summary>
        private void OnRecvPrivate2Self(GameMsgBase msg)
        {
            GameMsg_S2C_Chat_Private2Self whisper = msg as GameMsg_S2C_Chat_Private2Self;
            if (whisper == null)
            {
                return;
            }
            // A failed whisper is logged with its numeric result code and added to no channel.
            if (whisper.m_Res != ChatPrivate2SelfRes.Success)
            {
                UnityEngine.Debug.LogWarning("ChatLogic whisper to " + whisper.m_StrReceirveName + " failed: " + (byte)whisper.m_Res);
                return;
            }
            ChatInfo info = new ChatInfo();
            // Sender fields come from the local player and receiver fields from the echo. Sex,
            // VIP, title and voice flag all describe the receiver, so the line shows the other
            // party's details.
            info.Channel = ChatChannel.Private;
            info.SendRoleId = CommonLogicData.MainPlayerID;
            info.SendRoleName = CommonLogic.GetMainPlayerName();
            info.RecRoleId = whisper.m_nReceiverRoleId;
            info.RecRoleName = whisper.m_StrReceirveName;
            info.Txt = whisper.m_StrText;
            info.ClickSex = whisper.m_ReceiverSex;
            info.m_bIsVIP = whisper.m_ReceiverIsVIP;
            info.m_nVIPLevel = (ushort)whisper.m_nReceiverVIPLevel;
            info.m_TitleID = (ushort)whisper.m_nReceiverTitleID;
            info.m_nIsVoice = whisper.m_IsVoiceChat;
            // The line takes the player's current private-channel skin, because the player sent
            // it.
            info.SkinId = ChatData.GetCurSkin(ChatChannel.Private);
            ChatData.AddChat(info);
        }

        private void OnSyncAutoChatInfo(GameMsgBase msg)
        {
            GameMsg_S2C_SyncAutoChatInfo info = msg as GameMsg_S2C_SyncAutoChatInfo;
            if (info != null)
            {
                // The send spacing and done spacing are passed on exactly as received.
                ChatData.SetAutoSpeechInfo(info.m_nAutoSpeechSendSpace, info.m_nAutoSpeechDoneSpace);
            }
        }

        /// <summary>
        /// Each accepted auto speech counts one down and lets the next one go.
        /// </summary>
        private void OnAutoChatResponse(GameMsgBase msg)
        {
            GameMsg_S2C_AutoSpeechResponse res = msg as GameMsg_S2C_AutoSpeechResponse;
            // Replies that report a failed send, or that arrive while auto speech is stopped,
            // paused or closed, are ignored, so the count does not move.
            if (res != null && res.m_bSendSuc && ChatData.CurrentState == AutoSpeechState.Speeching)
            {
                ChatData.CompleteOneSpeech();
            }
        }

        private void OnSyncChatSkinStatus(GameMsgBase msg)
        {
            GameMsg_S2C_SyncChatSkinStatus status = msg as GameMsg_S2C_SyncChatSkinStatus;
            if (status != null)
            {
                // The whole status dictionary is handed over in one call.
                ChatData.RefreshSkinStatus(status.m_StatusDic);
            }
        }

        private void OnChangeChatSkin(GameMsgBase msg)
        {
            GameMsg_S2C_ChangeChatSkin res = msg as GameMsg_S2C_ChangeChatSkin;
            // Only a successful change marks the skin as in use on the channel the reply names.
            if (res != null && res.m_nRes == ChatChangeSkinRes.Success)
            {
                ChatData.RefreshUsingSkin(res.m_nChannel, res.m_nSkinId, ChatSkinStatus.Using);
            }
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();
            // Handlers are bound once per logic instance; no message reaches ChatData until this
            // registration has run.
            base.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CHAT, new NetMsgProcessor(this.OnRecvChat));
            base.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CHAT_PRIVTOSELF, new NetMsgProcessor(this.OnRecvPrivate2Self));
            base.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncAutoChatInfo, new NetMsgProcessor(this.OnSyncAutoChatInfo));
            base.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AutoChatResponse, new NetMsgProcessor(this.OnAutoChatResponse));
            base.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncChatSkinStatus, new NetMsgProcessor(this.OnSyncChatSkinStatus));
            base.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeChatSkin, new NetMsgProcessor(this.OnChangeChatSkin));
        }
    }
}
