// Stand-in for the game server's lantern festival (base info, zones, stages), magic array and puzzle requests.
using System;
using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Network.MagicArray;

namespace GameServer
{
    /// <summary>
    /// Lantern: a fixed map of zones with stages, the first stage of zone 1 open, and a crystal
    /// count per role; stages, the shop and the crystal trade are in LanternAnswers.Stages.cs. Magic array: one array paid in in-game money whose single draw is free once
    /// per cool-down (paid draws are refused here). Puzzle: one puzzle with all pieces covered,
    /// sent each time a role enters the world.
    /// </summary>
    public partial class LanternAnswers
    {
        public const int ZoneCount = 2;
        public const int StagesPerZone = 5;
        public const ushort MaxCrystal = 30;
        public const ushort MagicArrayIndex = 1;
        public const float FreeCallSeconds = 3600f;
        public const byte CallRefused = 1;
        public const int PuzzlePieces = 9;
        public static readonly uint[] MagicArrayRewards = { 10001, 10002, 10003 };

        private readonly Dictionary<uint, DateTime> m_NextFreeCall = new Dictionary<uint, DateTime>();
        private readonly Random m_Random = new Random();

        public static LanternAnswers Attach(GameServer server, RoomAnswers rooms, ItemAnswers items, MallAnswers mall, FriendAnswers friends)
        {
            LanternAnswers a = new LanternAnswers(server, rooms, items, mall, friends);
            server.Register(GameMsgType.MSG_C2S_GetLanternBaseInfo, a.OnGetBaseInfo);
            server.Register(GameMsgType.MSG_C2S_RequestMainStageList, a.OnMainStageList);
            server.Register(GameMsgType.MSG_C2S_RequestInstanceZoneInfo, a.OnZoneInfo);
            server.Register(GameMsgType.MSG_C2S_RequestZoneStageInfo, a.OnStageInfo);
            server.Register(GameMsgType.MSG_C2S_RequestMagicArrayConfig, a.OnMagicArrayConfig);
            server.Register(GameMsgType.MSG_C2S_RequestCallMagicArray, a.OnCallMagicArray);
            server.RoleEntered.Add(a.SendPuzzle);
            a.AttachStages();
            return a;
        }

        private static uint RoleID(Session session)
        {
            return session.m_Account != null && session.m_Account.m_Role != null ? session.m_Account.m_Role.m_nRoleID : 0;
        }

        private void OnGetBaseInfo(Session session, GameMsgType msgType, byte[] body)
        {
            Progress progress = ProgressOf(session);
            if (progress == null)
            {
                return;
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetLanternBaseInfoResult, w =>
            {
                w.PutUShort(progress.TotalStars);
                w.PutUShort(0);                 // star rewards
                w.PutString(string.Empty);
                w.PutString(string.Empty);
                w.PutUShort(0);
                w.PutUShort(0);
                w.PutBool(false);
                w.PutUShort(progress.m_nCrystals);  // crystals now / max
                w.PutUShort(MaxCrystal);
                w.PutFloat(0f);
                w.PutUShort(0);                 // help props
                w.PutString(string.Empty);
                w.PutString(string.Empty);
                w.PutBool(false);
                w.PutBool(false);
                w.PutUShort(0);                 // friend help chances
                w.PutUShort(0);                 // invalid friends
                w.PutUShort(0);                 // pieces
                w.PutUShort(0);                 // pictures
                w.PutUInt(0);
                w.PutUInt(0);
                w.PutUInt(0);
                w.PutUInt(0);
                w.PutBool(false);               // sweep
                w.PutUInt(0);
                w.PutUShort(0);
            }));
        }

