/*
 * Starts and stops the waiting spinner by broadcasting events that need a listener. All
 * StartWaiting overloads end in the array-and-callback form, and the callback is null when none is
 * given.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Network;

namespace PrideLor.Client.Logic.Loading
{
    /// <summary>
    /// 等待消息转圈圈
    /// </summary>
    public class MsgWaitMgr
    {
        /// <summary>
        /// 启动等待，会自动关闭
        /// </summary>
        public static void StartWaiting(GameMsgType msgWaiting)
        {
            StartWaiting(new GameMsgType[] { msgWaiting });
        }

        public static void StartWaiting(GameMsgType msgWaiting, Callback timeOutCB)
        {
            StartWaiting(new GameMsgType[] { msgWaiting }, timeOutCB);
        }

        public static void StartWaiting(params GameMsgType[] msgWaiting)
        {
            StartWaiting(msgWaiting, null);
        }

        public static void StartWaiting(GameMsgType[] arMsgWaiting, Callback timeOutCB)
        {
            // Sends the whole list of awaited message types and the timeout callback in a single
            // broadcast.
            Messenger<GameMsgType[], Callback>.Broadcast("MSGWAIT_START", arMsgWaiting, timeOutCB, MessengerMode.REQUIRE_LISTENER);
        }

        /// <summary>
        /// 停止等待
        /// </summary>
        public static void StopWaiting()
        {
            Messenger.Broadcast("MSGWAIT_STOP", MessengerMode.REQUIRE_LISTENER);
        }
    }
}
