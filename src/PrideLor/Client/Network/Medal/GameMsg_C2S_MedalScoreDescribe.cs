namespace PrideLor.Client.Network.Medal
{
    /// <summary>
    /// Asks for the medal score rule text; empty body.
    /// </summary>
    public class GameMsg_C2S_MedalScoreDescribe : GameMsgBase
    {
        public GameMsg_C2S_MedalScoreDescribe()
            : base(GameMsgType.MSG_C2S_MedalScoreDescribe)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
