using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Network;

namespace PrideLor.Client.Logic.Room
{
    /// <summary>
    /// 切换房间队伍模式返回数据
    /// </summary>
    public enum ESwitchDanceRoomTeamModeRes : byte
    {
        /// <summary>
        /// Suc is 0; the errors run 1 to 5, and every value is fixed explicitly.
        /// </summary>
        Suc = 0,				// 成功
        NotInRoom = 1,			// 不在房间内
        NotRoomHost = 2,		// 不是房主
        InvalidTeamMode = 3,	// 房间模式无效
        InvalidTeamColor = 4,	// 队伍颜色无效
        /// <summary>
        /// TeamModeNotChange is 5, returned when the requested mode is already the current one.
        /// </summary>
        TeamModeNotChange = 5,	// 状态不修改
    }
}
