/*
 * Decodes the server's empty reply to the teaching guide message; nothing is read from the buffer,
 * so decoding always succeeds.
 */
namespace PrideLor.Client.Network.Guide
{
    public class GameMsg_S2C_CompleteTeachGuideSec : GameMsgBase
    {
        public GameMsg_S2C_CompleteTeachGuideSec() : base(GameMsgType.MSG_S2C_CompleteTeachGuideSec) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // No body; the message alone confirms the teaching guide.
            return true;
        }

        /// <summary>
        /// Returns a new, empty instance on each call.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CompleteTeachGuideSec();
        }
    }
}
