/*
 * Carries the end-of-match result between the network buffers and fixed per-position fields.
 * doDecode reads four position blocks and then two counted lists from NetReadBuffer. doEncode
 * writes the same layout to NetWriteBuffer in the same order, so the two methods must change
 * together. CreateMsg builds an empty instance for the decoder to fill; the arrays are sized once
 * at construction and the lists are emptied before each decode.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// The match is over: each dancer position's place, grade, mark, experience and rank counts,
    /// the team marks and the heart-beat team marks.
    /// </summary>
    public class GameMsg_S2C_EndRoomSuc : GameMsgBase
    {
        /// <summary>
        /// Fixes both the array lengths and the loop bound in both directions; the wire always
        /// holds exactly this many position blocks, and no count precedes them.
        /// </summary>
        public const int DancerCount = 4;

        /// <summary>
        /// Parallel arrays indexed by dancer position: index i in every array belongs to the same
        /// position block.
        /// </summary>
        public byte[] m_szDancerPlace = new byte[DancerCount];
        public byte[] m_szDancerGrade = new byte[DancerCount];
        public uint[] m_szDancerMark = new uint[DancerCount];
        public uint[] m_szDancerExp = new uint[DancerCount];
        public int[] m_szDancerPerfect = new int[DancerCount];
        public int[] m_szDancerCool = new int[DancerCount];
        public int[] m_szDancerGood = new int[DancerCount];
        public int[] m_szDancerBad = new int[DancerCount];
        public int[] m_szDancerMiss = new int[DancerCount];
        public int[] m_szDancerSpecial = new int[DancerCount];
        /// <summary>
        /// Filled by decoding RoleTeamMarkInfo entries; encoding writes each entry's team colour
        /// byte and team mark uint directly rather than through the entry.
        /// </summary>
        public List<RoleTeamMarkInfo> m_szDanceTeamMark = new List<RoleTeamMarkInfo>();
        public List<HeartBeatMarkInfo> m_HeartBeatMarkInfo = new List<HeartBeatMarkInfo>();

        public GameMsg_S2C_EndRoomSuc() : base(GameMsgType.MSG_S2C_EndRoomSuc)
        {
        }

        /// <summary>
        /// Wire order: for each of the 4 positions place, grade, mark, exp, perfect, cool, good,
        /// bad, miss, special; then a ushort count of team marks and a ushort count of heart-beat
        /// marks, each followed by its entries.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Fields are read position by position, not array by array: all ten values of position
            // 0 come first, then all ten of position 1, and so on.
            for (int i = 0; i < DancerCount; ++i)
            {
                m_szDancerPlace[i] = DataIn.GetByte();
                m_szDancerGrade[i] = DataIn.GetByte();
                m_szDancerMark[i] = DataIn.GetUInt();
                m_szDancerExp[i] = DataIn.GetUInt();
                m_szDancerPerfect[i] = DataIn.GetInt();
                m_szDancerCool[i] = DataIn.GetInt();
                m_szDancerGood[i] = DataIn.GetInt();
                m_szDancerBad[i] = DataIn.GetInt();
                m_szDancerMiss[i] = DataIn.GetInt();
                m_szDancerSpecial[i] = DataIn.GetInt();
            }
            // Clearing first means decoding the same instance twice keeps only the latest entries.
            m_szDanceTeamMark.Clear();
            // A count of 0 leaves the list empty and moves straight on to the heart-beat count.
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                RoleTeamMarkInfo info = new RoleTeamMarkInfo();
                info.doDecode(DataIn);
                m_szDanceTeamMark.Add(info);
            }
            m_HeartBeatMarkInfo.Clear();
            count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                HeartBeatMarkInfo info = new HeartBeatMarkInfo();
                info.doDecode(DataIn);
                m_HeartBeatMarkInfo.Add(info);
            }
            return true;
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            for (int i = 0; i < DancerCount; ++i)
            {
                DataOut.PutByte(m_szDancerPlace[i]);
                DataOut.PutByte(m_szDancerGrade[i]);
                DataOut.PutUInt(m_szDancerMark[i]);
                DataOut.PutUInt(m_szDancerExp[i]);
                DataOut.PutInt(m_szDancerPerfect[i]);
                DataOut.PutInt(m_szDancerCool[i]);
                DataOut.PutInt(m_szDancerGood[i]);
                DataOut.PutInt(m_szDancerBad[i]);
                DataOut.PutInt(m_szDancerMiss[i]);
                DataOut.PutInt(m_szDancerSpecial[i]);
            }
            // The count is cast to ushort to match the width decode reads, so a list of 65536
            // entries would be written as 0.
            DataOut.PutUShort((ushort)m_szDanceTeamMark.Count);
            for (int i = 0; i < m_szDanceTeamMark.Count; ++i)
            {
                DataOut.PutByte(m_szDanceTeamMark[i].m_eRoomTeamColor);
                DataOut.PutUInt(m_szDanceTeamMark[i].m_TeamMark);
            }
            DataOut.PutUShort((ushort)m_HeartBeatMarkInfo.Count);
            for (int i = 0; i < m_HeartBeatMarkInfo.Count; ++i)
            {
                DataOut.PutByte(m_HeartBeatMarkInfo[i].m_HeartBeatTeam);
                DataOut.PutUInt(m_HeartBeatMarkInfo[i].m_HeartBeatMark);
                DataOut.PutUInt(m_HeartBeatMarkInfo[i].m_HeartBeatTeamMark);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_EndRoomSuc();
        }
    }
}
