namespace PrideLor.Client.Network.Player
{
    /// <summary>
    /// Reply to cancelling a transform. No client code reads a body.
    /// </summary>
    public class GameMsg_S2C_CancelTransformResult : GameMsgBase
    {
        public GameMsg_S2C_CancelTransformResult() : base(GameMsgType.MSG_S2C_CancelTransformResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CancelTransformResult();
        }
    }
}
