/*
 * Incoming rename result: doDecode reads the error byte, the pet ID and the prefixed new name,
 * with no null check on the buffer; CreateMsg returns the new instance typed as GameMsgBase.
 */
using UnityEngine;

namespace PrideLor.Client.Network.Pet
{
    public class GameMsg_S2C_RequestChangePetNameRes : GameMsgBase
    {
        //InComing
        public byte m_nErrorType = 0;
        public uint m_nChangeNamePetID = 0;
        public string m_strNewPetName = string.Empty;

        //OutGoing

        public GameMsg_S2C_RequestChangePetNameRes()
            : base(GameMsgType.MSG_S2C_RequestChangePetNameRes)
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetByte();
            m_nChangeNamePetID = DataIn.GetUInt();
            m_strNewPetName = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestChangePetNameRes();
        }
    }
}
