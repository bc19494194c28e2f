using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Data;

namespace PrideLor.Client.Logic.Friend
{
    /// <summary>
    /// 玩家关系
    /// </summary>
    public enum FriendRelation : byte
    {
        /// <summary>
        /// None is 0 and marks strangers, so a default value means no relation.
        /// </summary>
        None,					// 陌生人
        Friend,					// 好友
        BrotherAndBrother,		// 哥哥弟弟
        BrotherAndSister,		// 哥哥妹妹
        SisterAndBrother,		// 姐姐弟弟
        SisterAndSister,		// 姐姐妹妹
        Faction,				// 帮派
        MasterAndApprentice,	// 师徒
        HostAndServant,			// 东家
        LdolAndFans,			// 偶像
        /// <summary>
        /// Max is 10, the count of relations, and works as a loop or array bound; add new relations
        /// above it.
        /// </summary>
        Max
    }
}
