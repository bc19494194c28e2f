using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Logic.Room
{
    /// <summary>
    /// The marks of one player in the current match: the mark of each round while it runs, and
    /// the place, grade, experience and rank counts the server gives at the end.
    /// </summary>
    public class RoomMark
    {
        private Dictionary<int, uint> m_RoundMark = new Dictionary<int, uint>();
        private uint m_nMark = 0;

        public uint Place { get; set; }
        public RoomDanceGrade Grade { get; set; }
        public uint Exp { get; set; }
        public int Perfect { get; set; }
        public int Cool { get; set; }
        public int Good { get; set; }
        public int Bad { get; set; }
        public int Miss { get; set; }
        public int Special { get; set; }

        /// <summary>
        /// Sum of the round marks, or the final mark once the server has given it.
        /// </summary>
        public uint Mark
        {
            get { return m_nMark; }
        }

        public RoomMark()
        {
        }

        /// <summary>
        /// Adds a beat's mark to its round.
        /// </summary>
        public void ObtainMark(int round, uint mark)
        {
            uint old = 0;
            m_RoundMark.TryGetValue(round, out old);
            m_RoundMark[round] = old + mark;
            m_nMark += mark;
        }

        /// <summary>
        /// Sets a round's mark as the server reports it, replacing what it held.
        /// </summary>
        public void ChangeMark(int round, uint mark)
        {
            uint old = 0;
            m_RoundMark.TryGetValue(round, out old);
            m_RoundMark[round] = mark;
            m_nMark = m_nMark - old + mark;
        }

        public uint GetRoundMark(int round)
        {
            uint mark = 0;
            m_RoundMark.TryGetValue(round, out mark);
            return mark;
        }

        /// <summary>
        /// The end-of-match result; the mark becomes the server's total.
        /// </summary>
        public void SetResult(uint place, RoomDanceGrade grade, uint mark, uint exp,
            int perfect, int cool, int good, int bad, int miss, int special)
        {
            Place = place;
            Grade = grade;
            m_nMark = mark;
            Exp = exp;
            Perfect = perfect;
            Cool = cool;
            Good = good;
            Bad = bad;
            Miss = miss;
            Special = special;
        }

        public void Reset()
        {
            m_RoundMark.Clear();
            m_nMark = 0;
            Place = 0;
            Grade = RoomDanceGrade.None;
            Exp = 0;
            Perfect = 0;
            Cool = 0;
            Good = 0;
            Bad = 0;
            Miss = 0;
            Special = 0;
        }
    }
}
