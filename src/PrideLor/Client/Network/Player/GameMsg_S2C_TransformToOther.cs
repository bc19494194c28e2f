namespace PrideLor.Client.Network.Player
{
    /// <summary>
    /// Another player transformed. No client code reads a body.
    /// </summary>
    public class GameMsg_S2C_TransformToOther : GameMsgBase
    {
        public GameMsg_S2C_TransformToOther() : base(GameMsgType.MSG_S2C_TransformToOther)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_TransformToOther();
        }
    }
}
