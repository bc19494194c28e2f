/*
 * Server reply to the guide finish request, carrying one uint that doDecode reads into mGuideData.
 */
namespace PrideLor.Client.Network.Item
{
    public class GameMsg_S2C_RequestGuideFinishResult : GameMsgBase
    {
        public uint mGuideData;

        public GameMsg_S2C_RequestGuideFinishResult():base(GameMsgType.MSG_S2C_RequestGuideFinishResult)
        {

        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            mGuideData = DataIn.GetUInt();
            return true;
        }

        // create msg
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestGuideFinishResult();
        }
    }
}
