/*
 * Drives the client's activity screens end to end against the server the fixture brings up. Each
 * fact opens a window as its button would, calls the window's handlers by name through Job.Click,
 * and then waits with Job.RunUntil for the role's gold, item counts, data tables or a tips box to
 * change as asserted. All facts share one WorldFixture and the player data in CommonLogicData, so
 * gold and items left by earlier facts are read as "before" values rather than fixed numbers. Many
 * expected amounts and tip texts come from the server's answer classes. Each fact ends by closing
 * what it opened and running five frames. The Engine collection keeps xUnit from running these
 * facts in parallel with the others in that collection.
 */
using System;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Logic.Announcement;
using PrideLor.Client.Logic.CatTreasure;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Logic.Puzzle;
using PrideLor.Client.Logic.Quest;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Network.Friend;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The activity jobs of a new role, from the start scene against the whole stand-in server:
    /// quests, the activity board and centre, fresher rewards, cat treasure, magic array and puzzle,
    /// each step the handler a screen's button calls.
    /// </summary>
    [Collection("Engine")]
    public class ActivityJobTests : IClassFixture<WorldFixture>
    {
        /// <summary>
        /// xUnit builds this once for the whole class and hands it to every fact, so the world and
        /// the role in it carry over from one fact to the next.
        /// </summary>
        private readonly WorldFixture m_World;

        /// <summary>
        /// Runs before each fact, because xUnit makes a new instance of the class for every one.
        /// </summary>
        public ActivityJobTests(WorldFixture world)
        {
            m_World = world;
            // An earlier test that failed halfway may have left the role elsewhere: this one starts in the world again.
            m_World.EnterAgainUnless(() => UIMgr.IsUIShowing(UIFlag.ui_world));
        }

        /// <summary>
        /// Read anew on each access, so a fact keeps a copy as "before" and compares against it
        /// once the server has answered.
        /// </summary>
        private static uint Money
        {
            get { return CommonLogicData.MainPlayer.RoleAttr.Money; }
        }

        /// <summary>
        /// The total held of one item type, compared before and after a draw, wish or spend to show
        /// that exactly that many items moved.
        /// </summary>
        private static uint Count(uint itemType)
        {
            return CommonLogicData.MainPlayer.RoleItem.GetAllItemTotalCount(itemType);
        }

        /// <summary>
        /// Looked up on each access, so it is null until a tips box exists; TipShown checks for
        /// that before it reads the label.
        /// </summary>
        private static TipsBoxControl Box
        {
            get { return UnityEngine.Object.FindObjectOfType<TipsBoxControl>(); }
        }

        /// <summary>
        /// Waits for the tips box to show a text holding part, then closes it.
        /// </summary>
        private static void TipShown(string part)
        {
            // The label is read by its field name through Job.Field. If the wait fails, the
            // message adds the text the box does show, so a wrong tip can be told apart from no
            // tip at all.
            Assert.True(Job.RunUntil(() => Box != null && Box.gameObject.activeSelf && ((UILabel)Job.Field(Box, "m_TipsLabel")).text.Contains(part)),
                "no tip with " + part + (Box != null ? ", shown: " + ((UILabel)Job.Field(Box, "m_TipsLabel")).text : string.Empty));
            // Hiding every tips box means a later TipShown in the same fact can only pass on a new
            // tip, not on this one left on screen.
            TipsBoxControl.HideAllTipsBox();
        }

        /// <summary>
        /// A window the world's icon bar opens (its graph is an editor asset).
        /// </summary>
        private static T Open<T>(UIFlag flag) where T : UIWnd
        {
            // Shown synchronously over the world window; Job.Shown then hands it back as T for
            // clicks and field reads.
            UIMgr.ShowUISync(flag, UIFlag.ui_world, null, UIFlag.ui_world);
            return Job.Shown<T>(flag);
        }

        private static ActivityControl OpenBoard()
        {
            // Sends the world scene the same message its notice button would, so the board opens
            // through the game's own path.
            UnityEngine.Object.FindObjectOfType<WorldScene>().gameObject.SendMessage("OnNoticeClick");
            ActivityControl board = Job.Shown<ActivityControl>(UIFlag.ui_activity);
            // The announcements and the activity list reach the client after the board is shown;
            // waiting for both keeps later lookups of tabs and rows from finding an empty board.
            Assert.True(Job.RunUntil(() => AnnouncementData.ListAnnounce.Count > 0 && AllActivityData.m_AllActList.Count > 0));
            return board;
        }

        [Fact]
        public void QuestRewardPaysItsGoldAndAQuestNotDoneIsRefused()
        {
            Mission_Ctrl quests = Open<Mission_Ctrl>(UIFlag.ui_quest);
            // The window selects quest 1 only after the quest list has arrived.
            Assert.True(Job.RunUntil(() => (ushort)Job.Field(quests, "m_nCurMissionID") == 1));
            uint before = Money;
            Job.Click(quests, "OnClick_GetReward");
            // Quest 1 pays 200 gold and leaves the quest table, and both are awaited together; for
            // example, 1000 gold before means 1200 after.
            Assert.True(Job.RunUntil(() => QuestData.GetQuestByID(1) == null && Money == before + 200));
            // Claiming a reward opens a reward window, which is closed so the quest window is on
            // top again.
            UIMgr.CloseUI(Job.Shown<UIWnd>(UIFlag.ui_rewardwithvip));

            // With quest 1 gone, the window moves on to quest 2, which is not done yet.
            Assert.True(Job.RunUntil(() => (ushort)Job.Field(quests, "m_nCurMissionID") == 2));
            Job.Click(quests, "OnClick_GetReward");
            // The server refuses this claim with the tip, and quest 2 stays in the table.
            TipShown("Quest Have Reward Error");
            Assert.NotNull(QuestData.GetQuestByID(2));
            UIMgr.CloseUI(quests);
            Job.Frames(5);
        }

        [Fact]
        public void ActivityBoardShowsTheServersAnnouncement()
        {
            ActivityControl board = OpenBoard();
            // Opens the announcement tab through the board's own handler; its title and content
            // must be the server's text.
            Job.Click(board, "OnActivateAnns");
            AnnounTab tab = (AnnounTab)Job.Field(board, "annsTab");
            Assert.Equal("Welcome", ((UILabel)Job.Field(tab, "m_Title")).text);
            Assert.Equal("Welcome to the stand-in server.", ((UILabel)Job.Field(tab, "m_Content")).text);

            // The ticker's row of the hot announcement opens it too.
            tab.gameObject.SetActive(false);
            ActivityUI_BriefItem brief = null;
            // The row is assigned inside the wait, so the row found is the one clicked; rows whose
            // info has not arrived yet are skipped.
            Assert.True(Job.RunUntil(() => (brief = Array.Find(board.GetComponentsInChildren<ActivityUI_BriefItem>(), b => b.m_Info != null && b.m_Info.m_strAnnounceTitle == "Welcome")) != null), "the ticker has no row for the announcement");
            brief.gameObject.SendMessage("OnClick");
            // The tab was hidden just before the click, so finding it active again shows that the
            // ticker row opened it.
            Assert.True(tab.gameObject.activeSelf);
            UIMgr.CloseUI(board);
            Job.Frames(5);
        }

        [Fact]
        public void ActivityCentreGivesTheReachedRechargeTierAndRefusesTheOthers()
        {
            ActivityControl board = OpenBoard();
            Job.Click(board, "OnActivateGift");
            Job.Shown<ActivityCenterUI_Control>(UIFlag.ui_activitycenter);
            // Finds a shown tier row by its index and skips rows whose info is not filled in yet.
            Func<int, ActivityUI_ChargeRewardLevItem> tier = index => Array.Find(UnityEngine.Object.FindObjectsOfType<ActivityUI_ChargeRewardLevItem>(),
                t => Job.Field(t, "m_info") != null && ((ChargeRewardInfo)Job.Field(t, "m_info")).m_nIndex == index);
            // Tier 1 is the last row the checks use, so once it is present the list is built.
            Assert.True(Job.RunUntil(() => tier(1) != null));

            uint before = Money;
            // Tier 0 has been reached and pays 100 gold.
            Job.Click(tier(0), "OnClickGetBtn");
            TipShown("Charge Reward Get Suc");
            Assert.True(Job.RunUntil(() => Money == before + 100));
            // Tier 1 has not been reached, so the server's refusal text is shown and the gold
            // stays at "before" plus 100.
            Job.Click(tier(1), "OnClickGetBtn");
            TipShown(global::GameServer.ActivityAnswers.ChargeTierNotReached);
            Assert.Equal(before + 100, Money);
            UIMgr.CloseUI(UIMgr.GetUIWnd(UIFlag.ui_activitycenter));
            UIMgr.CloseUI(board);
            Job.Frames(5);
        }

        [Fact]
        public void FresherRewardOfTheFirstDayPaysItsGold()
        {
            // The fresher reward opens through the main cut's button handler, as a tap on that
            // button would.
            Job.Click(UnityEngine.Object.FindObjectOfType<WorldUI_MainCut>(), "OnClickFresherRewardBtn");
            UIWnd fresher = Job.Shown<UIWnd>(UIFlag.ui_fresherreward);
            // Finds day 1's row anew on each call, because rows are filled in only after the
            // server's data arrives.
            Func<FresherRewardItem> firstDay = () => Array.Find(UnityEngine.Object.FindObjectsOfType<FresherRewardItem>(),
                d => Job.Field(d, "m_Info") != null && ((FresherRewardInfo)Job.Field(d, "m_Info")).m_nID == 1);
            Assert.True(Job.RunUntil(() => firstDay() != null));
            uint before = Money;
            Job.Click(firstDay(), "OnClickGetReward");
            // The expected pay comes from the server's answer table, so the check follows that
            // table.
            Assert.True(Job.RunUntil(() => Money == before + global::GameServer.ActivityAnswers.FresherDayMoney));
            UIMgr.CloseUI(Job.Shown<UIWnd>(UIFlag.ui_rewardwithvip));
            // Once paid, day 1 must be marked Received in the client's fresher data.
            Assert.Equal(FresherRewardState.Received, AllActivityData.m_FresherRewardDataInfo.GetStateById(1));
            UIMgr.CloseUI(fresher);
            Job.Frames(5);
        }

        [Fact]
        public void CatTreasureFreeDrawGivesGoldAndAPaidDrawAsksForMCoins()
        {
            // The treasure info is requested before the window opens, so IsFree is already known
            // when the free draw is clicked.
            CatTreasureLogic.RequestTreasureInfo();
            Assert.True(Job.RunUntil(() => CatTreasureData.IsFree));
            CatTreasure_Control cat = Open<CatTreasure_Control>(UIFlag.ui_cattreasure);
            uint before = Money;
            Job.Click(cat, "OnClickFree");
            // One draw counted and more gold together mark the answer to the free draw.
            Assert.True(Job.RunUntil(() => CatTreasureData.NowRockTimes == 1 && Money > before));
            // The whole gain must equal the first reward's gold; for example, 1000 before and 1050
            // after means an m_GetMoney of 50.
            Assert.Equal(Money - before, CatTreasureData.EndRewardList[0].m_GetMoney);
            // A single paid draw needs MCoins the role does not have, so the tip shows and the
            // draw count stays at 1.
            Job.Click(cat, "OnClickOneTime");
            TipShown("Cat Treasure Not Enough");
            Assert.Equal(1, CatTreasureData.NowRockTimes);
            UIMgr.CloseUI(cat);
            Job.Frames(5);
        }

        /// <summary>
        /// A second role in the world who becomes the role's friend (it asks, the role accepts).
        /// </summary>
        internal static SecondClient Friend()
        {
            // The name comes from the tick count, for example "fr5201345", so calls made at
            // different ticks use different accounts.
            string account = "fr" + Environment.TickCount;
            SecondClient other = new SecondClient(account, account);
            // The second client sends a friend request to the main role, as another player would.
            other.Send(new GameMsg_C2S_FriendApplication() { m_nRoleID = CommonLogicData.MainPlayerID, m_callTo = 1, m_callBy = 1 });
            Assert.True(Job.RunUntil(() => MsgBoxData.ListMsg.Exists(m => m.m_UIFlag == UIFlag.ui_friend_accept)));
            // FindLast takes the newest request, in case an earlier call left its own request in
            // the message list.
            MsgBoxInfo entry = MsgBoxData.ListMsg.FindLast(m => m.m_UIFlag == UIFlag.ui_friend_accept);
            // Shows the accept window with the entry's data, as choosing that entry in the message
            // box would.
            UIMgr.ShowUISync(entry.m_UIFlag, entry.m_WndData, UIFlag.ui_msgbox);
            Job.Click(Job.Shown<UIWnd>(UIFlag.ui_friend_accept), "OnClickAccept");
            // The new friend's role ID must be in the friend list before the client is handed
            // back; the caller disposes of it when done.
            Assert.True(Job.RunUntil(() => FriendData.IsInFriendList(other.Role.RoleID)));
            return other;
        }

        [Fact]
        public void FestivalGiftWishAndABlessingToAFriend()
        {
            // The using block disposes of the second client when the block ends, even if an
            // assertion throws.
            using (SecondClient friend = Friend())
            {
                UnityEngine.Object.FindObjectOfType<WorldScene>().gameObject.SendMessage("OnXmasTreeClick");
                FestivalUI_Control festival = Job.Shown<FestivalUI_Control>(UIFlag.ui_festival);
                // The festival window fills in only after its data arrives, and ReadyShow marks
                // that point.
                Assert.True(Job.RunUntil(() => festival.ReadyShow));

                uint before = Money;
                // The first gift group's object is passed as the clicked object; the gold expected
                // is entry 0 of the server's free gift table.
                Job.Click(festival, "OnClickFreeGiftBtn", ((FestivalUI_FreeGiftType[])Job.Field(festival, "m_GiftGroup"))[0].gameObject);
                Assert.True(Job.RunUntil(() => Money == before + global::GameServer.FestivalAnswers.FreeGiftMoney[0]));
                // Closing the reward window brings the festival window back for the next step.
                UIMgr.CloseUI(Job.Shown<UIWnd>(UIFlag.ui_reward));

                uint cards = Count(global::GameServer.FestivalAnswers.WishCard);
                ushort wishes = AllActivityData.m_WishInfo.m_WishCount;
                before = Money;
                Job.Click(festival, "OnClickWishBtn");
                // The wish asks for confirmation in the tips box, and its yes handler confirms it.
                Job.Click(Box, "OnClickYes");
                // The card and the gold come first, the wish's answer after them.
                Assert.True(Job.RunUntil(() => AllActivityData.m_WishInfo.m_WishCount == wishes - 1));
                // Exactly one wish card has been spent.
                Assert.Equal(cards - 1, Count(global::GameServer.FestivalAnswers.WishCard));
                // The wish must add some gold; the amount is not fixed here.
                Assert.True(Money > before);
                UIMgr.CloseUI(Job.Shown<UIWnd>(UIFlag.ui_reward));

                cards = Count(global::GameServer.FestivalAnswers.BlessCard);
                Job.Click(festival, "OnClickBlessBtn");
                // The friend's row in the bless list, matched by the second role's ID.
                FestivalUI_BlessFriendItem row = Array.Find(UnityEngine.Object.FindObjectsOfType<FestivalUI_BlessFriendItem>(), r => (uint)Job.Field(r, "m_FriendId") == friend.Role.RoleID);
                Job.Click(row, "OnClickBlessBtn");
                // The bless word panel's send handler sends the blessing.
                Job.Click((FestivalUI_BlessWord)Job.Field(festival, "m_BlessWord"), "OnClickSendBlessBtn");
                // The friend's own client must receive the blessing with the main role's name as
                // the sender.
                Assert.Equal(CommonLogicData.MainPlayer.RoleAttr.RoleName, friend.WaitFor<GameMsg_S2C_GetBlessFromFriend>(GameMsgType.MSG_S2C_GetBlessFromFriend).m_FriendName);
                // Exactly one bless card has been spent.
                Assert.True(Job.RunUntil(() => Count(global::GameServer.FestivalAnswers.BlessCard) == cards - 1));
                Job.Click(festival, "OnClickCloseBtn");
                Job.Frames(5);
            }
        }

        /// <summary>
        /// The festival's bless reward panel opened a second time lays its tiers out where the first
        /// opening did.
        /// </summary>
        [Fact]
        public void FestivalBlessRewardTiersKeepTheirPlaceWhenReopened()
        {
            UnityEngine.Object.FindObjectOfType<WorldScene>().gameObject.SendMessage("OnXmasTreeClick");
            FestivalUI_Control festival = Job.Shown<FestivalUI_Control>(UIFlag.ui_festival);
            Assert.True(Job.RunUntil(() => festival.ReadyShow));
            FestivalUI_BlessReward panel = (FestivalUI_BlessReward)Job.Field(festival, "m_BlessReward");
            // Builds one string of index@y for each active tier row, joined by ';', for example
            // "0@120;1@60", so a single equality compares indexes and heights together.
            Func<string> tiers = () => string.Join(";", Array.ConvertAll(Array.FindAll(UnityEngine.Object.FindObjectsOfType<FestivalUI_BlessRewardItem>(), i => i.gameObject.activeInHierarchy),
                i => ((FestivalBlessGiftItem)Job.Field(i, "m_info")).m_Index + "@" + i.transform.localPosition.y));
            Job.Click(festival, "OnClickBlessRewardBtn");
            string first = tiers();
            // There must be as many rows as the server defines tiers.
            Assert.Equal(global::GameServer.FestivalAnswers.BlessTierNeeded.Length, first.Split(';').Length);
            Job.Click(panel, "OnClickCloseBtn");
            Job.Click(festival, "OnClickBlessRewardBtn");
            // The second opening must produce the same string, so every row sits where it was
            // before.
            Assert.Equal(first, tiers());
            Job.Click(festival, "OnClickCloseBtn");
            Job.Frames(5);
        }

        /// <summary>
        /// The magic array as the activeness screen's magic entry opens it, its gold circle chosen.
        /// </summary>
        private static MagicArray_ControlWnd OpenGoldArray()
        {
            ActivenessUI_Controller activeness = Open<ActivenessUI_Controller>(UIFlag.ui_activeness);
            // Opens the magic array through the activeness screen's magic page, as its entry does.
            activeness.OpenPage(EActivenessCondition.Magic);
            MagicArray_ControlWnd array = Job.Shown<MagicArray_ControlWnd>(UIFlag.ui_magicarray);
            // The list's gold array button selects the gold circle.
            Job.Click((MagicArray_MagicList)Job.Field(array, "m_MagicList"), "OnClickGoldArrayBtn");
            // Choosing a circle sets m_CurMagicArray, which the later steps rely on.
            Assert.True(Job.RunUntil(() => Job.Field(array, "m_CurMagicArray") != null));
            return array;
        }

        /// <summary>
        /// The activeness screen shown again while it is open: its refresh asks for the data again, and the
        /// answer builds the rows in place of the old ones, one row per activeness item.
        /// </summary>
        [Fact]
        public void ActivenessShownAgainBuildsItsRowsInPlaceOfTheOld()
        {
            ActivenessUI_Controller activeness = Open<ActivenessUI_Controller>(UIFlag.ui_activeness);
            // The grid and the row dictionary are fetched once, and the checks after the second
            // showing read these same objects. The test therefore expects the window to refill
            // them, not replace them.
            UIGrid grid = (UIGrid)Job.Field(activeness, "m_ItemsListGrid");
            System.Collections.Generic.Dictionary<EActivenessCondition, ActivenessItem> rows =
                (System.Collections.Generic.Dictionary<EActivenessCondition, ActivenessItem>)Job.Field(activeness, "m_ItemCtrlsDic");
            Assert.True(Job.RunUntil(() => rows.Count > 0));
            // One old row is kept to look for after the rebuild.
            ActivenessItem first = System.Linq.Enumerable.First(rows.Values);
            Open<ActivenessUI_Controller>(UIFlag.ui_activeness);
            // Rows are back and the remembered row is gone, so the old rows were replaced rather
            // than kept.
            Assert.True(Job.RunUntil(() => rows.Count > 0 && !rows.ContainsValue(first)));
            // Two frames pass before the grid is counted, so children destroyed in this frame,
            // which Unity removes only at the frame's end, are not counted.
            Job.Frames(2);
            int items = PrideLor.Client.Logic.Activeness.ActivenessData.GetActivenessItemsList().Count;
            // There must be one row per activeness item, both in the dictionary and under the
            // grid.
            Assert.Equal(items, rows.Count);
            Assert.Equal(items, grid.GetComponentsInChildren<ActivenessItem>().Length);
            Job.Click(activeness, "HandleCloseEvent");
            Job.Frames(5);
        }

        [Fact]
        public void MagicArrayFreeDrawPutsItsItemAndCoinInTheBag()
        {
            MagicArray_ControlWnd array = OpenGoldArray();
            // The first draw is free.
            Assert.True((bool)Job.Field(array, "m_bIsFreeCall"));
            uint coins = Count(global::GameServer.MagicArrayAnswers.MagicCoin);
            uint before = Money;
            Job.Click(array, "OnClickCallOnceBtn");
            // The items come first, the draw's answer (its reward panel) after them.
            Assert.True(Job.RunUntil(() => ((MagicArray_RewardControl)Job.Field(array, "m_RewardCtrl")).gameObject.activeSelf));
            // Exactly one magic coin has been added to the bag.
            Assert.Equal(coins + 1, Count(global::GameServer.MagicArrayAnswers.MagicCoin));
            // The free draw is now used up.
            Assert.False((bool)Job.Field(array, "m_bIsFreeCall"));
            // The free draw takes no gold.
            Assert.Equal(before, Money);
            UIMgr.CloseUI(array);
            Job.Frames(5);
        }

        /// <summary>
        /// The gold circle's preview lists what it can give; the exchange lists the goods the server
        /// offers for magic coins.
        /// </summary>
        [Fact]
        public void MagicArrayPreviewAndExchangeListTheirGoods()
        {
            MagicArray_ControlWnd array = OpenGoldArray();
            Job.Click(array, "OnClickPreviewBtn");
            // Passes once any preview row holds item info.
            Assert.True(Job.RunUntil(() => Array.Exists(UnityEngine.Object.FindObjectsOfType<MagicArray_PreviewItem>(), r => Job.Field(r, "m_ItemInfo") != null)), "the preview lists nothing");
            Job.Click((MagicArray_PreviewControl)Job.Field(array, "m_PreviewCtrl"), "OnClickCloseBtn");
            Job.Click(array, "OnClickExchangeBtn");
            // Only rows filled with exchange info are counted, and their number must match the
            // length of the server's list.
            Assert.True(Job.RunUntil(() => Array.FindAll(UnityEngine.Object.FindObjectsOfType<MagicArray_ExchangeItem>(), r => Job.Field(r, "m_ExchangeInfo") != null).Length
                == global::GameServer.MagicArrayAnswers.ExchangeListLength), "the exchange does not list the server's goods");
            UIMgr.CloseUI(array);
            Job.Frames(5);
        }

        /// <summary>
        /// Ten draws at once are never free: paid from the role's gold while it lasts, then the tip.
        /// </summary>
        [Fact]
        public void MagicArrayPaidDrawTakesGoldAndWithoutEnoughShowsTheTip()
        {
            MagicArray_ControlWnd array = OpenGoldArray();
            MagicArray_TipsControl confirm = (MagicArray_TipsControl)Job.Field(array, "m_TipsCtrl");
            // Each ten-draw costs 9000 gold, so at least one must be affordable for the loop to
            // test a payment.
            Assert.True(Money >= 9000);
            // Keeps drawing until less than 9000 is left; for example, 20000 gives two draws and
            // leaves 2000.
            while (Money >= 9000)
            {
                uint coins = Count(global::GameServer.MagicArrayAnswers.MagicCoin);
                uint before = Money;
                Job.Click(array, "OnClickCallTenBtn");
                // The confirmation panel must be open before any gold is taken.
                Assert.True(confirm.gameObject.activeSelf);
                Job.Click(confirm, "OnClickConfirmBtn");
                // Each paid ten-draw takes exactly 9000 gold and adds ten coins.
                Assert.True(Job.RunUntil(() => Money == before - 9000 && Count(global::GameServer.MagicArrayAnswers.MagicCoin) == coins + 10));
            }
            // With less than 9000 gold left, the draw is confirmed again and must be refused with
            // the tip.
            Job.Click(array, "OnClickCallTenBtn");
            Job.Click(confirm, "OnClickConfirmBtn");
            TipShown("Magic Array Not Enough Glod Coin no");
            UIMgr.CloseUI(array);
            Job.Frames(5);
        }

        [Fact]
        public void PuzzlePieceFilledWithAPuzzlePieceItem()
        {
            Open<PuzzleUI_Control>(UIFlag.ui_puzzle);
            // Finds a shown puzzle row whose info has arrived.
            Func<PuzzleUI_PuzzleItem> shown = () => Array.Find(UnityEngine.Object.FindObjectsOfType<PuzzleUI_PuzzleItem>(), p => p.m_PuzzleInfo != null);
            Assert.True(Job.RunUntil(() => shown() != null));
            PuzzleUI_PuzzleItem puzzle = shown();
            // Takes the first piece in state 0x30; the click must change that state to
            // PieceOpened. If no piece is in that state, IndexOf gives -1 and indexing m_Pieces
            // throws.
            int piece = puzzle.m_PuzzleInfo.m_PieceState.IndexOf(0x30);
            uint items = Count(global::GameServer.PuzzleAnswers.PieceItem);
            // The piece's object is passed as the clicked object.
            Job.Click(puzzle, "OnClickPiece", ((PuzzleUI_Piece[])Job.Field(puzzle, "m_Pieces"))[piece].gameObject);
            // The state is read from the first puzzle in PuzzleData, and exactly one piece item
            // must be used up.
            Assert.True(Job.RunUntil(() => PuzzleData.m_PuzzleList[0].m_PieceState[piece] == PuzzleData.PieceOpened && Count(global::GameServer.PuzzleAnswers.PieceItem) == items - 1));
            UIMgr.CloseUI(UIMgr.GetUIWnd(UIFlag.ui_puzzle));
            Job.Frames(5);
        }

        /// <summary>
        /// The day's tile of the sign-in screen pays the day's gold; the fresher quest of signing in,
        /// selected in the quest window, then pays the money its list shows.
        /// </summary>
        [Fact]
        public void SignInAndItsFresherQuestPayTheirGold()
        {
            SigninUI_Control signin = Open<SigninUI_Control>(UIFlag.ui_signin);
            SigninUI_DayItem today = null;
            // Tile index 0 is the day's tile; tiles are filled in after the data arrives, so the
            // search repeats inside the wait.
            Assert.True(Job.RunUntil(() => (today = Array.Find(UnityEngine.Object.FindObjectsOfType<SigninUI_DayItem>(), d => (int)Job.Field(d, "m_DayItemIndex") == 0)) != null), "no day tiles");
            uint before = Money;
            Job.Click(today, "OnClickDay");
            TipShown("Signin Get Daily Gift Suc");
            // The expected pay is the server's sign-in amount.
            Assert.True(Job.RunUntil(() => Money == before + global::GameServer.ActivityAnswers.SignMoney));
            UIMgr.CloseUI(signin);

            // Opens the fresher quests through the main cut's handler, as its button would.
            Job.Click(UnityEngine.Object.FindObjectOfType<WorldUI_MainCut>(), "OnClickFresherQuestBtn");
            UIFresherQuest_Ctrl quests = Job.Shown<UIFresherQuest_Ctrl>(UIFlag.ui_fresherquest);
            FresherQuestItem signQuest = null;
            Assert.True(Job.RunUntil(() => (signQuest = Array.Find(quests.GetComponentsInChildren<FresherQuestItem>(), q => q.GetQuestItem != null && q.GetQuestItem.m_nQuestID == 1)) != null), "no fresher quests");
            // After the sign-in, the quest must be UnAward before it is claimed.
            Assert.Equal((byte)PrideLor.Client.Data.Quest.QuestState.UnAward, signQuest.GetQuestItem.m_nState);
            // The expected gold is the first reward in the quest's reward list.
            int money = FresherQuestData.GetQuestRewards(signQuest.GetQuestItem)[0].m_nMoney;
            before = Money;
            // Selects the quest row first, because the state button claims whichever quest is
            // selected.
            signQuest.OnClickEvent(true);
            Job.Click(quests, "OnStateBtnClickEvent");
            // The claim opens the reward window before the gold is checked.
            Job.Shown<UIWnd>(UIFlag.ui_rewardwithvip);
            Assert.True(Job.RunUntil(() => Money == before + money));
            UIMgr.CloseUI(UIMgr.GetUIWnd(UIFlag.ui_rewardwithvip));
            UIMgr.CloseUI(quests);
            Job.Frames(5);
        }
    }
}
