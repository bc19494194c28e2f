namespace PrideLor.Client.Network.Player
{
    /// <summary>
    /// Another player's motion in the scene. No client code reads a body.
    /// </summary>
    public class GameMsg_S2C_PlayerMotion : GameMsgBase
    {
        public GameMsg_S2C_PlayerMotion() : base(GameMsgType.MSG_S2C_PlayerMotion)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_PlayerMotion();
        }
    }
}
