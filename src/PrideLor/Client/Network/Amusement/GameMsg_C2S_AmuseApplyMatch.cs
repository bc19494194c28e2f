/*
 * Client-to-server request with the MSG_C2S_AmuseApplyMatch type. doEncode writes the create flag,
 * the room name, then the title and scene IDs as single bytes, so both IDs must fit in 0 to 255.
 */
using System;

namespace PrideLor.Client.Network.Amusement
{
    /// <summary>
    /// 进入游乐园匹配消息
    /// </summary>
    public class GameMsg_C2S_AmuseApplyMatch : GameMsgBase
    {
        public bool m_bCreate = false;
        public String m_strRoomName = String.Empty;
        public byte m_intTitleID = 0;
        public byte m_intSceneID = 0;


        public GameMsg_C2S_AmuseApplyMatch()
            : base(GameMsgType.MSG_C2S_AmuseApplyMatch)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_bCreate);
            DataOut.PutString(m_strRoomName);
            DataOut.PutByte(m_intTitleID);
            DataOut.PutByte(m_intSceneID);

            return true;
        }
    }
}
