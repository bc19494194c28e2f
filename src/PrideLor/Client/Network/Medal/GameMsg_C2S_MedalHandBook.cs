namespace PrideLor.Client.Network.Medal
{
    /// <summary>
    /// Asks for the medal handbook; empty body.
    /// </summary>
    public class GameMsg_C2S_MedalHandBook : GameMsgBase
    {
        public GameMsg_C2S_MedalHandBook()
            : base(GameMsgType.MSG_C2S_MedalHandBook)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
