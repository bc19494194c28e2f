namespace PrideLor.Client.Network.Medal
{
    /// <summary>
    /// Asks for the medal score; empty body.
    /// </summary>
    public class GameMsg_C2S_GetMedalScore : GameMsgBase
    {
        public GameMsg_C2S_GetMedalScore()
            : base(GameMsgType.MSG_C2S_GetMedalScore)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
