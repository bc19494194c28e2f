namespace PrideLor.Client.Network.Guide
{
    public class GameMsg_S2C_SelectFaceRes : GameMsgBase
    {
        public GameMsg_S2C_SelectFaceRes() : base(GameMsgType.MsG_S2C_SelectFaceRes) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // No body; the message alone answers the chosen style.
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SelectFaceRes();
        }
    }
}
