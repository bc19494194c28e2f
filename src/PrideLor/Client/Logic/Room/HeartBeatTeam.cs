/*
 * Byte-sized heart beat teams; MAX follows RIGHT, so it is 3.
 */
namespace PrideLor.Client.Logic.Room
{
    /// <summary>
    /// 心动模式使用的队伍枚举，只存储玩家选择的
    /// </summary>
    public enum HeartBeatTeam : byte
    {
        NONE = 0,
        LEFT = 1,
        RIGHT = 2,
        MAX
    }
}
