namespace PrideLor.Client.Network.VIP
{
    /// <summary>
    /// Takes the reward of one user-centre VIP level.
    /// </summary>
    public class GameMsg_C2S_GetUCVIPReward : GameMsgBase
    {
        public int UCVIPlevel = 0;

        public GameMsg_C2S_GetUCVIPReward() : base(GameMsgType.MSG_C2S_GainUCVIPReward)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(UCVIPlevel);
            return true;
        }
    }
}
