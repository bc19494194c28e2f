namespace PrideLor.Client.Logic.Friend
{
    /// <summary>
    /// Free is 0, so a default value means idle; the states run Free, Waiting, Watching, Dancing as
    /// 0 to 3.
    /// </summary>
    public enum FriendRoomState : byte
    {
        /// <summary>
        /// 空闲
        /// </summary>
        FriendRoomState_Free,
        /// <summary>
        /// 准备
        /// </summary>
        FriendRoomState_Waiting,
        /// <summary>
        /// 观看
        /// </summary>
        FriendRoomState_Watching,
        /// <summary>
        /// 跳舞
        /// </summary>
        FriendRoomState_Dancing
    }
}
