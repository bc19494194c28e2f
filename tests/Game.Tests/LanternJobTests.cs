using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Network.Room;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The lantern festival from the world: a lantern room made in the lobby's lantern tab, its single
    /// play into the lantern world, a stage played to its score, the lantern shop, the crystal trade,
    /// the room's stage choice and a second role's invitation to help in its stage.
    /// </summary>
    [Collection("Engine")]
    public class LanternJobTests : IClassFixture<WorldFixture>, IDisposable
    {
        private readonly WorldFixture m_World;
        private readonly List<string> m_Tips = new List<string>();

        public LanternJobTests(WorldFixture world)
        {
            m_World = world;
            // An earlier test that failed halfway may have left the role elsewhere: this one starts in the world again.
            m_World.EnterAgainUnless(() => UIMgr.IsUIShowing(UIFlag.ui_world));
            Messenger<string, CallBKNoData>.AddListener("TIPBOX_SHOW_OK_PARAM2", OnTip);
        }

        /// <summary>
        /// The first stage of zone 1 (a song to finish) from the zone's stage info: the match plays to
        /// its end, the stage score shows it won with a star and five crystals spent; the next button
        /// goes back to the zone (the book's graph's part: its opening animation ends), where stage 2
        /// is open.
        /// </summary>
        [Fact]
        public void StagePlayedToItsScoreOpensTheNextStage()
        {
            LanternZoneUI_Control zone = ToZone();
            ushort crystals = LanternData.m_CurCrystalCount;
            ((LanternZone_StagePageList)Job.Field(zone, "m_StagePageList")).ClickStageItem(1, "RequestStageInfo");
            LanternStageInfoCtrl info = Job.Shown<LanternStageInfoCtrl>(UIFlag.ui_lantern_stage_info);
            Job.Click((LanternZone_StageInfo)Job.Field(info, "m_StageInfo"), "OnClickNextBtn");
            Assert.True(Job.RunUntil(() => UIMgr.IsUIShowing(UIFlag.ui_rhythm), 1500), "the stage did not start");
            LanternStageScoreUI_Control score = Job.Shown<LanternStageScoreUI_Control>(UIFlag.ui_lanternstagescore, 3000);
            Assert.True(LanternData.m_IsSuc);
            Assert.Equal(1, LanternData.m_Star);
            Assert.Equal(2, LanternData.m_NewActivedStage);
            Assert.Equal(crystals - LanternAnswersCrystals, LanternData.m_CurCrystalCount);
            Assert.Equal(CommonLogicData.MainPlayer.RoleAttr.RoleName, ((UILabel)Job.Field(score, "m_MyName")).text);

            Job.Click(score, "OnClickNextBtn");
            BookOpened();
            Assert.True(Job.RunUntil(() => UIMgr.IsUIShowing(UIFlag.ui_lanternworld) && LanternData.m_CurZoneInfo != null && LanternData.m_CurZoneInfo.m_CurStageIndex == 2, 900), "stage 2 is not open");
            BackToWorld();
        }

        /// <summary>
        /// In the lantern world, a second role asks the role's help in its stage: the invitation from
        /// the message box is taken, both play the stage, and the role's stage score lists both.
        /// </summary>
        [Fact]
        public void SecondRolesStageInvitationTakenAndPlayed()
        {
            ToZone();
            using (SecondClient friend = new SecondClient("l" + Environment.TickCount, "Lantern friend", m_World.Server.Port))
            {
                friend.Send(new GameMsg_C2S_RequestEnterStage() { m_IsMainStage = true, m_ZoneIndex = 1, m_StageIndex = 1, m_FriendId = CommonLogicData.MainPlayerID });
                Predicate<MsgBoxInfo> invited = m => m.m_UIFlag == UIFlag.ui_lanterninvite && ((LanternInviteData)m.m_WndData).m_FriendId == friend.Role.RoleID;
                Assert.True(Job.RunUntil(() => MsgBoxData.ListMsg.Exists(invited)), "no invitation came");
                MsgBoxInfo entry = MsgBoxData.ListMsg.Find(invited);
                UIMgr.ShowUISync(entry.m_UIFlag, entry.m_WndData, UIFlag.ui_msgbox);
                Job.Click(Job.Shown<LanternInviteUI_Control>(UIFlag.ui_lanterninvite), "OnConfirmClick");
                friend.WaitFor<GameMsg_S2C_EnterStageSuc>(GameMsgType.MSG_S2C_EnterStageSuc);
                friend.Send(new GameMsg_C2S_EndRoom());
                LanternStageScoreUI_Control score = Job.Shown<LanternStageScoreUI_Control>(UIFlag.ui_lanternstagescore, 3000);
                Assert.Equal(2, LanternData.m_PlayerScore.Count);
                Assert.Equal("Lantern friend", LanternData.m_PlayerScore.Find(p => p.m_Pos == 1).m_Name);
                Assert.True(friend.WaitFor<GameMsg_S2C_LanternStageEnd>(GameMsgType.MSG_S2C_LanternStageEnd).m_IsSuc);
                Job.Click(score, "OnClickCloseBtn");
            }
            BookOpened();
            BackToWorld();
        }

        /// <summary>
        /// A stage not open yet is refused; a friend's help declined on the invitation screen tells
        /// the inviter, with the type the help screen offers to go on alone for.
        /// </summary>
        [Fact]
        public void StageRefusedWhenClosedOrWhenTheFriendDeclines()
        {
            using (SecondClient inviter = new SecondClient("d" + Environment.TickCount, "Declined friend", m_World.Server.Port))
            {
                inviter.Send(new GameMsg_C2S_RequestEnterStage() { m_IsMainStage = true, m_ZoneIndex = 1, m_StageIndex = 3 });
                GameMsg_S2C_EnterStageFail closed = inviter.WaitFor<GameMsg_S2C_EnterStageFail>(GameMsgType.MSG_S2C_EnterStageFail);
                Assert.Equal("LanternZone_NotOpen", closed.m_strError);

                inviter.Send(new GameMsg_C2S_RequestEnterStage() { m_IsMainStage = true, m_ZoneIndex = 1, m_StageIndex = 1, m_FriendId = CommonLogicData.MainPlayerID });
                Predicate<MsgBoxInfo> invited = m => m.m_UIFlag == UIFlag.ui_lanterninvite && ((LanternInviteData)m.m_WndData).m_FriendId == inviter.Role.RoleID;
                Assert.True(Job.RunUntil(() => MsgBoxData.ListMsg.Exists(invited)), "no invitation came");
                UIMgr.ShowUISync(UIFlag.ui_lanterninvite, MsgBoxData.ListMsg.Find(invited).m_WndData, UIFlag.ui_msgbox);
                Job.Click(Job.Shown<LanternInviteUI_Control>(UIFlag.ui_lanterninvite), "OnClickCancelBtn");
                GameMsg_S2C_EnterStageFail declined = inviter.WaitFor<GameMsg_S2C_EnterStageFail>(GameMsgType.MSG_S2C_EnterStageFail);
                Assert.Equal(global::GameServer.LanternAnswers.FriendRefused, declined.m_ErrorType);
                Assert.False(UIMgr.IsUIShowing(UIFlag.ui_lanterninvite));
            }
        }

        /// <summary>
        /// The lantern room's host picks zone 1's first stage on the room's stage choice: its info's
        /// button sets the room's stage, its song and the crystals it costs.
        /// </summary>
        [Fact]
        public void LanternRoomHostPicksAnOpenStage()
        {
            RoomUI_Control room = LanternRoom();
            Job.Click((LanternRoom_WndControl)Job.Field(room, "m_LanternRoom"), "OnClickLanternStageBtn");
            LanternMultiCtrl choose = Job.Shown<LanternMultiCtrl>(UIFlag.ui_lantern_multi_choose);
            Assert.True(Job.RunUntil(() => LanternData.m_CurZoneInfo != null && LanternData.m_CurZoneInfo.m_ZoneIndex == RoomData.CurZoneID), "no zone");
            LanternMultiItem first = null;
            Assert.True(Job.RunUntil(() => (first = Array.Find(choose.GetComponentsInChildren<LanternMultiItem>(), i => i.StageIndex == 1)) != null), "no first stage");
            Job.Click(first, "OnClick");
            LanternStageInfoCtrl info = Job.Shown<LanternStageInfoCtrl>(UIFlag.ui_lantern_stage_info);
            Job.Click((LanternZone_StageInfo)Job.Field(info, "m_StageInfo"), "OnClickNextBtn");
            Assert.True(Job.RunUntil(() => RoomData.CrystalNeed == LanternAnswersCrystals && !UIMgr.IsUIShowing(UIFlag.ui_lantern_stage_info)), "the room's stage did not change");
            Assert.Equal(1u, RoomData.CurStageID);
            Assert.Equal(global::GameServer.LanternAnswers.StageSong, RoomData.ChoosedSongID);
            Job.Click(choose, "OnClickBack");
            LeaveRoom();
        }

        /// <summary>
        /// The lantern world's board lists the role among its friends by stars.
        /// </summary>
        [Fact]
        public void LanternBoardListsTheRole()
        {
            LanternControl world = ToLanternWorld();
            Job.Click(world, "OnClickLanternBoardBtn");
            LanternBoardItem row = null;
            Assert.True(Job.RunUntil(() => (row = Array.Find(world.GetComponentsInChildren<LanternBoardItem>(), r => (uint)Job.Field(r, "m_nFriendID") == CommonLogicData.MainPlayerID)) != null), "the role is not on the board");
            Assert.Equal("1", ((UILabel)Job.Field(row, "m_LabelFriendRank")).text);
            BackToWorld();
        }

        /// <summary>
        /// A friend gives the role crystals; in the lantern world the role's crystal panel lists the
        /// friend on its give and take pages: the role gives the friend crystals and takes the
        /// friend's.
        /// </summary>
        [Fact]
        public void CrystalsGivenAndTakenBetweenFriends()
        {
            using (SecondClient friend = new SecondClient("v" + Environment.TickCount, "Crystal friend", m_World.Server.Port))
            {
                friend.Send(new GameMsg_C2S_FriendApplication() { m_nRoleID = CommonLogicData.MainPlayerID, m_callTo = 1, m_callBy = 1 });
                Predicate<MsgBoxInfo> asked = m => m.m_UIFlag == UIFlag.ui_friend_accept && ((FriendUIAcceptData)m.m_WndData).m_nRoleId == friend.Role.RoleID;
                Assert.True(Job.RunUntil(() => MsgBoxData.ListMsg.Exists(asked)));
                UIMgr.ShowUISync(UIFlag.ui_friend_accept, MsgBoxData.ListMsg.Find(asked).m_WndData, UIFlag.ui_msgbox);
                Job.Click(Job.Shown<UIWnd>(UIFlag.ui_friend_accept), "OnClickAccept");
                Assert.True(Job.RunUntil(() => FriendData.IsInFriendList(friend.Role.RoleID)));
                friend.Send(new GameMsg_C2S_GiveVitToFriend() { m_SendIdList = { CommonLogicData.MainPlayerID } });
                friend.WaitFor<GameMsgBase>(GameMsgType.MSG_S2C_GiveVitToFriendResult);

                ToLanternWorld();
                LanternVitControl vit = UnityEngine.Object.FindObjectOfType<LanternVitControl>();
                Job.Click(vit, "OnClickVitIcon");
                Job.Click(FriendRow(vit, friend.Role.RoleID), "OnClickBtn");
                Assert.True(friend.WaitFor<GameMsg_S2C_GiveVitToFriendNotice>(GameMsgType.MSG_S2C_GiveVitToFriendNotice).m_nGetVitNum > 0);
                ushort crystals = LanternData.m_CurCrystalCount;
                Job.Click(vit, "OnClickShowAccept");
                Job.Click(FriendRow(vit, friend.Role.RoleID), "OnClickBtn");
                Assert.True(Job.RunUntil(() => LanternData.m_CurCrystalCount == crystals + global::GameServer.LanternAnswers.VitOnce), "the friend's crystals were not taken");
                BackToWorld();
            }
        }

        /// <summary>
        /// The crystal panel opened from its icon blocks the lantern world behind it; its close button
        /// slides it out and lets the world's clicks through again.
        /// </summary>
        [Fact]
        public void CrystalPanelClosedFreesTheLanternWorld()
        {
            ToLanternWorld();
            LanternVitControl vit = UnityEngine.Object.FindObjectOfType<LanternVitControl>();
            GameObject blocking = ((BoxCollider)Job.Field(vit, "m_Blocking")).gameObject;
            Job.Click(vit, "OnClickVitIcon");
            Assert.True(blocking.activeSelf);
            Job.Click(vit, "OnClickClose");
            Assert.Equal(ELanternVitType.LANTERN_VIT_NONE, vit.VitFriendType);
            Assert.False(blocking.activeSelf, "the closed crystal panel still blocks the lantern world");
            BackToWorld();
        }

        private static LanternVit_FriendItem FriendRow(LanternVitControl vit, uint friendID)
        {
            LanternVit_FriendItem row = null;
            Assert.True(Job.RunUntil(() => (row = Array.Find(vit.GetComponentsInChildren<LanternVit_FriendItem>(), r => r.gameObject.activeInHierarchy && (uint)Job.Field(r, "m_UserId") == friendID)) != null), "the friend is not listed");
            return row;
        }

        /// <summary>
        /// The lantern room's shop button: the first good of the shop's first page checked, its
        /// exchange button, the detail's exchange and its yes: the good is in the bag and its gold
        /// paid.
        /// </summary>
        [Fact]
        public void LanternShopExchangesAGoodForGold()
        {
            RoomUI_Control room = LanternRoom();
            Job.Click((LanternRoom_WndControl)Job.Field(room, "m_LanternRoom"), "OnClickLanternMallBtn");
            LanternShop_Control shop = Job.Shown<LanternShop_Control>(UIFlag.ui_lanternshop);
            LanternShop_Item row = null;
            Assert.True(Job.RunUntil(() => (row = Array.Find(shop.GetComponentsInChildren<LanternShop_Item>(), r => Job.Field(r, "m_ExchangeInfo") != null)) != null), "the shop shows no goods");
            LanternShopItemInfo good = (LanternShopItemInfo)Job.Field(row, "m_ExchangeInfo");
            uint gold = CommonLogicData.MainPlayer.RoleAttr.Money;
            uint count = CommonLogicData.MainPlayer.RoleItem.GetAllItemTotalCount(good.m_ExchangeItem.m_nItemID);
            Job.Click(row, "OnCheckItem", true);
            Job.Click(row, "OnClickExchangeBtn");
            Yes(() => Job.Click((ShopExchangeDetial)Job.Field(shop, "m_ExchangeDetial"), "OnClickExchangeBtn"));
            Assert.True(Job.RunUntil(() => m_Tips.Contains(SystemTips.GetTipsContent("Lantern_ExchangeError_0"))), "no exchange result");
            Assert.Equal(gold - good.m_nGoldCoin, CommonLogicData.MainPlayer.RoleAttr.Money);
            Assert.True(Job.RunUntil(() => CommonLogicData.MainPlayer.RoleItem.GetAllItemTotalCount(good.m_ExchangeItem.m_nItemID) == count + 1), "the good is not in the bag");
            Job.Click(shop, "OnClickCloseBtn");
            LeaveRoom();
        }

        /// <summary>
        /// The lantern room's crystal button: the trades the server offers, the first bought twice for
        /// gold.
        /// </summary>
        [Fact]
        public void CrystalTradeBuysCrystalsForGold()
        {
            RoomUI_Control room = LanternRoom();
            Job.Click((LanternRoom_WndControl)Job.Field(room, "m_LanternRoom"), "OnClickBuyVitBtn");
            LanternCrystalUI_Control trade = Job.Shown<LanternCrystalUI_Control>(UIFlag.ui_lanterncrystaltrade);
            LanternCrystal_TradeItem row = null;
            Assert.True(Job.RunUntil(() => (row = Array.Find(trade.GetComponentsInChildren<LanternCrystal_TradeItem>(), r => Job.Field(r, "m_TradeInfo") != null)) != null), "no trades");
            LanternCrystalTradeInfo offer = (LanternCrystalTradeInfo)Job.Field(row, "m_TradeInfo");
            Assert.Equal(2, LanternData.m_CrystalTradeList.Count);
            uint gold = CommonLogicData.MainPlayer.RoleAttr.Money;
            for (int buy = 0; buy < 2; buy++)
            {
                // The room does not know the crystals before the first buy tells them.
                ushort crystals = LanternData.m_CurCrystalCount;
                Yes(() => Job.Click(row, "OnClickBuyBtn"));
                Assert.True(Job.RunUntil(() => LanternData.m_CurCrystalCount != crystals), "no crystals came");
                Assert.True(buy == 0 || LanternData.m_CurCrystalCount == crystals + offer.m_CrystalCount);
            }
            Assert.True(Job.RunUntil(() => CommonLogicData.MainPlayer.RoleAttr.Money == gold - 2 * offer.m_Price), "the gold was not paid");
            Job.Click(trade, "OnClickCloseBtn");
            LeaveRoom();
        }

        /// <summary>
        /// Runs the step that asks yes or no, and answers yes.
        /// </summary>
        private static void Yes(Action step)
        {
            CallBKNoData yes = null;
            Callback<string, CallBKNoData, CallBKNoData> ask = (tip, y, n) => yes = y;
            Messenger<string, CallBKNoData, CallBKNoData>.AddListener("TIPBOX_SHOW_YRSNO_PARAM3", ask);
            step();
            Messenger<string, CallBKNoData, CallBKNoData>.RemoveListener("TIPBOX_SHOW_YRSNO_PARAM3", ask);
            Assert.NotNull(yes);
            yes();
        }

        private const int LanternAnswersCrystals = global::GameServer.LanternAnswers.CrystalsPerStage;

        /// <summary>
        /// The tips given to the tips box (shown with an OK button).
        /// </summary>
        private void OnTip(string tip, CallBKNoData ok)
        {
            m_Tips.Add(tip);
        }

        public void Dispose()
        {
            Messenger<string, CallBKNoData>.RemoveListener("TIPBOX_SHOW_OK_PARAM2", OnTip);
        }

        /// <summary>
        /// From the world: a lantern room from the lobby's lantern tab.
        /// </summary>
        private static RoomUI_Control LanternRoom()
        {
            Assert.True(Job.RunUntil(() => UIMgr.IsUIShowing(UIFlag.ui_world), 900), "not in the world");
            UnityEngine.Object.FindObjectOfType<WorldScene>().gameObject.SendMessage("OnHallClick");
            LobbyUI_Ctrl lobby = Job.Shown<LobbyUI_Ctrl>(UIFlag.ui_lobby);
            Job.Click((UICheckboxExtern)Job.Field(lobby, "m_CheckLanternRoom"), "OnClick");
            Job.Click(lobby, "OnCreateBtnClick");
            Job.Click((LobbyUI_DCreateRoom)Job.Field(lobby, "m_CreateRoomUI"), "OnConfirmClick");
            RoomUI_Control room = Job.Shown<RoomUI_Control>(UIFlag.ui_room);
            Assert.Equal(CreateRoomType.Lantern, RoomData.RoomType);
            return room;
        }

        /// <summary>
        /// The lantern room's single play: the lantern world.
        /// </summary>
        private static LanternControl ToLanternWorld()
        {
            RoomUI_Control room = LanternRoom();
            Job.Click((LanternRoom_WndControl)Job.Field(room, "m_LanternRoom"), "OnClickSingleBtn");
            LanternControl world = Job.Shown<LanternControl>(UIFlag.ui_lanternworld, 1500);
            BookOpened();
            return world;
        }

        /// <summary>
        /// The lantern world's main plot: its zone.
        /// </summary>
        private static LanternZoneUI_Control ToZone()
        {
            Job.Click(ToLanternWorld(), "OnClickMainPlotBtn");
            Assert.True(Job.RunUntil(() => UIMgr.IsUIShowing(UIFlag.ui_lanternzone) && LanternData.m_CurZoneInfo != null), "no zone");
            return (LanternZoneUI_Control)UIMgr.GetUIWnd(UIFlag.ui_lanternzone);
        }

        /// <summary>
        /// The lantern scene's book graph (an editor asset) plays its opening on ShowBook and then calls
        /// the scene's FinishPlayAnimation.
        /// </summary>
        private static void BookOpened()
        {
            LanternScene scene = null;
            Assert.True(Job.RunUntil(() => (scene = UnityEngine.Object.FindObjectOfType<LanternScene>()) != null
                && ((PlayMakerFSM)Job.Field(scene, "m_PlayMaker")).Fsm.ReceivedEvents.Contains("ShowBook")
                && ((bool)Job.Field(scene, "m_bNeedPlayAni") || Job.Field(scene, "m_OnFinished") != null), 900), "the book did not open");
            scene.gameObject.SendMessage("FinishPlayAnimation");
        }

        /// <summary>
        /// From the lantern world back to the lantern room, then to the lobby and the world.
        /// </summary>
        private static void BackToWorld()
        {
            Job.Click(Job.Shown<LanternControl>(UIFlag.ui_lanternworld, 900), "OnClickBackToWorld");
            Job.Shown<RoomUI_Control>(UIFlag.ui_room, 1500);
            LeaveRoom();
        }

        /// <summary>
        /// From the lantern room to the lobby and the world.
        /// </summary>
        private static void LeaveRoom()
        {
            Job.Click(UIMgr.GetUIWnd(UIFlag.ui_room), "ClickLobbyBtn");
            LobbyUI_Ctrl lobby = Job.Shown<LobbyUI_Ctrl>(UIFlag.ui_lobby, 900);
            Job.Click(lobby, "OnBackBtnClick");
            Assert.True(Job.RunUntil(() => UIMgr.IsUIShowing(UIFlag.ui_world) && !UIMgr.IsUIShowing(UIFlag.ui_lobby), 900), "did not get back to the world");
        }

        /// <summary>
        /// The lantern world's pieces button: the lantern piece, priced in gold, shows gold as its money
        /// and the role's gold against its price, and the pieces the role has against those it needs.
        /// </summary>
        [Fact]
        public void LanternPieceShowsItsPriceInGold()
        {
            LanternControl world = ToLanternWorld();
            Assert.True(Job.RunUntil(() => LanternData.m_ListPiece.Count > 0), "no pieces");
            LanternInfomation info = (LanternInfomation)Job.Field(world, "m_LanternInfo");
            Job.Click(info, "OnClickPiecesBtn");
            LanternPiece panel = (LanternPiece)Job.Field(info, "m_Piece");
            LanternPieceItem row = null;
            Assert.True(Job.RunUntil(() => (row = Array.Find(panel.GetComponentsInChildren<LanternPieceItem>(), r => r.gameObject.activeInHierarchy)) != null), "no piece row");
            Job.Click(row, "OnCheckPiece", true);
            LanternPieceInfo piece = LanternData.m_ListPiece[0];
            GlobUI_GoodsItem money = (GlobUI_GoodsItem)Job.Field(panel, "m_MoneyItem");
            Assert.True(Job.RunUntil(() => Job.Field(money, "m_CurItemInfo") != null), "no money shown");
            Assert.Same(PrideLor.Client.Data.StaticData.ItemDataMgr.GetByNumType(ItemNumerical_Type.Money), Job.Field(money, "m_CurItemInfo"));
            Assert.Equal("Gold", ((UILabel)Job.Field(money, "m_NameLabel")).text);
            string gold = ((UILabel)Job.Field(panel, "m_LabelMoneyCount")).text;
            Assert.Contains(CommonLogicData.MainPlayer.RoleAttr.Money.ToString(), gold);
            Assert.Contains(piece.m_MoneyCount.ToString(), gold);
            string pieces = ((UILabel)Job.Field(panel, "m_LabelPieceCount")).text;
            Assert.Contains(piece.m_PieceCount.ToString(), pieces);
            Assert.Contains(piece.m_PieceDemanded.ToString(), pieces);
            Job.Click(panel, "OnClickCloseBtn");
            BackToWorld();
        }
    }
}
