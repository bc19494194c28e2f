/*
 * Encodes one byte, the pet dance emotion type, under the report message type;
 * GameMsg_S2C_SyncPetDanceEmotion decodes the same byte after a role ID.
 */
namespace PrideLor.Client.Network.Pet
{
    public class GameMsg_C2S_ReportPetDanceEmotion : GameMsgBase
    {
		public GameMsg_C2S_ReportPetDanceEmotion():
        base(GameMsgType.MSG_C2S_ReportPetDanceEmotion)
        {
		}

        public byte m_nPetEmotionType; //宠物跳舞动画类型 PDE_1-15  .0为停止


		public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nPetEmotionType);
            return true;

        }
    }
}
