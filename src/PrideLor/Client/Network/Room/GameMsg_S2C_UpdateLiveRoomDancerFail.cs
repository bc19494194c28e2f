namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// The live room's dancers could not be changed. The body is the tip key of the reason.
    /// </summary>
    public class GameMsg_S2C_UpdateLiveRoomDancerFail : GameMsgBase
    {
        public string m_strError = string.Empty;

        public GameMsg_S2C_UpdateLiveRoomDancerFail() : base(GameMsgType.MSG_S2C_UpdateLiveRoomDancerFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutString(m_strError);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateLiveRoomDancerFail();
        }
    }
}
