namespace PrideLor.Client.Network.VIP
{
    /// <summary>
    /// Asks the reward state of the user-centre VIP levels, up to the player's level.
    /// </summary>
    public class GameMsg_C2S_GetUCVIPStatue : GameMsgBase
    {
        public int level = 0;

        public GameMsg_C2S_GetUCVIPStatue() : base(GameMsgType.MSG_C2S_GetUCVIPRewardStatue)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(level);
            return true;
        }
    }
}
