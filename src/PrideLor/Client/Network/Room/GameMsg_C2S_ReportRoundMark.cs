using System.Collections.Generic;

namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// A dancer's mark for one round of the match, with the rank of each beat of the round.
    /// </summary>
    public class GameMsg_C2S_ReportRoundMark : GameMsgBase
    {
        public byte m_nRoomType;
        public string m_strMD5Code = string.Empty;
        public byte m_nRound;
        public uint m_nMark;
        public byte m_nKeyRank;
        public List<byte> m_lstRoundRank = new List<byte>();

        public GameMsg_C2S_ReportRoundMark() : base(GameMsgType.MSG_C2S_ReportRoundMark)
        {
        }

        /// <summary>
        /// Wire order: room type, check key, round, mark, key rank, a ushort count and the ranks.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nRoomType);
            DataOut.PutString(m_strMD5Code);
            DataOut.PutByte(m_nRound);
            DataOut.PutUInt(m_nMark);
            DataOut.PutByte(m_nKeyRank);
            DataOut.PutUShort((ushort)m_lstRoundRank.Count);
            for (int i = 0; i < m_lstRoundRank.Count; ++i)
            {
                DataOut.PutByte(m_lstRoundRank[i]);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoomType = DataIn.GetByte();
            m_strMD5Code = DataIn.GetPerfixString();
            m_nRound = DataIn.GetByte();
            m_nMark = DataIn.GetUInt();
            m_nKeyRank = DataIn.GetByte();
            m_lstRoundRank.Clear();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                m_lstRoundRank.Add(DataIn.GetByte());
            }
            return true;
        }
    }
}
