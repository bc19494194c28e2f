/*
 * Checks room and match logic with no server behind it. A create-room reply is built by encoding a
 * RoomWholeInfo into a byte buffer and decoding it again; it is fed to the static RoomData, and
 * the tests then check positions, host, leaving and entering. Other tests push time offsets
 * through the mark counters (drum, traditional, audition and rhythm) and check each rank, mark and
 * combo. BeatProbeMatch runs a stage file on CMatchBase's time line, one EngineLoop frame at a
 * time, and records when each beat fires; RoomData then takes the end-of-room marks. Every test
 * that reads RoomData first loads a fresh room with Serialize.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Network.Room;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// A match of the rhythm stage that only marks when each beat comes: it runs CMatchBase's
    /// time line with the stage read by CRhythmStageInfo.
    /// </summary>
    public class BeatProbeMatch : CMatchBase
    {
        /// <summary>
        /// Returned as StageInfo; OnMatchPrepare reads its offset, round time, rounds and match
        /// time to lay out the time line.
        /// </summary>
        public CRhythmStageInfo Stage = new CRhythmStageInfo();
        /// <summary>
        /// One CurrentTime per OnBeat call, in firing order; the match test compares these with the
        /// stage's ball times.
        /// </summary>
        public List<float> BeatTimes = new List<float>();

        public override CMatchStageInfo StageInfo
        {
            get { return Stage; }
        }

        /// <summary>
        /// Each round is split into equal slots, one per ball, and the clock starts at mOffset.
        /// Example: a round time of 4 s with four balls gives 1 s slots, so from an offset of 2 s
        /// the balls sit at 2, 3, 4 and 5 s. A beat event is added only for a valid ball, but every
        /// ball moves the clock on by one slot.
        /// </summary>
        private void OnMatchPrepare(bool isDancer)
        {
            m_bIsDancer = isDancer;
            float time = Stage.mOffset;
            foreach (CRhythmRoundInfo round in Stage.RoundInfoList)
            {
                // A round with no balls would divide by zero here, but then the loop below never
                // runs and the value goes unused.
                float slot = Stage.RoundTime / round.BallList.Count;
                foreach (RhythmBallType ball in round.BallList)
                {
                    if (ball.IsValid())
                    {
                        TimeLineElement tle = new TimeLineElement();
                        tle.m_functionName = "OnBeat";
                        tle.m_Time = time;
                        AddEvent(tle);
                    }
                    // Runs for invalid balls too, so an empty slot still pushes the later beats
                    // back.
                    time += slot;
                }
            }
            // After the beats come the match end at the stage's match time and the Ready countdown
            // one round time before the offset; the sort then puts all of them in time order.
            AddMatchEnd(Stage.mMatchTime);
            AddCountDown(Stage.mOffset - Stage.RoundTime, MatchCountDown.Ready);
            SortEvent();
        }

        private void OnMatchBegin()
        {
            mMatchOpen = true;
        }

        /// <summary>
        /// Named by m_functionName in OnMatchPrepare. The time recorded is the frame's CurrentTime,
        /// which can be slightly past the event's time, so the test allows 0.1 s.
        /// </summary>
        private void OnBeat(TimeLineElement tle)
        {
            BeatTimes.Add(CurrentTime);
        }
    }

    [Collection("Engine")]
    public class RoomMatchTests
    {
        /// <summary>
        /// Climbs from the test binary's folder until it finds a folder holding Game.sln. If none
        /// is found, dir ends up null and the assert fails before any path is built.
        /// </summary>
        private static string StagePath(string name)
        {
            DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "Game.sln")))
            {
                dir = dir.Parent;
            }
            Assert.NotNull(dir);
            return Path.Combine(dir.FullName, "StreamingAssets", "Stage", name);
        }

        /// <summary>
        /// Odd ids are boys: 1001 and 1003 are boys, 1002 is a girl. The host starts Ready and
        /// everyone else starts Wait.
        /// </summary>
        private static RoomPlayerInfo Player(uint id, string name, RoleRoomType type, byte pos, bool host)
        {
            RoomPlayerInfo info = new RoomPlayerInfo();
            info.m_nRoleID = id;
            info.m_strRoleName = name;
            info.m_bIsBoy = id % 2 == 1;
            info.m_nRoleType = (byte)type;
            info.m_nRolePos = pos;
            info.m_nRoleState = (byte)(host ? RoleRoomState.Ready : RoleRoomState.Wait);
            info.m_bIsHost = host;
            return info;
        }

        /// <summary>
        /// The server's create-room reply, as its bytes: room type, then the whole room.
        /// </summary>
        private static GameMsg_S2C_NewCreateRoomSuc ServerRoomMessage()
        {
            RoomWholeInfo room = new RoomWholeInfo();
            room.m_nRoomID = 17;
            room.m_strRoomName = "Dance Hall";
            room.m_nRoomType = (byte)CreateRoomType.Normal;
            room.m_nMusic = 102;
            room.m_nMode = (byte)SongMode.Rhythm;
            room.m_nLevel = (byte)SongLevel.Easy;
            // Dancer position 3 is closed. Position 1 keeps its default, which RoomData later
            // reports as Open.
            room.m_szPosDancer[3] = (byte)RoomPosState.Close;
            room.m_lstDancer.Add(Player(1001, "Ann", RoleRoomType.Dancer, 0, true));
            room.m_lstDancer.Add(Player(1002, "Bob", RoleRoomType.Dancer, 2, false));
            room.m_lstAudience.Add(Player(1003, "Cid", RoleRoomType.Audience, 1, false));

            // The room type byte goes first, then the encoded room, so doDecode reads the same
            // bytes a real reply would carry.
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutByte((byte)CreateRoomType.Normal);
            room.doEncode(body);

            GameMsg_S2C_NewCreateRoomSuc msg = new GameMsg_S2C_NewCreateRoomSuc();
            // A failed decode fails the test here, before any RoomData state is touched.
            Assert.True(msg.doDecode(new NetReadBuffer(body.ToArray())));
            return msg;
        }

        [Fact]
        public void RoomFromServerMessageListsPlayersAtPositionsAndHost()
        {
            RoomData.Serialize(ServerRoomMessage().m_RoomInfo);

            Assert.Equal(17u, RoomData.RoomID);
            Assert.Equal("Dance Hall", RoomData.RoomName);
            Assert.Equal(CreateRoomType.Normal, RoomData.RoomType);
            Assert.Equal(SongMode.Rhythm, RoomData.ChoosedSongMode);
            Assert.Equal(2, RoomData.DancerCount());
            Assert.Equal(1, RoomData.AudienceCount());
            Assert.Equal("Ann", RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, 0).RoleName);
            // Ann is at 0 and Bob at 2, so dancer position 1 holds nobody.
            Assert.Null(RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, 1));
            Assert.Equal(1002u, RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, 2).RoleID);
            Assert.Equal("Cid", RoomData.GetPlayerInfoByPos(RoleRoomType.Audience, 1).RoleName);
            Assert.Equal(RoleRoomType.Audience, RoomData.GetPlayerInfoByID(RoleRoomType.Audience, 1003).RoleType);
            Assert.Equal(RoomPosState.Close, RoomData.GetRoomPosState(RoleRoomType.Dancer, 3));
            Assert.Equal(RoomPosState.Open, RoomData.GetRoomPosState(RoleRoomType.Dancer, 1));
            Assert.Equal(1001u, RoomData.HostRoomPlayer.RoleID);
            Assert.False(RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, 2).IsHost);
        }

        [Fact]
        public void PlayerLeavingFreesThePosition()
        {
            RoomData.Serialize(ServerRoomMessage().m_RoomInfo);

            // The host at dancer position 0 leaves; the server names the dancer at 2 the new host.
            NetWriteBuffer body = new NetWriteBuffer();
            // Fields in the order GameMsg_S2C_QuitPlayer decodes them: quit type, then the
            // leaver's role type and position, then the new host's role type, position and state,
            // then the room password, left empty.
            body.PutByte((byte)RoomQuitType.Active);
            body.PutByte((byte)RoleRoomType.Dancer);
            body.PutByte(0);
            body.PutByte((byte)RoleRoomType.Dancer);
            body.PutByte(2);
            body.PutByte((byte)RoleRoomState.Ready);
            body.PutString(string.Empty);
            GameMsg_S2C_QuitPlayer quit = new GameMsg_S2C_QuitPlayer();
            Assert.True(quit.doDecode(new NetReadBuffer(body.ToArray())));

            // The leaver is removed first, then the host is moved to dancer 2, the same order the
            // fields arrive in.
            RoomData.QuitPlayer((RoleRoomType)quit.m_nRoleRoomType, quit.m_nRoleRoomPos);
            RoomData.ReassignHost((RoleRoomType)quit.m_nHostRoomType, quit.m_nHostRoomPos,
                (RoleRoomState)quit.m_nHostRoomState, quit.m_strRoomPwd);

            Assert.Null(RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, 0));
            Assert.Null(RoomData.GetPlayerByID(1001));
            Assert.Equal(1, RoomData.DancerCount());
            Assert.Equal(1002u, RoomData.HostRoomPlayer.RoleID);

            // The freed position takes the next player who enters.
            RoomData.EnterPlayer(Player(1004, "Dee", RoleRoomType.Dancer, 0, false));
            // Dee is placed at position 0, which Ann's leaving freed.
            Assert.Equal("Dee", RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, 0).RoleName);
            Assert.Equal(2, RoomData.DancerCount());
        }

        [Fact]
        public void DrumBeatAtEachRankAddsItsMarkAndCombo()
        {
            CTaiguBeatResult result = new CTaiguBeatResult();
            // The offsets below are given to the counter after this setup. Example: 0 gives
            // Perfect for 500, -50 gives Cool for 400, 100 gives Good for 300, and 125 gives Bad
            // for 250 and drops the combo back to 0.
            result.InitResult(130f);

            result.AddBeatCheck(0f);
            Assert.Equal((int)BeatResultRank.Perfect, result.LatestBeatRank.Value);
            Assert.Equal(500, result.LatestBeatMark.Value);
            Assert.Equal(1, result.ComnoCount.Value);

            result.AddBeatCheck(-50f);
            Assert.Equal((int)BeatResultRank.Cool, result.LatestBeatRank.Value);
            Assert.Equal(400, result.LatestBeatMark.Value);
            Assert.Equal(2, result.ComnoCount.Value);

            result.AddBeatCheck(100f);
            Assert.Equal((int)BeatResultRank.Good, result.LatestBeatRank.Value);
            Assert.Equal(300, result.LatestBeatMark.Value);
            Assert.Equal(3, result.ComnoCount.Value);

            result.AddBeatCheck(125f);
            Assert.Equal((int)BeatResultRank.Bad, result.LatestBeatRank.Value);
            Assert.Equal(250, result.LatestBeatMark.Value);
            Assert.Equal(0, result.ComnoCount.Value);

            // A miss scores 0 and keeps the combo at 0. The round mark is the sum of the four
            // scored beats, 1450, with five ranks recorded.
            result.AddBeatMiss();
            Assert.Equal((int)BeatResultRank.Miss, result.LatestBeatRank.Value);
            Assert.Equal(0, result.LatestBeatMark.Value);
            Assert.Equal(0, result.ComnoCount.Value);
            Assert.Equal(500 + 400 + 300 + 250, result.LatestRoundMark.Value);
            Assert.Equal(5, result.LatestRoundRank.Count);

            // From the tenth combo on, each Perfect earns 10 percent more.
            for (int i = 0; i < 9; ++i)
            {
                // The miss left the combo at 0, so these nine Perfects take it to 9 and each still
                // pays 500.
                result.AddBeatCheck(0f);
            }
            Assert.Equal(500, result.LatestBeatMark.Value);
            // The tenth Perfect brings the combo to 10 and pays 550.
            result.AddBeatCheck(0f);
            Assert.Equal(10, result.ComnoCount.Value);
            Assert.Equal(550, result.LatestBeatMark.Value);
        }

        /// <summary>
        /// Perfect rounds build the perfect streak and its bonus; a Cool round ends it and scores its plain mark
        /// (a traditional round, and an audition round alike).
        /// </summary>
        [Fact]
        public void CoolRoundEndsThePerfectStreak()
        {
            TranditionalResult tradition = new TranditionalResult();
            tradition.InitResult(13f);
            tradition.AddRoundCheck(0f, 1);
            tradition.AddRoundCheck(0f, 1);
            Assert.Equal(2, tradition.ContinuousPCount.Value);
            // An offset of 5 against the 13 given at setup is judged Cool: it scores 350 and
            // resets the streak of two Perfects.
            tradition.AddRoundCheck(5f, 1);
            Assert.Equal((int)BeatResultRank.Cool, tradition.LatestRoundRank.Value);
            Assert.Equal(0, tradition.ContinuousPCount.Value);
            Assert.Equal(350, tradition.LatestRoundMark.Value);

            AuditionResult audition = new AuditionResult();
            audition.InitResult(13f);
            audition.AddRoundCheck(0f, 1);
            audition.AddRoundCheck(5f, 1);
            Assert.Equal(0, audition.ContinuousPCount.Value);
            Assert.Equal(350, audition.LatestRoundMark.Value);
        }

        [Fact]
        public void RhythmBallJudgedByItsOperatorAddsMarkAndCombo()
        {
            List<CRhythmOverInfo> judged = new List<CRhythmOverInfo>();
            CRhythmOperator perfect = new CRhythmOperatorClick(null);
            perfect.callBackOperatorOver += judged.Add;
            // A press that the operator judges Perfect reports through callBackOperatorOver into
            // judged.
            perfect.DoOperator(RhythmOperatorType.Press, default(Touch), 2f, 0f, null);

            CRhythmOperator missed = new CRhythmOperatorClick(null);
            missed.callBackOperatorOver += judged.Add;
            // Checking one unit beyond the left edge of the check area reports the ball as a Miss
            // through the same callback.
            missed.CheckBallMiss(-CRhythmMode.CheckAreaLeft - 1f);

            Assert.Equal(2, judged.Count);
            Assert.Equal(BeatResultRank.Perfect, judged[0].m_ResultRank);
            Assert.Equal(BeatResultRank.Miss, judged[1].m_ResultRank);

            // The rhythm counter takes the operators' judgements in order. The Perfect adds 500
            // and a combo of 1; the Miss adds 0, so the round mark stays at 500.
            CRhythmResult result = new CRhythmResult();
            result.InitResult();
            result.AddBeatCheck(judged[0]);
            Assert.Equal(500, result.LatestBeatMark.Value);
            Assert.Equal(1, result.ComnoCount.Value);
            result.AddBeatCheck(judged[1]);
            Assert.Equal(0, result.LatestBeatMark.Value);
            Assert.Equal(500, result.LatestRoundMark.Value);
        }

        [Fact]
        public void MatchEndsAfterItsLastBeatAndReportsTheResult()
        {
            // Reset at the start and again in finally, so this test both starts from a fresh
            // engine loop and leaves one behind, even when an assert fails.
            EngineLoop.Reset();
            try
            {
                RoomData.Serialize(ServerRoomMessage().m_RoomInfo);
                byte[] stage = File.ReadAllBytes(StagePath("Rhythm.txt"));
                // Loads the stage bytes for song 102, rhythm mode, easy level into the room that
                // Serialize just set up.
                RoomData.PrepareRoom(false, 1, 102, SongMode.Rhythm, SongLevel.Easy, "key", stage);

                GameObject go = new GameObject("Match");
                BeatProbeMatch match = go.AddComponent<BeatProbeMatch>();
                // InitMatch runs as a coroutine, so it only moves forward as RunFrame steps the
                // loop below.
                match.StartCoroutine(match.InitMatch());

                int frames = 0;
                // The 2000-frame cap turns a match that never ends into a failed assert instead of
                // an endless loop.
                while (!match.IsEnd && frames < 2000)
                {
                    EngineLoop.RunFrame();
                    ++frames;
                }

                // The stage has five balls, at 2, 4, 5, 6 and 8 s; the match ends at 12 s.
                Assert.True(match.IsEnd);
                Assert.False(match.IsStart);
                // Once the end event has fired, no events are left and the match reports free
                // time.
                Assert.True(match.InFreeTime());
                Assert.Equal(0, match.PendingEventCount);
                Assert.Equal(5, match.BeatTimes.Count);
                float[] expected = { 2f, 4f, 5f, 6f, 8f };
                for (int i = 0; i < expected.Length; ++i)
                {
                    Assert.InRange(match.BeatTimes[i], expected[i], expected[i] + 0.1f);
                }
                Assert.InRange(match.CurrentTime, 12f, 12.1f);

                // The server's end of room gives each dancer's result.
                RoomData.SyncState(RoleRoomType.Dancer, RoleRoomState.End);
                // Each array has one slot per dancer position: slots 0 and 2 hold Ann's and Bob's
                // values, and slots 1 and 3 are empty. Ann's 2 in the first array and 1200 in the
                // third come back as her place and mark.
                RoomData.SyncMark(RoleRoomType.Dancer, new byte[] { 2, 0, 1, 0 }, new byte[] { 3, 0, 5, 0 },
                    new uint[] { 1200, 0, 2500, 0 }, new uint[] { 10, 0, 20, 0 }, new int[] { 1, 0, 5, 0 },
                    new int[] { 2, 0, 0, 0 }, new int[] { 1, 0, 0, 0 }, new int[] { 0, 0, 0, 0 },
                    new int[] { 1, 0, 0, 0 }, new int[] { 0, 0, 5, 0 });
                // Closes the room's match; after this HasInMatch reads false.
                RoomData.RoomEnd();

                List<RoomPlayer> dancers = RoomData.GetRoomDancers();
                Assert.Equal(2, dancers.Count);
                Assert.Equal(2u, dancers[0].MarkInfo.Place);
                Assert.Equal(1200u, dancers[0].MarkInfo.Mark);
                Assert.Equal(RoomDanceGrade.S, dancers[1].MarkInfo.Grade);
                Assert.Equal(5, dancers[1].MarkInfo.Perfect);
                Assert.Equal(RoleRoomState.End, dancers[1].RoleState);
                Assert.False(RoomData.HasInMatch);
            }
            finally
            {
                EngineLoop.Reset();
            }
        }
    }
}
