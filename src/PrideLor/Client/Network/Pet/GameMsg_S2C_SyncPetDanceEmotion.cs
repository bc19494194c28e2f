/*
 * Decodes a dance emotion update: the role ID it belongs to, then the one-byte emotion type. The
 * layout is the report message's single byte with a role ID placed in front of it.
 */
namespace PrideLor.Client.Network.Pet
{
    public class GameMsg_S2C_SyncPetDanceEmotion : GameMsgBase
    {
		public GameMsg_S2C_SyncPetDanceEmotion():
            base(GameMsgType.MSG_S2C_SyncPetDanceEmotion)
        {
		}

        public uint m_nRoleID;
        public byte m_nPetEmotionType; //宠物跳舞动画类型 PDE_1-15  .0为停止

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_nPetEmotionType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncPetDanceEmotion();
        }
    }
}
