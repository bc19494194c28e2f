namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// The invitation was sent. No body: the room screen only shows its tip.
    /// </summary>
    public class GameMsg_S2C_InvitePlayerSuc : GameMsgBase
    {
        public GameMsg_S2C_InvitePlayerSuc() : base(GameMsgType.MSG_S2C_InvitePlayerSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_InvitePlayerSuc();
        }
    }
}
