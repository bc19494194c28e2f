// Stand-in for the game server's lantern festival (base info, zones, stages).
using System;
using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;

namespace GameServer
{
    /// <summary>
    /// Lantern: a fixed map of zones with stages, the first stage of zone 1 open, and a crystal
    /// count per role.
    /// </summary>
    public class LanternAnswers
    {
        public const int ZoneCount = 2;
        public const int StagesPerZone = 5;
        public const ushort MaxCrystal = 30;

        public static LanternAnswers Attach(GameServer server)
        {
            LanternAnswers a = new LanternAnswers();
            server.Register(GameMsgType.MSG_C2S_GetLanternBaseInfo, a.OnGetBaseInfo);
            server.Register(GameMsgType.MSG_C2S_EnterLanternSingleGame, (s, t, b) => { });
            server.Register(GameMsgType.MSG_C2S_RequestMainStageList, a.OnMainStageList);
            server.Register(GameMsgType.MSG_C2S_RequestInstanceZoneInfo, a.OnZoneInfo);
            server.Register(GameMsgType.MSG_C2S_RequestZoneStageInfo, a.OnStageInfo);
            return a;
        }

        private void OnGetBaseInfo(Session session, GameMsgType msgType, byte[] body)
        {
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetLanternBaseInfoResult, w =>
            {
                w.PutUShort(0);                 // stars
                w.PutUShort(0);                 // star rewards
                w.PutString(string.Empty);
                w.PutString(string.Empty);
                w.PutUShort(0);
                w.PutUShort(0);
                w.PutBool(false);
                w.PutUShort(MaxCrystal);        // crystals now / max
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
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RequestMainStageListRes, w =>
            {
                w.PutUShort(0);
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
                    w.PutBool(z == 1);
                    w.PutBool(false);
                }
            }));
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
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_SendInstanceZoneInfo, w =>
            {
                w.PutByte(zone);
                w.PutString("Zone " + zone);
                w.PutString(string.Empty);
                w.PutString(string.Empty);
                w.PutString(string.Empty);
                w.PutInt(0);
                w.PutByte(1);                   // current stage
                w.PutUShort((ushort)StagesPerZone);
                for (int s = 1; s <= StagesPerZone; s++)
                {
                    w.PutByte((byte)s);
                    w.PutString("Stage " + zone + "-" + s);
                    w.PutBool(s == StagesPerZone);
                    w.PutBool(zone == 1 && s == 1);
                    w.PutByte(0);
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
            r.GetByte();
            byte stage = r.GetByte();
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_SendZoneStageInfo, w =>
            {
                w.PutByte(stage);
                w.PutBool(stage == StagesPerZone);
                w.PutByte(0);                   // stars gained
                w.PutShort(5);                  // crystals needed
                w.PutByte(1);                   // scene
                w.PutUShort(102);               // song
                w.PutString("Song 102");
                w.PutByte(1);                   // mode
                w.PutByte(1);                   // level
                w.PutUShort(1);
                w.PutUShort(1);
                w.PutString("Finish the song");
                w.PutUInt(0);                   // skip item
                w.PutUShort(0);
                w.PutUShort(0);                 // item rewards
                w.PutUShort(0);                 // piece rewards
            }));
        }
    }
}
