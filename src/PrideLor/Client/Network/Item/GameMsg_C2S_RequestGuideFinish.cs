/*
 * Client request whose only body is the uint in mGuideType, which must be set before encoding.
 */
namespace PrideLor.Client.Network.Item
{
    public class GameMsg_C2S_RequestGuideFinish : GameMsgBase
    {
        public uint mGuideType;

        public GameMsg_C2S_RequestGuideFinish():base(GameMsgType.MSG_C2S_RequestGuideFinish)
        {

        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(mGuideType);
            return true;
        }
    }
}
