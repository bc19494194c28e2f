namespace PrideLor.Client.Network.Player
{
    /// <summary>
    /// Reply to cancelling a transform title. No client code reads a body.
    /// </summary>
    public class GameMsg_S2C_CancelTransformTitleResult : GameMsgBase
    {
        public GameMsg_S2C_CancelTransformTitleResult() : base(GameMsgType.MSG_S2C_CancelTransformTitleResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CancelTransformTitleResult();
        }
    }
}
