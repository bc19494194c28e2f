/*
 * Reports a dancer's effect change to the room as room type, mark, special value, round and a
 * check string. The four-argument constructor fills every field except the room type, which stays
 * 0 unless it is set before encoding. doDecode reads the fields in the order doEncode writes them.
 */
namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// A dancer's combo level changed: the others in the room show the effect.
    /// </summary>
    public class GameMsg_C2S_ReportEffectChange : GameMsgBase
    {
        public byte m_nRoomType;
        public uint m_nMark;
        public int m_nSpecial;
        public byte m_nRound;
        public string m_strMD5Code = string.Empty;

        public GameMsg_C2S_ReportEffectChange() : base(GameMsgType.MSG_C2S_ReportEffectChange)
        {
        }

        /// <summary>
        /// Chains to the default constructor so that the message type is set first.
        /// </summary>
        public GameMsg_C2S_ReportEffectChange(uint mark, int special, byte round, string checkKey) : this()
        {
            m_nMark = mark;
            m_nSpecial = special;
            m_nRound = round;
            // A null key is stored as an empty string, so doEncode never passes null to PutString.
            m_strMD5Code = checkKey ?? string.Empty;
        }

        /// <summary>
        /// Wire order: room type, mark, combo, round, check key.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nRoomType);
            DataOut.PutUInt(m_nMark);
            DataOut.PutInt(m_nSpecial);
            DataOut.PutByte(m_nRound);
            DataOut.PutString(m_strMD5Code);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoomType = DataIn.GetByte();
            m_nMark = DataIn.GetUInt();
            // The special value is a signed int, unlike the unsigned mark.
            m_nSpecial = DataIn.GetInt();
            m_nRound = DataIn.GetByte();
            m_strMD5Code = DataIn.GetPerfixString();
            return true;
        }
    }
}
