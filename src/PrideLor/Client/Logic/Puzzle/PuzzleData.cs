using System.Collections.Generic;
using PrideLor.Client.Network.Puzzle;

namespace PrideLor.Client.Logic.Puzzle
{
    /// <summary>
    /// The puzzles and their help text as the server last synced them; PuzzleLogic keeps the
    /// piece states and completion times up to date as pieces are opened.
    /// </summary>
    public class PuzzleData
    {
        public static string m_HelpTitle = string.Empty;
        public static string m_HelpContent = string.Empty;
        public static List<PuzzleInfo> m_PuzzleList = new List<PuzzleInfo>();

        /// <summary>
        /// State byte of an opened piece; 0x30 ('0') is a covered one.
        /// </summary>
        public const byte PieceOpened = 0x31;

        public static void SetPuzzleData(GameMsg_S2C_SyncPuzzleData msg)
        {
            m_HelpTitle = msg.m_HelpTitle;
            m_HelpContent = msg.m_HelpContent;
            m_PuzzleList.Clear();
            m_PuzzleList.AddRange(msg.m_PuzzleList);
        }

        public static PuzzleInfo GetPuzzleInfoByID(int puzzleID)
        {
            for (int i = 0; i < m_PuzzleList.Count; ++i)
            {
                if (m_PuzzleList[i].m_PuzzleID == puzzleID)
                {
                    return m_PuzzleList[i];
                }
            }
            return null;
        }

        public static void OpenPiece(int puzzleID, int pieceIndex, int completeTime)
        {
            PuzzleInfo info = GetPuzzleInfoByID(puzzleID);
            if (info != null)
            {
                if (pieceIndex >= 0 && pieceIndex < info.m_PieceState.Count)
                {
                    info.m_PieceState[pieceIndex] = PieceOpened;
                }
                if (completeTime > 0)
                {
                    info.m_CompleteTime = completeTime;
                }
            }
        }

        public static void ClearPuzzleCache()
        {
            m_HelpTitle = string.Empty;
            m_HelpContent = string.Empty;
            m_PuzzleList.Clear();
        }
    }
}
