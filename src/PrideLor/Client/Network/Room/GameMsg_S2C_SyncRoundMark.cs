/*
 * Carries one dancer's round result between the players of a room. doDecode reads position, round,
 * mark, rank and a special int in a fixed order, and doEncode writes the same fields back in that
 * same order, so both sides must keep it.
 */
namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// Another dancer's round mark, as the server passes it on to the room.
    /// </summary>
    public class GameMsg_S2C_SyncRoundMark : GameMsgBase
    {
        public byte m_nDancerPos;
        public byte m_nRound;
        public uint m_nMark;
        public byte m_nRank;
        public byte m_nKeyRank;
        public int m_nSpecial;

        public GameMsg_S2C_SyncRoundMark() : base(GameMsgType.MSG_S2C_SyncRoundMark)
        {
        }

        /// <summary>
        /// Wire order: dancer position, round, mark, rank, combo.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nDancerPos = DataIn.GetByte();
            m_nRound = DataIn.GetByte();
            m_nMark = DataIn.GetUInt();
            m_nRank = DataIn.GetByte();
            // The wire carries only one rank byte, so the key rank always mirrors the rank just
            // read.
            m_nKeyRank = m_nRank;
            m_nSpecial = DataIn.GetInt();
            return true;
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nDancerPos);
            DataOut.PutByte(m_nRound);
            DataOut.PutUInt(m_nMark);
            DataOut.PutByte(m_nRank);
            // m_nKeyRank is not written; decoding these bytes rebuilds it from m_nRank.
            DataOut.PutInt(m_nSpecial);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncRoundMark();
        }
    }
}
