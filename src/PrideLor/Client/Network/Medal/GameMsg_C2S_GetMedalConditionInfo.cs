namespace PrideLor.Client.Network.Medal
{
    /// <summary>
    /// Asks for the medal goals and their progress; empty body.
    /// </summary>
    public class GameMsg_C2S_GetMedalConditionInfo : GameMsgBase
    {
        public GameMsg_C2S_GetMedalConditionInfo()
            : base(GameMsgType.MSG_C2S_GetMedalConditionInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
