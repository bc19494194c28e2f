using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Room;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("Engine")]
    public class MatchJobTests : IClassFixture<WorldFixture>
    {
        private readonly WorldFixture m_World;

        public MatchJobTests(WorldFixture world)
        {
            m_World = world;
            // An earlier test that failed halfway may have left the role elsewhere: this one starts in the world again.
            m_World.EnterAgainUnless(() => !RoomData.HasInMatch && (UIMgr.IsUIShowing(UIFlag.ui_world) || UIMgr.IsUIShowing(UIFlag.ui_room) || UIMgr.IsUIShowing(UIFlag.ui_score)));
        }

        /// <summary>
        /// From the world (or the result of an earlier match, back in its room): a new normal room from the lobby, the mode's
        /// music chosen on the music screen and the room's start button; then each frame of the match goes
        /// to play until the result screen shows.
        /// </summary>
        private static void PlayToResult(SongMode mode, Action<CMatchBase> play)
        {
            if (UIMgr.IsUIShowing(UIFlag.ui_score))
            {
                MatchResultUI_Control result = (MatchResultUI_Control)UIMgr.GetUIWnd(UIFlag.ui_score);
                Job.Click(result, "OnBackClick", result.gameObject);
                Job.Shown<RoomUI_Control>(UIFlag.ui_room, 900);
            }
            if (!UIMgr.IsUIShowing(UIFlag.ui_room))
            {
                CreateRoom();
            }
            Job.Click(Job.Shown<RoomUI_Control>(UIFlag.ui_room), "OnClickSetBtn");
            MusicChooseUI_Control music = Job.Shown<MusicChooseUI_Control>(UIFlag.ui_musicchoose);
            music.mTempSong = 102;
            music.mTempMode = mode;
            Job.Click(music, "OnChooseNormal", true);
            Job.Click(music, "OnClickConfirmBtn");
            Assert.True(Job.RunUntil(() => RoomData.ChoosedSongMode == mode && !UIMgr.IsUIShowing(UIFlag.ui_musicchoose)));
            RoomUI_Control room = (RoomUI_Control)UIMgr.GetUIWnd(UIFlag.ui_room);
            Job.Click((RoomUI_StartAreaControl)Job.Field(room, "m_StartArea"), "OnClickStartBtn");
            UIFlag flag = UIMgr.GetMatchFlag(mode);
            Assert.True(Job.RunUntil(() => UIMgr.IsUIShowing(flag), 900), flag + " did not show");
            CMatchBase match = UIMgr.GetUIWnd(flag).GetComponentInChildren<CMatchBase>(true);
            Assert.True(Job.RunUntil(() =>
            {
                play(match);
                return UIMgr.IsUIShowing(UIFlag.ui_score);
            }, 1200), "no result");
        }

        /// <summary>
        /// A new normal room from the world's hall, its lobby's create dialog.
        /// </summary>
        private static void CreateRoom()
        {
            Job.Click(UnityEngine.Object.FindObjectOfType<WorldScene>(), "OnHallClick");
            LobbyUI_Ctrl lobby = Job.Shown<LobbyUI_Ctrl>(UIFlag.ui_lobby);
            Job.Click(lobby, "OnCheckNormalRoom", true);
            Job.Click(lobby, "OnCreateBtnClick");
            LobbyUI_DCreateRoom create = (LobbyUI_DCreateRoom)Job.Field(lobby, "m_CreateRoomUI");
            ((UIInput)Job.Field(create, "m_RoomName")).text = "Match room";
            Job.Click(create, "OnConfirmClick");
        }

        /// <summary>
        /// Back to the world from the result of an earlier match or its room, through the lobby.
        /// </summary>
        private static void BackToTheWorld()
        {
            if (UIMgr.IsUIShowing(UIFlag.ui_score))
            {
                MatchResultUI_Control result = (MatchResultUI_Control)UIMgr.GetUIWnd(UIFlag.ui_score);
                Job.Click(result, "OnBackClick", result.gameObject);
                Job.Shown<RoomUI_Control>(UIFlag.ui_room, 900);
            }
            if (UIMgr.IsUIShowing(UIFlag.ui_room))
            {
                Job.Click(UIMgr.GetUIWnd(UIFlag.ui_room), "ClickLobbyBtn");
                Job.Click(Job.Shown<LobbyUI_Ctrl>(UIFlag.ui_lobby, 900), "ClickWorldBtn");
            }
            Job.Shown<WorldUI_Control>(UIFlag.ui_world, 900);
        }

        /// <summary>
        /// A taigu room from the lobby: the drum pad of each ball pressed as it crosses the check point, every ball
        /// judged Perfect into combos and round marks; the result screen shows the place and grade the
        /// server computed from them.
        /// </summary>
        [Fact]
        public void TaiguRoomPlaysItsBallsToTheResult()
        {
            List<BeatResultRank> ranks = new List<BeatResultRank>();
            PlayToResult(SongMode.Taiko, match =>
            {
                Queue<TaiguDrumBall> balls = (Queue<TaiguDrumBall>)Job.Field(match, "mUsingBalls");
                Transform check = (Transform)Job.Field(match, "m_CheckPos");
                if (balls.Count > 0 && balls.Peek().transform.position.x >= check.position.x - 0.02f)
                {
                    TaiguBallType ball = balls.Peek().BallType;
                    string pad = ball == TaiguBallType.Red ? "Drums/Left" : ball == TaiguBallType.Blue ? "Drums/Right" : "Drums/Both";
                    Job.Click(UIMgr.GetUIWnd(UIFlag.ui_taigu).transform.Find(pad), "OnPress", true);
                    ranks.Add((BeatResultRank)((CTaiguBeatResult)Job.Field(match, "mBeatResult")).LatestBeatRank.Value);
                }
            });
            Assert.Equal(new[] { BeatResultRank.Perfect, BeatResultRank.Perfect, BeatResultRank.Perfect, BeatResultRank.Perfect, BeatResultRank.Perfect, BeatResultRank.Perfect }, ranks);
            Assert.Equal(SongMode.Taiko, RoomData.PlaySongMode);
            Assert.Equal(3000u, RoomData.Me.MarkInfo.Mark);
            Assert.Equal(1u, RoomData.Me.MarkInfo.Place);
            Assert.Equal(RoomDanceGrade.SS, RoomData.Me.MarkInfo.Grade);
            Assert.Equal(6, RoomData.Me.MarkInfo.Perfect);
        }

        /// <summary>
        /// An audition room from the lobby: Space beaten as the marker crosses the check line, but without the
        /// round's keys entered first; each round is judged a miss and no combo builds up.
        /// </summary>
        [Fact]
        public void AuditionSpaceBeatenWithoutTheRoundsKeysIsAMiss()
        {
            List<BeatResultRank> ranks = new List<BeatResultRank>();
            PlayToResult(SongMode.Audition, match =>
            {
                AuditionAnimation ani = (AuditionAnimation)Job.Field(match, "m_Animation");
                Transform line = (Transform)Job.Field(ani, "m_TimeLine");
                Transform check = (Transform)Job.Field(ani, "m_CheckLine");
                if ((bool)Job.Field(ani, "mRoundOpen") && line.position.x >= check.position.x)
                {
                    ani.OnDrumDown(AuditionBeatType.Space);
                    AuditionResult result = (AuditionResult)Job.Field(ani, "mResult");
                    ranks.Add((BeatResultRank)result.LatestRoundRank.Value);
                    Assert.Equal(0, result.ContinuousPCount.Value);
                }
            });
            Assert.Equal(new[] { BeatResultRank.Miss, BeatResultRank.Miss, BeatResultRank.Miss, BeatResultRank.Miss }, ranks);
        }

        /// <summary>
        /// Two roles in a room of the stand-in server report their rounds' marks and beat ranks: places
        /// follow the marks and grades the ranks (all Perfect SS, mostly Perfect and Cool S, mostly Miss D).
        /// </summary>
        [Fact]
        public void ServerPlacesAndGradesTheDancersByTheirReportedMarks()
        {
            using (SecondClient host = new SecondClient("gh" + Environment.TickCount, "GradeHost"))
            using (SecondClient guest = new SecondClient("gg" + Environment.TickCount, "GradeGuest"))
            {
                host.Send(new GameMsg_C2S_NewCreateRoom() { m_StrRoomName = "Grades", m_StrRoomPwd = string.Empty, m_nRoomType = (byte)CreateRoomType.Normal });
                uint roomID = host.WaitFor<GameMsg_S2C_NewCreateRoomSuc>(GameMsgType.MSG_S2C_NewCreateRoomSuc).m_RoomInfo.m_nRoomID;
                guest.Send(new GameMsg_C2S_NewTryEnterRoom() { m_nRoleRoomType = (byte)RoleRoomType.Dancer, m_nRoomID = roomID, m_nRoomType = (byte)CreateRoomType.Normal });
                host.WaitFor<GameMsgBase>(GameMsgType.MSG_S2C_EnterPlayer);
                for (int round = 0; round < 2; ++round)
                {
                    host.Send(new GameMsg_C2S_StartRoom());
                    host.WaitFor<GameMsgBase>(GameMsgType.MSG_S2C_StartRoomSuc);
                    byte[] hostRanks = round == 0 ? new byte[] { 5, 5, 4, 5 } : new byte[] { 5, 5, 5, 5 };
                    host.Send(new GameMsg_C2S_ReportRoundMark() { m_nRound = 1, m_nMark = 1900, m_lstRoundRank = new List<byte>(hostRanks) });
                    guest.Send(new GameMsg_C2S_ReportRoundMark() { m_nRound = 1, m_nMark = 300, m_lstRoundRank = { 1, 1, 3 } });
                    guest.WaitFor<GameMsgBase>(GameMsgType.MSG_S2C_SyncRoundMark);
                    host.WaitFor<GameMsgBase>(GameMsgType.MSG_S2C_SyncRoundMark);
                    host.Send(new GameMsg_C2S_EndRoom());
                    guest.Send(new GameMsg_C2S_EndRoom());
                    GameMsg_S2C_EndRoomSuc end = guest.WaitFor<GameMsg_S2C_EndRoomSuc>(GameMsgType.MSG_S2C_EndRoomSuc);
                    Assert.Equal(new byte[] { 1, 2, 0, 0 }, end.m_szDancerPlace);
                    Assert.Equal(round == 0 ? RoomDanceGrade.S : RoomDanceGrade.SS, (RoomDanceGrade)end.m_szDancerGrade[0]);
                    Assert.Equal(RoomDanceGrade.D, (RoomDanceGrade)end.m_szDancerGrade[1]);
                    Assert.Equal(new uint[] { 1900, 300, 0, 0 }, end.m_szDancerMark);
                    Assert.Equal(2, end.m_szDancerMiss[1]);
                }
            }
        }

        /// <summary>
        /// A drum beat's rank by its distance from the check point: Perfect up to 3/13 of the check area,
        /// Cool to 7/13, Good to 11/13, Bad to its edge, early or late alike; past the edge it is missed.
        /// </summary>
        [Fact]
        public void DrumBeatRanksChangeAtTheEdgesOfTheirWindows()
        {
            CTaiguBeatResult result = new CTaiguBeatResult();
            result.InitResult(13f);
            Assert.Equal(BeatResultRank.Perfect, result.RankOf(-3f));
            Assert.Equal(BeatResultRank.Cool, result.RankOf(3.1f));
            Assert.Equal(BeatResultRank.Cool, result.RankOf(-7f));
            Assert.Equal(BeatResultRank.Good, result.RankOf(7.1f));
            Assert.Equal(BeatResultRank.Good, result.RankOf(11f));
            Assert.Equal(BeatResultRank.Bad, result.RankOf(-11.1f));
            Assert.Equal(BeatResultRank.Bad, result.RankOf(13f));
            Assert.True(result.InCheckRange(-13f));
            Assert.False(result.InCheckRange(13.1f));
            Assert.Equal(BeatResultRank.Miss, result.RankOf(13.1f));
        }

        /// <summary>
        /// A traditional, audition, heart-beat or super osu room from the lobby played without a beat: its rounds pass
        /// to the end of the music and the result screen shows the server's results in place of the match
        /// (the heart-beat's dancer in the team the server made).
        /// </summary>
        [Theory]
        [InlineData(SongMode.Tradition)]
        [InlineData(SongMode.Audition)]
        [InlineData(SongMode.HeartBeat)]
        [InlineData(SongMode.SuperOsu)]
        public void MatchOfTheModePlaysToTheResult(SongMode mode)
        {
            PlayToResult(mode, match => { });
            Assert.False(UIMgr.IsUIShowing(UIMgr.GetMatchFlag(mode)));
            Assert.Equal(mode, RoomData.PlaySongMode);
            Assert.Equal(1u, RoomData.Me.MarkInfo.Place);
            if (mode == SongMode.HeartBeat)
            {
                Assert.Equal(HeartBeatTeam.LEFT, RoomData.Me.HBTeam);
            }
        }

        /// <summary>
        /// A super osu room played without a touch: every note times out as a Miss, none is
        /// reported Perfect.
        /// </summary>
        [Fact]
        public void SuperOsuNotesLeftUntouchedAreMissed()
        {
            PlayToResult(SongMode.SuperOsu, match => { });
            Assert.Equal(0, RoomData.Me.MarkInfo.Perfect);
            Assert.True(RoomData.Me.MarkInfo.Miss > 0, "no miss");
        }

        /// <summary>
        /// The osu guide from the settings' guide list, its guide music playing, through every line of the
        /// teacher to the world: the tap round's bubbles pressed and the slide round's bubbles swiped down.
        /// What the guide's graph (its operator hints) and the dancers' show-dance clips would call is called
        /// as they would (their editor assets and the guide dance's motion data are not in the repository).
        /// </summary>
        [Fact]
        public void OsuGuidePlaysThroughToTheWorld()
        {
            BackToTheWorld();
            Job.Click(UnityEngine.Object.FindObjectOfType<WorldUI_Control>(), "OnClick_GameSetting");
            AllSettingUI_Control setting = Job.Shown<AllSettingUI_Control>(UIFlag.ui_allgamesetting);
            Job.Click(setting, "OnViewGuid", true);
            ((UIViewGuide_Ctrl)Job.Field(setting, "m_ViewGuid")).ViewGuide(new ViewGuideInfo() { m_GuideType = ViewGuideType.Mode, m_Data = SongMode.Osu });
            GuideOsuUI_Control guide = Job.Shown<GuideOsuUI_Control>(UIFlag.ui_guideosu, 900);
            GuideOsuMatch match = (GuideOsuMatch)Job.Field(guide, "m_MatchControl");
            GuideOsuAnimation ani = (GuideOsuAnimation)Job.Field(match, "m_GuideAni");
            Assert.True(Job.RunUntil(() => ((AudioSource)Job.Field(match, "m_Audio")).isPlaying));
            List<byte> lines = new List<byte>();
            for (int step = 0; step < 40 && UIMgr.IsUIShowing(UIFlag.ui_guideosu); step++)
            {
                byte line = (byte)Job.Field(guide, "m_DescripIndex");
                lines.Add(line);
                Job.Click(guide, "OnClickNext");
                if (line == 1)
                {
                    Job.Click(match, "NpcFinishShowDance", new AnimationEvent());
                }
                else if (line == 6 || line == 9)
                {
                    Job.Click(guide, line == 6 ? "OnShowClickHand" : "OnShowSlideHand");
                    Job.Click(guide, "OnClickContinue");
                }
                else if (line == 7)
                {
                    foreach (GuideOsuClcikMono bubble in (GuideOsuClcikMono[])Job.Field(ani, "m_ClickBubble"))
                    {
                        Job.Click(bubble, "OnShowClickHand");
                        UICamera.Notify(bubble.gameObject, "OnPress", true);
                    }
                    Job.Click(match, "PlayerFinishShowDance", new AnimationEvent());
                }
                else if (line == 10)
                {
                    foreach (GuideOsuSlideMono bubble in (GuideOsuSlideMono[])Job.Field(ani, "m_SlideBubble"))
                    {
                        UICamera.GetTouch(0).pos = new Vector2(100f, 200f);
                        UICamera.Notify(bubble.gameObject, "OnPress", true);
                        UICamera.GetTouch(0).pos = new Vector2(100f, 100f);
                        UICamera.Notify(bubble.gameObject, "OnDrag", new Vector2(0f, -100f));
                    }
                    Job.Click(match, "PlayerFinishShowDance", new AnimationEvent());
                }
                Job.Frames(5);
            }
            Job.Shown<WorldUI_Control>(UIFlag.ui_world, 900);
            Assert.Equal(new byte[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14 }, lines);
            Assert.Null(CommonLogicData.NpcPlayer);
        }

        /// <summary>
        /// A new room's song is a song of the music table, kept as the music window opens; the host brings Super Osu
        /// to the window's dock, clicks a song row of the mode and confirms: the server answers with that song.
        /// </summary>
        [Fact]
        public void ASuperOsuSongChosenByItsRow()
        {
            BackToTheWorld();
            CreateRoom();
            Job.Click(Job.Shown<RoomUI_Control>(UIFlag.ui_room), "OnClickSetBtn");
            MusicChooseUI_Control music = Job.Shown<MusicChooseUI_Control>(UIFlag.ui_musicchoose);
            Assert.True(Job.RunUntil(() => music.ReadyShow), "the music window did not get ready");
            Assert.Equal(RoomData.ChoosedSongID, music.mTempSong);

            MusicChooseUI_ModeList modes = (MusicChooseUI_ModeList)Job.Field(music, "m_ModeList");
            UIDraggablePanel panel = (UIDraggablePanel)Job.Field(modes, "m_ParentPanel");
            Transform row = Array.Find(modes.GetComponentsInChildren<MusicChooseUI_ModeItem>(), r => r.Mode == SongMode.SuperOsu).transform;
            Vector3 move = panel.transform.parent.InverseTransformPoint(((Transform)Job.Field(modes, "m_Dock")).position) - panel.transform.parent.InverseTransformPoint(row.position);
            panel.Press(true);
            panel.Drag(new Vector2(move.x, move.y));
            panel.Press(false);
            Assert.True(Job.RunUntil(() => music.mTempMode == SongMode.SuperOsu), "Super Osu was not chosen");

            MusicChooseUI_SongItem song = null;
            Assert.True(Job.RunUntil(() => (song = Array.Find(music.GetComponentsInChildren<MusicChooseUI_SongItem>(), r => r.ID != 0)) != null), "no song row");
            Job.Click((UIButtonMessage)Job.Field(song, "m_MusicButton"), "OnClick");
            Job.Click(music, "OnClickConfirmBtn");
            Assert.True(Job.RunUntil(() => !UIMgr.IsUIShowing(UIFlag.ui_musicchoose)), "the music window did not close");
            Assert.Equal(SongMode.SuperOsu, RoomData.ChoosedSongMode);
            Assert.Equal(song.ID, RoomData.ChoosedSongID);
        }
    }
}
