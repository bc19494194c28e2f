namespace PrideLor.Client.Network.Player
{
    /// <summary>
    /// Reply to choosing a transform title. No client code reads a body.
    /// </summary>
    public class GameMsg_S2C_SelectTransformTitleResult : GameMsgBase
    {
        public GameMsg_S2C_SelectTransformTitleResult() : base(GameMsgType.MSG_S2C_SelectTransformTitleResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SelectTransformTitleResult();
        }
    }
}
