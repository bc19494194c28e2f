namespace PrideLor.Client.Logic.MsgBox
{
    /// <summary>
    /// The tip kinds run 0 to 5 in declaration order; SelfWeddingAlert is 0 and therefore the
    /// default.
    /// </summary>
    public enum TipMsgType : byte
    {
        /// <summary>
        /// 婚礼提醒
        /// </summary>
        SelfWeddingAlert,
        
        /// <summary>
        /// 好友婚礼提醒
        /// </summary>
        FriendWeddingAlert,
        
        /// <summary>
        /// 拍卖行竞拍成功
        /// </summary>
        AuctionBidNotice,
        
        /// <summary>
        /// 帮派竞速赛变更通知
        /// </summary>
        DanceGroupInvitationAlert,
        
        /// <summary>
        /// 婚礼阶段信息提醒
        /// </summary>
        CeremonyNotice,
        
        /// <summary>
        /// 偶像系统排位赛上限增加提示
        /// </summary>
        QuotaExtraReward
    }
}
