/*
 * Incoming unload result: doDecode reads the error byte and then the scene ID byte and returns
 * true without a null check; CreateMsg returns an undecoded instance.
 */
using UnityEngine;

namespace PrideLor.Client.Network.Pet
{
    public class GameMsg_S2C_RequestUnloadCarryPetRes : GameMsgBase
    {
        //InComing
        public byte m_nErrorType = 0;
        public byte m_nSceneID = 0;

        //OutGoing

        public GameMsg_S2C_RequestUnloadCarryPetRes()
            : base(GameMsgType.MSG_S2C_RequestUnloadCarryPetRes)
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetByte();
            m_nSceneID = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestUnloadCarryPetRes();
        }
    }
}
