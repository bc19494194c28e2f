/*
 * Decodes a pet change for another role under the SyncOtherPetChangedInfo message type: role ID, a
 * bool saying whether the role has a pet, and a scene byte. A PlayerPet is decoded only when that
 * bool is true. Otherwise m_PlayerPet keeps its default-constructed state and nothing more is
 * read.
 */
namespace PrideLor.Client.Network.Pet
{
    public class GameMsg_S2C_SyncPetChangedInfo : GameMsgBase
    {
        public GameMsg_S2C_SyncPetChangedInfo()
            : base(GameMsgType.MSG_S2C_SyncOtherPetChangedInfo)
        {
        }
        public uint m_nRoleID;
        public bool m_hasPet;
        public byte m_nSceneID;
        public PlayerPet m_PlayerPet = new PlayerPet();

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_hasPet = DataIn.GetBool();
            m_nSceneID = DataIn.GetByte();
            if (m_hasPet)
            {
                m_PlayerPet.DoDecode(DataIn);
            }
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            GameMsg_S2C_SyncPetChangedInfo msg = new GameMsg_S2C_SyncPetChangedInfo();
            return msg;
        }
    }
}
