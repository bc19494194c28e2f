namespace PrideLor.Client.Network.Player
{
    /// <summary>
    /// Reply to the player's own transform. No client code reads a body.
    /// </summary>
    public class GameMsg_S2C_TransformResult : GameMsgBase
    {
        public GameMsg_S2C_TransformResult() : base(GameMsgType.MSG_S2C_TransformResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_TransformResult();
        }
    }
}
