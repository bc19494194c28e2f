using PrideLor.Client.Common;
using PrideLor.Client.Data;

namespace PrideLor.Client.Logic.Friend
{
    /// <summary>
    /// 最详细的关系定义，比FriendRelation更大，国为FriendRelation没有性别属性
    /// </summary>
    public enum FriendRelationName : byte
    {
        /// <summary>
        /// Values start at 1 with no zero member, so a default value of 0 matches no named
        /// relation.
        /// </summary>
        Friend = 1,         // 朋友
        BrotherOld = 2,     // 哥哥
        BrotherYoung = 3,   // 弟弟
        SisterOld = 4,      // 姐姐
        SisterYong = 5,     // 妹妹
        FactionBoss = 6,    // 帮主
        FactionBrother = 7, // 师兄弟
        Master = 8,         // 师傅
        Apprentice = 9,     // 徒弟
        Host = 10,          // 老板
        Servant = 11,       // 佣人
        Ldol = 12,          // 偶像
        /// <summary>
        /// Values are explicit 1 to 13, so reordering keeps the numbers; a new name needs its own
        /// unused number.
        /// </summary>
        Fans = 13,          // 粉丝
    }
}
