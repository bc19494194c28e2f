/*
 * Registers two server message handlers on the NetMsgObserver and forwards each into PuzzleData's
 * static store. A full sync replaces the help text and the puzzle list, and a fill success marks
 * one piece opened and records a completion time. The logic holds no state of its own, so a fill
 * reply for a puzzle not yet synced changes nothing.
 */
using PrideLor.Client.Network;
using PrideLor.Client.Network.Puzzle;

namespace PrideLor.Client.Logic.Puzzle
{
    /// <summary>
    /// Keeps PuzzleData in step with the puzzle sync and the piece-opening replies.
    /// </summary>
    public class PuzzleLogic : BaseLogic
    {
        public PuzzleLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {
        }

        public static PuzzleLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new PuzzleLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncPuzzleData, OnSyncPuzzleData);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FillPuzzleSuc, OnFillPuzzleSuc);
        }

        private void OnSyncPuzzleData(GameMsgBase msg)
        {
            GameMsg_S2C_SyncPuzzleData m = msg as GameMsg_S2C_SyncPuzzleData;
            if (m != null)
            {
                PuzzleData.SetPuzzleData(m);
            }
        }

        private void OnFillPuzzleSuc(GameMsgBase msg)
        {
            GameMsg_S2C_FillPuzzleSuc m = msg as GameMsg_S2C_FillPuzzleSuc;
            // A message of another type fails the as cast and is ignored.
            if (m != null)
            {
                PuzzleData.OpenPiece(m.m_PuzzleID, m.m_PieceIndex, m.m_CompleteTime);
            }
        }
    }
}
