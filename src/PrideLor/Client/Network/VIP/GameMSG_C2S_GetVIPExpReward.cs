namespace PrideLor.Client.Network.VIP
{
    /// <summary>
    /// Takes the daily VIP growth reward; the body is empty.
    /// </summary>
    public class GameMSG_C2S_GetVIPExpReward : GameMsgBase
    {
        public GameMSG_C2S_GetVIPExpReward() : base(GameMsgType.MSG_C2S_GetVIPExpReward)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
