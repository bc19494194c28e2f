namespace PrideLor.Client.Logic.PlayerBuff
{
    // Buff类型
    public enum BuffType : byte
    {
        /// <summary>
        /// None is 0 in both enums here, so an unset buff has no type and no source.
        /// </summary>
        None,

        Exp,			// 玩家经验加成
        Transform,		// 玩家变身
        Other,			// 玩家其它
        Max,
    }

    // Buff来源
    public enum BuffSrcType : byte
    {
        None,
        Gene,			// 基因
        VIP,			// VIP 系统 
        Activity,		// 活动
        QQ_VIP = VIP,
        SERVER_ACTIVITY = Activity,
    }
}
