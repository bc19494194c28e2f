// Stand-in for the game server's puzzle: each role's puzzle state and the pieces it fills.
using System;
using System.Collections.Generic;
using PrideLor.Client.Network;

namespace GameServer
{
    /// <summary>
    /// One puzzle of nine covered pieces, sent with each role's own state when it enters the world.
    /// Filling a piece takes a puzzle piece item from the bag (there is no universal item); the last
    /// piece completes the puzzle, whose items and gold go to the role.
    /// </summary>
    public class PuzzleAnswers
    {
        public const int PuzzleID = 1;
        public const int Pieces = 9;
        public const uint PieceItem = 31050;
        public const byte Covered = 0x30;
        public const byte Opened = 0x31;
        public const int RewardMoney = 500;
        public static readonly uint[] RewardItems = { 20001 };

        public const byte FillNoPiece = 1;
        public const byte FillNoItem = 2;

        private class RolePuzzle
        {
            public byte[] m_States = NewStates();
            public int m_nCompleteTime;
        }

        private readonly ItemAnswers m_Items;
        private readonly Dictionary<uint, RolePuzzle> m_Roles = new Dictionary<uint, RolePuzzle>();

        public PuzzleAnswers(ItemAnswers items)
        {
            m_Items = items;
        }

        public static PuzzleAnswers Attach(GameServer server, ItemAnswers items)
        {
            PuzzleAnswers a = new PuzzleAnswers(items);
            server.RoleEntered.Add(a.SendPuzzle);
            server.Register(GameMsgType.MSG_C2S_FillPuzzle, a.OnFill);
            return a;
        }

        private static byte[] NewStates()
        {
            byte[] states = new byte[Pieces];
            for (int i = 0; i < Pieces; i++)
            {
                states[i] = Covered;
            }
            return states;
        }

        private RolePuzzle Of(Session session)
        {
            if (session.m_Account == null || session.m_Account.m_Role == null)
            {
                return null;
            }
            lock (m_Roles)
            {
                RolePuzzle role;
                if (!m_Roles.TryGetValue(session.m_Account.m_Role.m_nRoleID, out role))
                {
                    role = new RolePuzzle();
                    m_Roles[session.m_Account.m_Role.m_nRoleID] = role;
                }
                return role;
            }
        }

        private void SendPuzzle(Session session, Account account)
        {
            RolePuzzle role = Of(session);
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_SyncPuzzleData, w =>
            {
                w.PutString("Puzzle");
                w.PutString("Fill each piece with a puzzle piece; the whole picture wins the reward.");
                w.PutUShort(1);
                w.PutInt(PuzzleID);
                w.PutString("Puzzle 1");
                w.PutString("puzzle_1");
                PutItem(w, PieceItem, 1);
                PutItem(w, 0, 0);
                w.PutInt(role.m_nCompleteTime);
                w.PutUShort(Pieces);
                foreach (byte state in role.m_States)
                {
                    w.PutByte(state);
                }
                w.PutUShort((ushort)RewardItems.Length);
                foreach (uint item in RewardItems)
                {
                    PutItem(w, item, 1);
                }
                w.PutInt(RewardMoney);
            }));
        }

        private static void PutItem(NetWriteBuffer w, uint id, ushort count)
        {
            w.PutUInt(id);
            w.PutUShort(count);
            w.PutInt(-1);
        }

        /// <summary>
        /// The puzzle, the piece and whether the universal item pays: a covered piece is opened for
        /// one puzzle piece item; the last one gives the puzzle's reward.
        /// </summary>
        private void OnFill(Session session, GameMsgType msgType, byte[] body)
        {
            RolePuzzle role = Of(session);
            if (role == null)
            {
                return;
            }
            NetReadBuffer r = new NetReadBuffer(body);
            int puzzle = r.GetInt();
            int piece = r.GetInt();
            byte error = puzzle != PuzzleID || piece < 0 || piece >= Pieces || role.m_States[piece] != Covered ? FillNoPiece
                : !ActivityAnswers.TakeItem(m_Items, session, PieceItem, 1) ? FillNoItem : (byte)0;
            if (error != 0)
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_FillPuzzleFail, w => w.PutByte(error)));
                return;
            }
            role.m_States[piece] = Opened;
            if (Array.IndexOf(role.m_States, Covered) < 0)
            {
                role.m_nCompleteTime = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                foreach (uint item in RewardItems)
                {
                    ActivityAnswers.GiveItem(m_Items, session, item, 1);
                }
                m_Items.Mall.Pay(session, -RewardMoney);
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_FillPuzzleSuc, w =>
            {
                w.PutInt(puzzle);
                w.PutInt(piece);
                w.PutInt(role.m_nCompleteTime);
            }));
        }
    }
}
