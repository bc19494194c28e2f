namespace PrideLor.Client.Network.SystemSetting
{
    /// <summary>
    /// The server asks the client to invite the player to rate the game. No body.
    /// </summary>
    public class GameMsg_S2C_PushRatingNotification : GameMsgBase
    {
        public GameMsg_S2C_PushRatingNotification() : base(GameMsgType.MSG_S2C_PushRatingNotification)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_PushRatingNotification();
        }
    }
}
