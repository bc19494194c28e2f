/*
 * Builds the request to create a live room. It writes the mode byte, exactly four player ID slots,
 * the extra-content string and the phone OS byte, in that order.
 */
namespace PrideLor.Client.Network.Lantern
{
    public class GameMsg_C2S_CreateLiveRoom : GameMsgBase
    {
        /// <summary>
        /// 模式类型
        /// </summary>
        public byte mLiveMode = 3;

        /// <summary>
        /// 房间中玩家ID数组，本人+3个好友ID，0表示该位置为空
        /// </summary>
        public uint[] mPlayerID = { 0, 0, 0, 0 };

        /// <summary>
        /// 暂未分配的字段
        /// json格式，配置文档中已规定的内容以及开放的内容：
        /// "redStatus"为1，表示开启红包，红包ID:"m_nRedpackageID"
        /// </summary>
        public string m_strOtherContent = string.Empty;

        /// <summary>
        /// 手机系统类型
        /// </summary>
        public byte m_nPhoneOS;

        public GameMsg_C2S_CreateLiveRoom() : base(GameMsgType.MSG_C2S_CreateLiveRoom)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(mLiveMode);

            // The loop always writes four IDs, so mPlayerID needs at least four elements, and any
            // elements beyond the fourth are not sent.
            for (int i = 0; i < 4; ++i)
            {
                DataOut.PutUInt(mPlayerID[i]);
            }
            DataOut.PutString(m_strOtherContent);
            DataOut.PutByte(m_nPhoneOS);
            return true;
        }
    }
}
