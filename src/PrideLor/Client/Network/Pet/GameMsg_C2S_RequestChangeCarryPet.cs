/*
 * Outgoing carry-pet change: doEncode writes the new pet ID and then the scene ID, in that order,
 * and does not check the buffer for null.
 */
using UnityEngine;

namespace PrideLor.Client.Network.Pet
{
    public class GameMsg_C2S_RequestChangeCarryPet : GameMsgBase
    {
        //InComing

        //OutGoing
        public uint m_nNewPetID = 0;
        public byte m_nSceneID = 0;

        public GameMsg_C2S_RequestChangeCarryPet()
            : base(GameMsgType.MSG_C2S_RequestChangeCarryPet)
        { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nNewPetID);
            DataOut.PutByte(m_nSceneID);
            return true;
        }
    }
}
