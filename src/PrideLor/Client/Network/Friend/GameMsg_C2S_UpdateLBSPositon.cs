namespace PrideLor.Client.Network.Friend
{
    /// <summary>
    /// The main player's map position, for the nearby-players list.
    /// </summary>
    public class GameMsg_C2S_UpdateLBSPositon : GameMsgBase
    {
        public float m_fX = 0.0f;
        public float m_fY = 0.0f;

        public GameMsg_C2S_UpdateLBSPositon() : base(GameMsgType.MSG_C2S_UpdateLBSPositon)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutFloat(m_fX);
            DataOut.PutFloat(m_fY);
            return true;
        }
    }
}
