/*
 * Static helpers that show or hide the global loading overlay through Messenger broadcasts that
 * need no listener, and that report room-loading progress to the server.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Network.Room;

namespace PrideLor.Client.Logic.Loading
{
    public class LoadingMgr
    {
        // 游戏核心loading，统一用这个接口显示，避免看到网络请求
        // 不同请求看得到不同的界面就会很奇怪
        public static void ShowLoading(bool bShow)
        {
            Messenger<bool>.Broadcast("SHOW_LOADING", bShow, MessengerMode.NOT_REQUIRE_LISTENER);
        }

        public static void HideViolently()
        {
            Messenger.Broadcast("HIDE_VIOLENTLY", MessengerMode.NOT_REQUIRE_LISTENER);
        }

        /// <summary>
        /// The byte is sent unchanged as m_nRate in a loading-progress message.
        /// </summary>
        public static void RequestProgressMsg(byte progressVal)
        {
            GameMsg_C2S_LoadingStartRoomProgress msg = new GameMsg_C2S_LoadingStartRoomProgress();
            msg.m_nRate = progressVal;
            Network.NetworkMgr.SendMsg(msg);
        }
    }
}
