/*
 * Decodes a popularity update relayed by the server for one role. The role ID comes as a uint,
 * then the multiplier and the additional value as single bytes, the same two bytes
 * GameMsg_C2S_TShow_SyncFightScore sends after its room ID.
 */
namespace PrideLor.Client.Network.CatWalk
{
    /// <summary>
    /// 服务器转发火爆度同步消息，转发自己中心的信息经过服务器计算后的传输消息
    /// </summary>
    public class GameMsg_S2C_TShow_NotifyFightScore : GameMsgBase
    {
        /// <summary>
        /// 玩家ID
        /// </summary>
        public uint m_nRoleID;
        /// <summary>
        /// 火爆度倍数
        /// </summary>
        public byte m_nTimes;
        /// <summary>
        /// 火爆度附加值
        /// </summary>
        public byte m_nAdditional;
        public GameMsg_S2C_TShow_NotifyFightScore()
            : base(GameMsgType.MSG_S2C_TShow_NotifyFightScore)
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_nTimes = DataIn.GetByte();
            m_nAdditional = DataIn.GetByte();
            return true;
        }

        /// <summary>
		/// 消息创建函数
		/// </summary>
		public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_TShow_NotifyFightScore();
        }
    }
}
