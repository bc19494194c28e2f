/*
 * Decodes a single int, the friend limit, into m_nMaxNum. The field stays 0 until a decode runs,
 * and a body shorter than four bytes fails through Decode's read-error check.
 */
namespace PrideLor.Client.Network.Friend
{
    /// <summary>
    /// The most friends the main player may have.
    /// </summary>
    public class GameMsg_S2C_ResultFriendNum : GameMsgBase
    {
        public int m_nMaxNum = 0;

        public GameMsg_S2C_ResultFriendNum() : base(GameMsgType.MSG_S2C_ResultFriendNum)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMaxNum = DataIn.GetInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ResultFriendNum();
        }
    }
}
