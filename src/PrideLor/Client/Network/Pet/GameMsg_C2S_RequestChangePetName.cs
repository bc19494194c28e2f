/*
 * Outgoing rename request: doEncode writes the pet ID and then the new name through PutString,
 * with no null check on the buffer and no check on the name's content.
 */
using UnityEngine;

namespace PrideLor.Client.Network.Pet
{
    public class GameMsg_C2S_RequestChangePetName : GameMsgBase
    {
        //InComing

        //OutGoing
        public uint m_nChangeNamePetID = 0;
        public string m_strNewPetName = string.Empty;

        public GameMsg_C2S_RequestChangePetName()
            : base(GameMsgType.MSG_C2S_RequestChangePetName)
        { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nChangeNamePetID);
            DataOut.PutString(m_strNewPetName);

            return true;
        }
    }
}
