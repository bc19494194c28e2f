/*
 * Decodes the fight timing reply: the stage as a byte, then the time already spent in that stage
 * and the server's current time, both uints. CreateMsg supplies an empty instance for each
 * message.
 */
namespace PrideLor.Client.Network.CatWalk
{
    /// <summary>
    /// 通过 MSG_C2S_TShow_SyncFightTime，告之当前时间，决定是否能让当前全区广播PK大屏界面和PK时间值
    /// </summary>
    public class GameMsg_S2C_TShow_SyncFightTimeRes : GameMsgBase
    {
        /// <summary>
        /// 游戏阶段，0=赢方无歌，1=输方有歌，2=赢方无歌，输方无歌
        /// 这三个阶段需要PK大屏状态机的处理
        /// </summary>
        public byte	 m_nStage;
        /// <summary>
        /// 本阶段已经执行时间 
        /// </summary>
        public uint m_nFightTime;
        /// <summary>
        /// //服务器当前时间
        /// </summary>
        public uint m_nNow;

        public GameMsg_S2C_TShow_SyncFightTimeRes() : base(GameMsgType.MSG_S2C_TShow_SyncFightTimeRes)
        {

        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The stage is read first and the two times follow, so this order must match the
            // sender's layout.
            m_nStage = DataIn.GetByte();
            m_nFightTime = DataIn.GetUInt();
            m_nNow = DataIn.GetUInt();

            return true;
        }

        /// <summary>
        /// 消息创建函数
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_TShow_SyncFightTimeRes();
        }
    }
}
