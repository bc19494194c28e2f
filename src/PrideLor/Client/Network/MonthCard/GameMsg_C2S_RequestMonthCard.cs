/*
 * Client request for month card status: only the message type travels, as encoding writes nothing
 * and returns true.
 */
namespace PrideLor.Client.Network.MonthCard
{
    public class GameMsg_C2S_RequestMonthCard : GameMsgBase
    {
        public GameMsg_C2S_RequestMonthCard()
            : base(GameMsgType.MSG_C2S_RequestMonthCard)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
