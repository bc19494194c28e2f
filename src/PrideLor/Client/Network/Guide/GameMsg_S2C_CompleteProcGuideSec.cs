namespace PrideLor.Client.Network.Guide
{
    public class GameMsg_S2C_CompleteProcGuideSec : GameMsgBase
    {
        public GameMsg_S2C_CompleteProcGuideSec() : base(GameMsgType.MSG_S2C_CompleteProcGuideSec) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // No body; the message alone confirms the process guide step.
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CompleteProcGuideSec();
        }
    }
}
