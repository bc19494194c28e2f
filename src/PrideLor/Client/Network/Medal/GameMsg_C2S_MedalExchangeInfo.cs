namespace PrideLor.Client.Network.Medal
{
    /// <summary>
    /// Asks for the IDs of the medals that can be exchanged; empty body.
    /// </summary>
    public class GameMsg_C2S_MedalExchangeInfo : GameMsgBase
    {
        public GameMsg_C2S_MedalExchangeInfo()
            : base(GameMsgType.MSG_C2S_MedalExchangeInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
