/*
 * Builds the chat skin change request from its two arguments and sends it without waiting.
 * ChatLogic applies the change only when the server's answer reports success.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Chat;

namespace PrideLor.Client.Logic.Chat
{
    /// <summary>
    /// 聊天相关请求
    /// </summary>
    public class ChatMsgSender
    {
        /// <summary>
        /// 请求把 channel 频道的聊天皮肤换成 skinId
        /// </summary>
        public static void SendChangeChatSkinMsg(ChatChannel channel, short skinId)
        {
            GameMsg_C2S_ChangeChatSkin msg = new GameMsg_C2S_ChangeChatSkin();
            msg.m_nChannel = channel;
            msg.m_nSkinId = skinId;
            NetworkMgr.SendMsg(msg);
        }
    }
}
