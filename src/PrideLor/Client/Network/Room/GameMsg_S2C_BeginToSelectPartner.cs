namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// The partner choice of a heart-beat match begins. No body.
    /// </summary>
    public class GameMsg_S2C_BeginToSelectPartner : GameMsgBase
    {
        public GameMsg_S2C_BeginToSelectPartner() : base(GameMsgType.MSG_S2C_BeginToSelectPartner)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_BeginToSelectPartner();
        }
    }
}
