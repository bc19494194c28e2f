// Stand-in for the game server's lantern festival (base info, zones, stages).
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;

namespace GameServer
{
    /// <summary>
    /// Lantern: a fixed map of zones with stages, the first stage of zone 1 open, a crystal count
    /// per role and the lantern pieces, exchanged for their reward; stages, the shop and the crystal
    /// trade are in LanternAnswers.Stages.cs.
    /// </summary>
    public partial class LanternAnswers
    {
        public const int ZoneCount = 2;
        public const int StagesPerZone = 5;
        public const ushort MaxCrystal = 30;

        public static LanternAnswers Attach(GameServer server, RoomAnswers rooms, ItemAnswers items, MallAnswers mall, FriendAnswers friends)
        {
            LanternAnswers a = new LanternAnswers(server, rooms, items, mall, friends);
            server.Register(GameMsgType.MSG_C2S_GetLanternBaseInfo, a.OnGetBaseInfo);
            server.Register(GameMsgType.MSG_C2S_RequestMainStageList, a.OnMainStageList);
            server.Register(GameMsgType.MSG_C2S_RequestInstanceZoneInfo, a.OnZoneInfo);
            server.Register(GameMsgType.MSG_C2S_RequestZoneStageInfo, a.OnStageInfo);
            server.Register(GameMsgType.MSG_C2S_ExchangePieceReward, a.OnExchangePiece);
            a.AttachStages();
            return a;
        }

        /// <summary>
        /// A lantern piece: a won stage gives its owner one (the stage's piece); the pieces it
        /// demands and its money are exchanged for its reward item.
        /// </summary>
        public class Piece
        {
            public uint m_nIndex;
            public string m_strName;
            public uint m_nDemanded;
            public Money_Type m_MoneyType;
            public int m_nMoney;
            public uint m_nRewardItem;
        }

        public static readonly Piece[] Pieces =
        {
            new Piece() { m_nIndex = 1, m_strName = "Lantern piece", m_nDemanded = 3, m_MoneyType = Money_Type.GoldCoin, m_nMoney = 100, m_nRewardItem = 50005 },
        };
        public const byte PieceShort = 1;
        public const byte PieceNoMoney = 2;

        private static void PutReward(NetWriteBuffer w, Piece piece)
        {
            w.PutUInt(piece.m_nRewardItem);
            w.PutUShort(1);
            w.PutInt(-1);
        }

        private static void PutStagePiece(NetWriteBuffer w)
        {
            w.PutUInt(Pieces[0].m_nIndex);
            w.PutUInt(1);
            w.PutString(Pieces[0].m_strName);
            w.PutString(string.Empty);
        }

        /// <summary>
        /// The piece's index: its pieces and its gold taken, its reward in the bag.
        /// </summary>
        private void OnExchangePiece(Session session, GameMsgType msgType, byte[] body)
        {
            NetReadBuffer r = new NetReadBuffer(body);
            uint index = r.GetUInt();
            Progress progress = ProgressOf(session);
            Piece piece = Array.Find(Pieces, p => p.m_nIndex == index);
            if (r.ReadError || progress == null || piece == null)
            {
                return;
            }
            uint count;
            progress.m_Pieces.TryGetValue(index, out count);
            byte error = count < piece.m_nDemanded ? PieceShort
                : !m_Mall.Pay(session, piece.m_nMoney) ? PieceNoMoney : (byte)0;
            if (error != 0)
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_ExchangePieceRewardFail, w => w.PutByte(error)));
                return;
            }
            progress.m_Pieces[index] = count - piece.m_nDemanded;
            PrideLor.Client.Data.Item.CItemInfo info = m_Items.GetInfo(piece.m_nRewardItem);
            ushort place = m_Items.AddItem(session.m_Account.m_Role, info, 1);
            m_Items.SendPlace(session, (ushort)PrideLor.Client.Network.Item.CItemBase.GetColumn(info), place);
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_ExchangePieceRewardSuc, w =>
            {
                w.PutUInt(index);
                w.PutUInt(progress.m_Pieces[index]);
                w.PutUShort(1);
                PutReward(w, piece);
            }));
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
                w.PutUShort((ushort)Pieces.Length);
                foreach (Piece piece in Pieces)
                {
                    uint count;
                    progress.m_Pieces.TryGetValue(piece.m_nIndex, out count);
                    w.PutUInt(piece.m_nIndex);
                    w.PutString(piece.m_strName);
                    w.PutString(string.Empty);
                    w.PutString(string.Empty);
                    w.PutUInt(piece.m_nDemanded);
                    w.PutUInt(count);
                    w.PutByte((byte)piece.m_MoneyType);
                    w.PutInt(piece.m_nMoney);
                    w.PutUShort(1);
                    PutReward(w, piece);
                }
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
            w.PutUShort(ZoneCount);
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
                w.PutUShort(StagesPerZone);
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
                w.PutUShort(1);                 // piece rewards: the stage's piece
                PutStagePiece(w);
            }));
        }
    }
}
