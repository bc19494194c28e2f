using System;

namespace PrideLor.Client.Logic.Medal
{
    /// <summary>
    /// 勋章类别
    /// </summary>
    public enum MedalKindEnum : byte
    {
        /// <summary>
        /// 全部类别
        /// </summary>
        AllKind = 0,
        /// <summary>
        /// VIP勋章
        /// </summary>
        VIP = 1,
        /// <summary>
        /// 可爱度
        /// </summary>
        Loveliness,
        /// <summary>
        /// 舞动指数 
        /// </summary>
        Mood,
        /// <summary>
        /// 版本纪念
        /// </summary>
        Version,
        /// <summary>
        /// 时装大赏
        /// </summary>
        Fashion,
        /// <summary>
        /// 其他
        /// </summary>
        Other,
        /// <summary>
        /// 荣誉勋章
        /// </summary>
        Honour,
        /// <summary>
        /// 特权勋章
        /// </summary>
        Privilege,
        /// <summary>
        /// 特殊勋章
        /// </summary>
        Special,

        /// <summary>
        /// MAX is 10, one past Special at 9, so the real kinds are 1 to 9 and loops should stop
        /// before MAX.
        /// </summary>
        MAX,
    }
}
