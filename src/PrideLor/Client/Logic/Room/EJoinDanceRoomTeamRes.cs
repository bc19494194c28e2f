using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Network;

namespace PrideLor.Client.Logic.Room
{
    /// <summary>
    /// 玩家请求加入队伍的结果
    /// </summary>
    public enum EJoinDanceRoomTeamRes : byte
    {
        /// <summary>
        /// 成功
        /// </summary>
        Suc = 0,
        /// <summary>
        /// 不在房间内
        /// </summary>
        NotInRoom = 1,
        /// <summary>
        /// 队伍颜色不合法
        /// </summary>
        InvailColorTeam = 2,
        /// <summary>
        /// 无需修改
        /// </summary>
        NotChange = 3,
        /// <summary>
        /// 不是舞者
        /// </summary>
        NotDancer = 4,
        /// <summary>
        /// 状态为已经准备，不能切换
        /// </summary>
        InReadyState = 5
    }
}
