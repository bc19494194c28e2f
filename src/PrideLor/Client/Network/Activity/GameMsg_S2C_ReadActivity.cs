/*
 * Defines two client requests. GameMsg_C2S_ReadActivity sends a single activity-type byte.
 * GameMsg_C2S_GetCDKeyInfo sends an empty body.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// 读取活动信息 MSG_C2S_ReadActivity
    /// </summary>
    public class GameMsg_C2S_ReadActivity : GameMsgBase
    {
        public byte m_nType = 0;   //活动类型
        public GameMsg_C2S_ReadActivity()
            : base(GameMsgType.MSG_C2S_ReadActivity) { }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // One byte. The activity info classes compare their own type byte against ActivityType
            // values cast to byte.
            DataOut.PutByte(m_nType);
            return true;
        }
    }

    /// <summary>
    /// 获取CD Key信息 MSG_C2S_GetCDKeyInfo
    /// </summary>
    public class GameMsg_C2S_GetCDKeyInfo : GameMsgBase
    {
        public GameMsg_C2S_GetCDKeyInfo()
            : base(GameMsgType.MSG_C2S_GetCDKeyInfo) { }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The body is empty. The message type alone makes the request.
            return true;
        }
    }
}
