/*
 * Announces a player entering the amusement room. The whole body goes to AmusementPlayer.DoDecode,
 * which fills the single instance created with the message. CreateMsg returns a new instance on
 * each call.
 */
namespace PrideLor.Client.Network.Amusement
{
    public class GameMsg_S2C_EnterAmusementPlayer : GameMsgBase
    {
        public AmusementPlayer m_PlayerInfo = new AmusementPlayer();

        public GameMsg_S2C_EnterAmusementPlayer()
            : base(GameMsgType.MSG_S2C_AmuseEnterPlayer)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_PlayerInfo.DoDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_EnterAmusementPlayer();
        }
    }
}
