/*
 * Decodes a pet skill list refresh by handing the whole body to PlayerPetSkill.DoDecode. A new
 * PlayerPetSkill is created on each decode, so m_nPetSkillInfo stays null until doDecode runs.
 */
namespace PrideLor.Client.Network.Pet
{
    public class GameMsg_S2C_RefreshPetSkillList:GameMsgBase
    {
        public GameMsg_S2C_RefreshPetSkillList()
            : base(GameMsgType.MSG_S2C_RefreshPetSkillList)
        {
        }

        public PlayerPetSkill m_nPetSkillInfo;
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nPetSkillInfo = new PlayerPetSkill();
            m_nPetSkillInfo.DoDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RefreshPetSkillList();
        }
    }
}
