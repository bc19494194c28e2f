/*
 * Decodes the self pet change. Unlike GameMsg_S2C_SyncPetChangedInfo, it has no role ID, presence
 * flag or scene byte; the whole body goes to PlayerPet.DoDecode.
 */
namespace PrideLor.Client.Network.Pet
{
    public class GameMsg_S2C_SyncSelfPetChangedInfo : GameMsgBase
    {
        public GameMsg_S2C_SyncSelfPetChangedInfo()
            : base(GameMsgType.MSG_S2C_SyncSelfPetChangedInfo)
        {
        }
        public  PlayerPet m_PlayerPet = new PlayerPet();

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_PlayerPet.DoDecode(DataIn);
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            GameMsg_S2C_SyncSelfPetChangedInfo msg = new GameMsg_S2C_SyncSelfPetChangedInfo();
            return msg;
        }
    }
}
