/*
 * Incoming carry-pet change result: doDecode reads the error byte, then the scene byte, then a
 * full PetBaseInfo block, which must follow immediately in the buffer.
 */
using UnityEngine;

namespace PrideLor.Client.Network.Pet
{
    public class GameMsg_S2C_RequestChangeCarryPetRes : GameMsgBase
    {
        //InComing
        public byte m_nErrorType = 0;
        public byte m_nSceneID = 0;                     // 无论宠物换装成功与否，服务器返回换宠物的场景,1 大厅，2，竞技场，3房间 ，返回0容错
        public PetBaseInfo m_NewPetInfo = new PetBaseInfo();

        //OutGoing

        public GameMsg_S2C_RequestChangeCarryPetRes()
            : base(GameMsgType.MSG_S2C_RequestChangeCarryPetRes)
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetByte();
            m_nSceneID = DataIn.GetByte();
            // This appends into the skill lists of the instance created with the field, so each
            // message object should be decoded only once.
            m_NewPetInfo.DoDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestChangeCarryPetRes();
        }
    }
}
