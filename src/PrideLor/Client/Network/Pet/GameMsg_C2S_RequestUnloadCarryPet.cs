/*
 * Outgoing unload request whose only payload is the scene ID byte; the field defaults to 0, and
 * doEncode writes whatever value is set, without a null check.
 */
using UnityEngine;

namespace PrideLor.Client.Network.Pet
{
    public class GameMsg_C2S_RequestUnloadCarryPet : GameMsgBase
    {
        //InComing

        //OutGoing
        public byte m_nSceneID = 0;                      // 无论宠物换装成功与否，服务器返回换宠物的场景,1 大厅，2，竞技场，3房间

        public GameMsg_C2S_RequestUnloadCarryPet()
            : base(GameMsgType.MSG_C2S_RequestUnloadCarryPet)
        { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nSceneID);
            return true;
        }
    }
}
