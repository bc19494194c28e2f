namespace PrideLor.Client.Network.VIP
{
    /// <summary>
    /// Asks the reward items of one user-centre VIP level.
    /// </summary>
    public class GameMsg_C2S_GetUCVIPRewardDetail : GameMsgBase
    {
        public int UCVIPlevel = 0;

        public GameMsg_C2S_GetUCVIPRewardDetail() : base(GameMsgType.MSG_C2S_GetUCVIPRewardDetail)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(UCVIPlevel);
            return true;
        }
    }
}
