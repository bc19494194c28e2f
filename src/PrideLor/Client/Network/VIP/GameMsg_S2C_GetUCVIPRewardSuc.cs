/*
 * Decodes the server's confirmation that a user-centre VIP level's reward was taken. doDecode
 * reads one int into mLevel, and CreateMsg supplies a fresh instance to decode into.
 */
namespace PrideLor.Client.Network.VIP
{
    /// <summary>
    /// The reward of a user-centre VIP level was taken.
    /// </summary>
    public class GameMsg_S2C_GetUCVIPRewardSuc : GameMsgBase
    {
        public int mLevel = 0;

        public GameMsg_S2C_GetUCVIPRewardSuc() : base(GameMsgType.MSG_S2C_GainUCVIPRewardSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            mLevel = DataIn.GetInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetUCVIPRewardSuc();
        }
    }
}