        private void OnMainStageList(Session session, GameMsgType msgType, byte[] body)
        {
            Progress progress = ProgressOf(session);
            if (progress == null)
            {
                return;
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RequestMainStageListRes, w =>
            {
                w.PutUShort(0);
                WriteZones(w, progress);
            }));
        }

        /// <summary>
        /// The zones as LanternInstanceZoneBriefInfo reads them, open as far as the role has come.
        /// </summary>
        private static void WriteZones(NetWriteBuffer w, Progress progress)
        {
            w.PutUShort((ushort)ZoneCount);
            for (int z = 1; z <= ZoneCount; z++)
            {
                w.PutByte((byte)z);
                w.PutString("Zone " + z);
                w.PutString(string.Empty);
                w.PutString(string.Empty);
                w.PutInt(0);
                w.PutByte(0);
                w.PutFloat(0f);
                w.PutBool(progress.OpenStage((byte)z) > 0);
                w.PutBool(false);
            }
        }

        private void OnZoneInfo(Session session, GameMsgType msgType, byte[] body)
        {
            NetReadBuffer r = new NetReadBuffer(body);
            r.GetBool();
            byte zone = r.GetByte();
            if (zone < 1 || zone > ZoneCount)
            {
                zone = 1;
            }
            Progress progress = ProgressOf(session);
            if (progress == null)
            {
                return;
            }
            byte open = progress.OpenStage(zone);
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_SendInstanceZoneInfo, w =>
            {
                w.PutByte(zone);
                w.PutString("Zone " + zone);
                w.PutString(string.Empty);
                w.PutString(string.Empty);
                w.PutString(string.Empty);
                w.PutInt(0);
                w.PutByte(open);                // current stage
                w.PutUShort((ushort)StagesPerZone);
                for (int s = 1; s <= StagesPerZone; s++)
                {
                    w.PutByte((byte)s);
                    w.PutString("Stage " + zone + "-" + s);
                    w.PutBool(s == StagesPerZone);
                    w.PutBool(s <= open);
                    w.PutByte(progress.StarsOf(zone, (byte)s));
                    w.PutFloat(s * 100f);
                    w.PutFloat(0f);
                    w.PutBool(false);
                    w.PutUInt(0);
                    w.PutUInt(0);
                }
            }));
        }

        private void OnStageInfo(Session session, GameMsgType msgType, byte[] body)
        {
            NetReadBuffer r = new NetReadBuffer(body);
            r.GetBool();
            byte zone = r.GetByte();
            byte stage = r.GetByte();
            Progress progress = ProgressOf(session);
            if (progress == null)
            {
                return;
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_SendZoneStageInfo, w =>
            {
                w.PutByte(stage);
                w.PutBool(stage == StagesPerZone);
                w.PutByte(progress.StarsOf(zone, stage));
                w.PutShort((short)CrystalsPerStage);
                w.PutByte(StageScene);
                w.PutUShort((ushort)StageSong);
                w.PutString("Song " + StageSong);
                w.PutByte((byte)StageMode);
                w.PutByte((byte)StageLevel);
                w.PutUShort(1);
                w.PutUShort(1);
                w.PutString(TargetText(stage));
                w.PutUInt(0);                   // skip item
                w.PutUShort(0);
                w.PutUShort(0);                 // item rewards
                w.PutUShort(0);                 // piece rewards
            }));
        }

        private float FreeCallCD(uint roleID)
        {
            DateTime next;
            if (!m_NextFreeCall.TryGetValue(roleID, out next))
            {
                return 0f;
            }
            return (float)Math.Max(0.0, (next - DateTime.Now).TotalSeconds);
        }

        private void OnMagicArrayConfig(Session session, GameMsgType msgType, byte[] body)
        {
            float cd = FreeCallCD(RoleID(session));
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_SyncMagicArrayConfig, w =>
            {
                w.PutByte(3);                   // exchange paid with in-game money
                w.PutInt(100);
                w.PutUShort(1);
                w.PutUShort(MagicArrayIndex);
                w.PutUShort(0);                 // no call items
                w.PutByte(3);                   // MAMT_Money
                w.PutInt(1000);
                w.PutInt(9000);
                w.PutFloat(cd);
                w.PutBool(false);
            }));
        }

        private void OnCallMagicArray(Session session, GameMsgType msgType, byte[] body)
        {
            GameMsg_C2S_RequestCallMagicArray req = new GameMsg_C2S_RequestCallMagicArray();
            NetReadBuffer r = new NetReadBuffer(body);
            req.m_nIndex = r.GetUShort();
            req.m_nCallType = r.GetByte();
            uint roleID = RoleID(session);
            bool free = req.m_nCallType == 0 && FreeCallCD(roleID) <= 0f;
            if (free)
            {
                m_NextFreeCall[roleID] = DateTime.Now.AddSeconds(FreeCallSeconds);
            }
            uint item = MagicArrayRewards[m_Random.Next(MagicArrayRewards.Length)];
            float cd = FreeCallCD(roleID);
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RequestCallMagicArrayRes, w =>
            {
                w.PutByte(free ? (byte)0 : CallRefused);
                w.PutUShort(req.m_nIndex);
                w.PutFloat(cd);
                w.PutUInt(0);
                w.PutInt(0);
                w.PutUShort(free ? (ushort)1 : (ushort)0);
                if (free)
                {
                    w.PutBool(false);
                    w.PutByte(1);
                    w.PutUInt(item);
                    w.PutUShort(1);
                    w.PutInt(0);
                }
            }));
        }

        private void SendPuzzle(Session session, Account account)
        {
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_SyncPuzzleData, w =>
            {
                w.PutString("Puzzle");
                w.PutString("Fill the pieces to win the reward.");
                w.PutUShort(1);
                w.PutInt(1);
                w.PutString("Puzzle 1");
                w.PutString(string.Empty);
                PutItem(w, 10001, 1);
                PutItem(w, 10002, 1);
                w.PutInt(0);                    // not completed
                w.PutUShort((ushort)PuzzlePieces);
                for (int i = 0; i < PuzzlePieces; i++)
                {
                    w.PutByte(0x30);
                }
                w.PutUShort(1);
                PutItem(w, 10003, 1);
                w.PutInt(500);
            }));
        }

        private static void PutItem(NetWriteBuffer w, uint id, ushort count)
        {
            w.PutUInt(id);
            w.PutUShort(count);
            w.PutInt(0);
        }
    }
}
