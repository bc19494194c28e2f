using System;
using System.IO;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Data.Title;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.LevelUp;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.SwitchLine;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Network.Mall;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The own role's profile from the world of WorldFixture: the info card, the personal board's
    /// birthday, photo and title windows, and the server-kept options.
    /// </summary>
    [Collection("Engine")]
    public class ProfileJobTests : IClassFixture<WorldFixture>
    {
        private readonly WorldFixture m_World;

        public ProfileJobTests(WorldFixture world)
        {
            m_World = world;
            // An earlier test that failed halfway may have left the role elsewhere: this one starts in the world again.
            m_World.EnterAgainUnless(() => UIMgr.IsUIShowing(UIFlag.ui_world));
        }

        private static PlayerBase Me
        {
            get { return CommonLogicData.MainPlayer; }
        }

        /// <summary>
        /// The personal board opened with its show button, on its own page.
        /// </summary>
        private static PersonalBoard_PersonInfo OpenBoard()
        {
            PersonalBoard_BoardControl board = UnityEngine.Object.FindObjectOfType<PersonalBoard_BoardControl>();
            Job.Click(board, "OnClickShowBtn");
            Job.Frames(5);
            return UnityEngine.Object.FindObjectOfType<PersonalBoard_PersonInfo>();
        }

        /// <summary>
        /// The card of another role (as every screen's view button asks for it) shows its name and
        /// sign; the photo scan opens from it; the own card shows the own role.
        /// </summary>
        [Fact]
        public void InfoCardOfAnotherRoleAndOfSelf()
        {
            using (SecondClient other = new SecondClient("card" + Environment.TickCount, "Card" + Environment.TickCount % 100000))
            {
                MainLogic.RequestViewInfocard(other.Role.RoleID);
                InfocardUI_Control card = Job.Shown<InfocardUI_Control>(UIFlag.ui_infocard);
                PlayerCardInfo info = (PlayerCardInfo)Job.Field(card, "m_PlayerInfo");
                Assert.Equal(other.Role.RoleName, info.m_strName);
                Assert.Equal(other.Role.Level, info.m_nLev);

                InfocardUI_Infomation infomation = (InfocardUI_Infomation)Job.Field(card, "m_InfomationControl");
                Job.Click(infomation, "OnShowImageClickEvent");
                PhotoScanUI_Ctrl scan = Job.Shown<PhotoScanUI_Ctrl>(UIFlag.ui_photoscan);
                Assert.Equal(other.Role.RoleID, (uint)Job.Field(scan, "m_RoleId"));
                UIMgr.HideUI(UIFlag.ui_photoscan);
                UIMgr.HideUI(UIFlag.ui_infocard);
                Job.Frames(5);
            }

            MainLogic.RequestViewInfocard(Me.RoleAttr.RoleID);
            Assert.True(Job.RunUntil(() => UIMgr.IsUIShowing(UIFlag.ui_infocard)
                && ((PlayerCardInfo)Job.Field(UIMgr.GetUIWnd(UIFlag.ui_infocard), "m_PlayerInfo")).m_nRoleID == Me.RoleAttr.RoleID));
            UIMgr.HideUI(UIFlag.ui_infocard);
            Job.Frames(5);
        }

        /// <summary>
        /// A wish on another role's card: its send button asks the mall for the good (the waiting
        /// mark goes as it comes) and opens the gift window; sent, the gift is paid in gold and the
        /// wish leaves the card.
        /// </summary>
        [Fact]
        public void AWishOnAnotherRolesCardIsGiven()
        {
            using (SecondClient other = new SecondClient("wish" + Environment.TickCount, "Wish" + Environment.TickCount % 100000))
            {
                other.Send(new GameMsg_C2S_MallDesire() { nTypeID = 10801 });
                Assert.Equal(0, other.WaitFor<GameMsg_S2C_MallDesireResult>(GameMsgType.MSG_S2C_MALL_DESIRERESULT).nResult);
                MainLogic.RequestViewInfocard(other.Role.RoleID);
                InfocardUI_Control card = Job.Shown<InfocardUI_Control>(UIFlag.ui_infocard);
                Job.Click(card, "OnClickWishBtn");
                InfocardUI_WishItem wish = Array.Find(card.GetComponentsInChildren<InfocardUI_WishItem>(), i => (uint)Job.Field(i, "m_ItemID") == 10801);
                uint gold = Me.RoleAttr.Money;

                Job.Click(wish, "OnClickSendBtn");
                InfocardUI_SendWish send = (InfocardUI_SendWish)Job.Field(card, "m_SendWishControl");
                Assert.True(Job.RunUntil(() => send.gameObject.activeSelf && !((GameObject)Job.Field(UnityEngine.Object.FindObjectOfType<MsgWaitControl>(), "m_ShowArea")).activeSelf));
                Job.Click(send, "OnClickSendBtn");
                Assert.True(Job.RunUntil(() => Me.RoleAttr.Money == gold - 500 && ((PlayerCardInfo)Job.Field(card, "m_PlayerInfo")).m_ListDesire.Count == 0));
                TipsBoxControl.HideAllTipsBox();
                UIMgr.HideUI(UIFlag.ui_infocard);
                Job.Frames(5);
            }
        }

        /// <summary>
        /// The board's birthday button opens the window; the phone's date picker answers through
        /// the window's callbacks; confirmed, the server keeps the birthday and the board shows the
        /// new sign.
        /// </summary>
        [Fact]
        public void ChangeConstellation()
        {
            PersonalBoard_PersonInfo person = OpenBoard();
            Job.Click(person, "OnClickConstellationBtn");
            ChangeConstellationControl wnd = Job.Shown<ChangeConstellationControl>(UIFlag.ui_changeconstellation);
            Job.Click(wnd, "OnChangeConstellation");
            Job.Click(wnd, "GetAndroidMsgDay", "15");
            Job.Click(wnd, "GetAndroidMsgMonth", "8");
            Job.Click(wnd, "GetAndroidMsgYear", "1995");
            Job.Click(wnd, "OnSecondChangeConstellation");
            Job.Frames(5);
            Job.Click(UnityEngine.Object.FindObjectOfType<TipsBoxControl>(), "OnClickYes");

            Assert.True(Job.RunUntil(() => Me.RoleAttr.Birthday == "19950815"));
            Assert.Equal(6, Me.RoleAttr.Constellation);
            Assert.False(UIMgr.IsUIShowing(UIFlag.ui_changeconstellation));
        }

        /// <summary>
        /// The board's photo button opens the upload window; the album's picture is sent to the
        /// upload address; the photo scan fetches it back from the download address.
        /// </summary>
        [Fact]
        public void PhotoUploadAndFetch()
        {
            uint me = Me.RoleAttr.RoleID;
            PersonalBoard_PersonInfo person = OpenBoard();
            Job.Click(person, "OnClickChangePhoto");
            PhotoUploadUI_Ctrl upload = Job.Shown<PhotoUploadUI_Ctrl>(UIFlag.ui_photoupload);
            Job.Click(upload, "OnFromPhotoClickEvent");
            string big = CommonValue.ImageDir + me + "_" + (byte)PhotoType.Big + ".lwp";
            Assert.True(Job.RunUntil(() => File.Exists(big)));
            Job.Click(upload, "OnCloseBtnClickEvent");
            File.Delete(big);

            UIMgr.ShowUISync(UIFlag.ui_photoscan, me);
            Assert.True(Job.RunUntil(() => File.Exists(big)));
            UIMgr.HideUI(UIFlag.ui_photoscan);
            Job.Frames(5);
        }

        /// <summary>
        /// From the world a new normal room, rhythm music, the match played to its result, and the
        /// result screen's back button to the room.
        /// </summary>
        internal static void PlayMatchAndReturnToRoom()
        {
            Job.Click(UnityEngine.Object.FindObjectOfType<WorldScene>(), "OnHallClick");
            LobbyUI_Ctrl lobby = Job.Shown<LobbyUI_Ctrl>(UIFlag.ui_lobby);
            Job.Frames(30);
            Job.Click(lobby, "OnCheckNormalRoom", true);
            Job.Click(lobby, "OnCreateBtnClick");
            LobbyUI_DCreateRoom create = (LobbyUI_DCreateRoom)Job.Field(lobby, "m_CreateRoomUI");
            ((UIInput)Job.Field(create, "m_RoomName")).text = "Level room";
            Job.Click(create, "OnConfirmClick");
            RoomUI_Control room = Job.Shown<RoomUI_Control>(UIFlag.ui_room);
            Job.Frames(30);
            Job.Click(room, "OnClickSetBtn");
            MusicChooseUI_Control music = Job.Shown<MusicChooseUI_Control>(UIFlag.ui_musicchoose);
            Job.Frames(30);
            music.mTempSong = 102;
            music.mTempMode = SongMode.Rhythm;
            Job.Click(music, "OnChooseNormal", true);
            Job.Click(music, "OnClickConfirmBtn");
            Assert.True(Job.RunUntil(() => RoomData.ChoosedSongID == 102 && !UIMgr.IsUIShowing(UIFlag.ui_musicchoose)));
            Job.Frames(30);
            Job.Click((RoomUI_StartAreaControl)Job.Field(room, "m_StartArea"), "OnClickStartBtn");
            MatchResultUI_Control result = Job.Shown<MatchResultUI_Control>(UIFlag.ui_score, 3000);
            Job.Click(result, "OnBackClick", result.gameObject);
        }

        /// <summary>
        /// A new role's first finished match fills its level's bar: back in the world, the level's
        /// reward window shows and its bound M coins reach the role. The match also gives the title
        /// for finishing a dance: the board's title button opens the titles, and choosing that one
        /// makes it the shown title (the server confirms). (One match: a second would not fill the
        /// next level's bar.)
        /// </summary>
        [Fact]
        public void FinishedMatchRaisesTheLevelAndGivesATitle()
        {
            ushort level = Me.RoleAttr.Level;
            uint bound = Me.RoleAttr.PtBind;
            PlayMatchAndReturnToRoom();
            Job.Click(Job.Shown<RoomUI_Control>(UIFlag.ui_room), "ClickLobbyBtn");
            Job.Click(Job.Shown<LobbyUI_Ctrl>(UIFlag.ui_lobby), "OnBackBtnClick");
            LevelUp_Ctrl reward = Job.Shown<LevelUp_Ctrl>(UIFlag.ui_rewardlevup);
            Assert.Equal(level + 1, Me.RoleAttr.Level);
            Assert.Equal((ushort)(level + 1), ((LevUpRewardParam)Job.Field(reward, "m_CurItemParam")).m_ThisLev);
            Assert.True(Me.RoleAttr.PtBind > bound);
            Job.Click(reward, "OnClick_Close");
            Job.Frames(5);

            Assert.Equal(0, Me.RoleTitleSystem.FindTitleResult(1));
            Job.Click(UnityEngine.Object.FindObjectOfType<PersonalBoard_BoardControl>(), "OnClickTransform");
            Job.Shown<UITitleCtrl>(UIFlag.ui_title);
            UITitleItem item = Array.Find(UnityEngine.Object.FindObjectsOfType<UITitleItem>(), t => ((CTitleInfo)Job.Field(t, "m_TitleInfo")).m_nId == 1);
            Job.Click(item, "OnPreview", item.gameObject);
            Assert.True(Job.RunUntil(() => Me.RoleTitleSystem.CurrentTitle == 1));
            UIMgr.HideUI(UIFlag.ui_title);
            Job.Frames(5);
        }

        /// <summary>
        /// The role data's kept options reach the settings: the accept-room-invites switch turned
        /// off in the game settings goes to the server and comes back as the role's option.
        /// </summary>
        [Fact]
        public void KeptOptionChangesFromTheSettings()
        {
            Assert.Equal(1, PlayerSetting.m_SomePlayerSetting[(byte)GameSettingType.AcceptInviteRoom]);
            UIMgr.ShowUISync(UIFlag.ui_allgamesetting);
            AllSettingUI_Control all = Job.Shown<AllSettingUI_Control>(UIFlag.ui_allgamesetting);
            Job.Click(all, "OnGameSetting", true);
            UIGameSetting_Control setting = (UIGameSetting_Control)Job.Field(all, "m_GameSetting");
            Job.Click(setting, "OnClick_AcceptInviteRoom", false);
            Assert.True(Job.RunUntil(() => PlayerSetting.m_SomePlayerSetting[(byte)GameSettingType.AcceptInviteRoom] == 0));
            Job.Click(all, "OnClickCloseBtn");
            Job.Frames(5);
        }

        /// <summary>
        /// The world's line button lists the lines; a click on another line's row switches to it and
        /// the world is entered again there.
        /// </summary>
        [Fact]
        public void SwitchToAnotherLine()
        {
            SwitchLine();
        }

        internal static void SwitchLine()
        {
            Job.Click(UnityEngine.Object.FindObjectOfType<WorldUI_Control>(), "OnClickSwitchLineBtn");
            Job.Shown<SwitchLineUI_Controle>(UIFlag.ui_switchline);
            SwitchLineUI_LineItem row = null;
            int line = SwitchLineData.m_CurrentLineID == 1 ? 2 : 1;
            Assert.True(Job.RunUntil(() => (row = Array.Find(UnityEngine.Object.FindObjectsOfType<SwitchLineUI_LineItem>(), r => (int)Job.Field(r, "m_LineId") == line)) != null), "no row for the line");
            Job.Click(row, "OnLineClick");
            Assert.True(Job.RunUntil(() => SwitchLineData.m_CurrentLineID == line && UIMgr.IsUIShowing(UIFlag.ui_world), 900), "not in the world on the line");
        }

        /// <summary>
        /// The room's guide, shown as the role first stands in a room, tells the server it is done:
        /// the role data that comes again with a line switch knows it finished, so rooms show it no more.
        /// </summary>
        [Fact]
        public void RoomGuideShownOnceStaysFinishedAfterALineSwitch()
        {
            UnityEngine.Object.FindObjectOfType<WorldScene>().gameObject.SendMessage("OnHallClick");
            LobbyUI_Ctrl lobby = Job.Shown<LobbyUI_Ctrl>(UIFlag.ui_lobby);
            Job.Click(lobby, "OnCreateBtnClick");
            Job.Click((LobbyUI_DCreateRoom)Job.Field(lobby, "m_CreateRoomUI"), "OnConfirmClick");
            Job.Click(Job.Shown<RoomUI_Control>(UIFlag.ui_room), "ClickLobbyBtn");
            Job.Click(Job.Shown<LobbyUI_Ctrl>(UIFlag.ui_lobby), "OnBackBtnClick");
            Assert.True(Job.RunUntil(() => UIMgr.IsUIShowing(UIFlag.ui_world)), "not in the world");
            SwitchLine();
            Assert.True(Me.RoleAttr.HasFinishGuide(PrideLor.Client.Network.Item.GuideType.RoomGuide));
        }
    }
}
