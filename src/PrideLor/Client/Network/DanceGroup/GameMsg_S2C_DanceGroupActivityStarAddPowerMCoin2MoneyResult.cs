/*
 * Decodes the result of the dance group star activity request as a single ushort error code.
 * CreateMsg returns a fresh instance for each incoming message.
 */
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// 消息>
    /// </summary>
    public class GameMsg_S2C_DanceGroupActivityStarAddPowerMCoin2MoneyResult : GameMsgBase
    {
        /// <summary>
        /// Zero until decoding; after doDecode it holds whatever code the server sent.
        /// </summary>
        public ushort m_nErrorCode = 0;

        public GameMsg_S2C_DanceGroupActivityStarAddPowerMCoin2MoneyResult() : base(GameMsgType.MSG_S2C_DanceGroupActivityStarAddPowerMCoin2MoneyResult)
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorCode = DataIn.GetUShort();
            return true;
        }

        /// <summary>
        /// 消息创建函数
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceGroupActivityStarAddPowerMCoin2MoneyResult();
        }
    }
}
