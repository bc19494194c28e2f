namespace PrideLor.Client.Network.Friend
{
    /// <summary>
    /// Asks for the players near the own position; the reply echoes m_LBSGetInfoType
    /// (NearbyPlayerInfoType) so each screen knows which replies are its own.
    /// </summary>
    public class GameMsg_C2S_GetNearbyPlayers : GameMsgBase
    {
        public byte m_LBSGetInfoType = 0;

        public GameMsg_C2S_GetNearbyPlayers() : base(GameMsgType.MSG_C2S_GetNearbyPlayers)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_LBSGetInfoType);
            return true;
        }
    }
}
