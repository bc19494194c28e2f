using PrideLor.Client.Network.Room;

namespace PrideLor.Client.Logic.Room
{
    /// <summary>
    /// Static holder for the room entry in progress. There is only one pending entry, so a new
    /// entry overwrites the previous one.
    /// </summary>
    public class RoomRequest
    {
        public static uint m_RoomID;//房间ID
        public static bool m_HasPwd;//房间是否有密码
        public static string m_RoomPwd = string.Empty;//进房密码

        /// <summary>
        /// 进入房间(第一次发送)
        /// </summary>
        /// <param name="roomID">房间ID</param>
        /// <param name="hasPwd">是否需要密码</param>
        public static void EnterRoom(uint roomID , bool hasPwd)
        {
            m_RoomID = roomID;//房间ID
            m_HasPwd = hasPwd;//房间是否有密码
            // A fresh entry drops any password typed for an earlier room, so EnterPwd has to come
            // after this call.
            m_RoomPwd = string.Empty;//进房密码
        }

        /// <summary>
        /// 保存密码信息
        /// </summary>
        public static void EnterPwd(string roomPwd)
        {
            m_RoomPwd = roomPwd;
        }

        /// <summary>
        /// 清空数据
        /// </summary>
        public static void Clear()
        {
            m_RoomID = 0;//房间ID
            m_HasPwd = false;//房间是否有密码
            m_RoomPwd = string.Empty;//进房密码
        }
    }
}
