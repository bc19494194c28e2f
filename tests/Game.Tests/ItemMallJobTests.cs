/*
 * Drives a new role through the item bag, storage, mall, cart, special mall, recharge, month card,
 * VIP and photo sharing screens by calling the handlers their buttons call, then checks the role's
 * data and the tips the client shows. The one role of the shared WorldFixture carries its items,
 * gold and windows from test to test, so most checks compare against a value read just before the
 * action rather than a fixed number. The private helpers find the tips box, wait for its text,
 * open the bag and reach a bag row by item type through the bag's search panel. Server replies
 * arrive over frames, so every check of server-driven state waits with Job.RunUntil instead of
 * reading at once, and a SecondClient acts as the other role where a job needs one.
 */
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Charge;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.Itembag;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Logic.PlayerBuff;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.Mall;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The item bag, mall, special mall, recharge, month card and VIP jobs of a new role, from the
    /// start scene against the whole stand-in server, each step the handler a screen's button calls.
    /// </summary>
    [Collection("Engine")]
    public class ItemMallJobTests : IClassFixture<WorldFixture>
    {
        /// <summary>
        /// The fixture shared by every test of the class; all tests act on its one role, in the
        /// order xUnit runs them.
        /// </summary>
        private readonly WorldFixture m_World;

        /// <summary>
        /// xUnit builds a new instance for each test, so this runs before every test and each one
        /// starts from the world window.
        /// </summary>
        public ItemMallJobTests(WorldFixture world)
        {
            m_World = world;
            // An earlier test that failed halfway may have left the role elsewhere: this one starts in the world again.
            m_World.EnterAgainUnless(() => UIMgr.IsUIShowing(UIFlag.ui_world));
        }

        /// <summary>
        /// Looked up anew on each read, so it follows whichever tips box the client has at that
        /// moment, or null when the scene holds none.
        /// </summary>
        private static TipsBoxControl Box
        {
            get { return UnityEngine.Object.FindObjectOfType<TipsBoxControl>(); }
        }

        /// <summary>
        /// The text of the tips box once it shows one that holds the text (the test fails when none).
        /// </summary>
        private static string TipShown(string part)
        {
            // Waits until a box exists, is active and its label holds the part; the failure
            // message adds the text shown when a box exists, to tell a wrong tip from no tip.
            Assert.True(Job.RunUntil(() => Box != null && Box.gameObject.activeSelf && ((UILabel)Job.Field(Box, "m_TipsLabel")).text.Contains(part)),
                "no tip with " + part + (Box != null ? ", shown: " + ((UILabel)Job.Field(Box, "m_TipsLabel")).text : string.Empty));
            return ((UILabel)Job.Field(Box, "m_TipsLabel")).text;
        }

        private static void CloseBoxes()
        {
            // Hides every tips box, so the next step's Box and TipShown do not match a box left
            // over from this step.
            TipsBoxControl.HideAllTipsBox();
        }

        private static ItemBagControl OpenBag()
        {
            // Shows the bag over the world window and waits through Job.Shown for its control,
            // which the callers then click on.
            UIMgr.ShowUISync(UIFlag.ui_itembag, UIFlag.ui_world, null, UIFlag.ui_world);
            return Job.Shown<ItemBagControl>(UIFlag.ui_itembag);
        }

        /// <summary>
        /// The bag's row for the item, found by its name in the bag's search panel.
        /// </summary>
        private static ItemBag_Item BagRow(ItemBagControl bag, uint itemType)
        {
            // The search panel is opened first, so its SearchUI exists under the bag when it is
            // looked up.
            Job.Click(bag, "OnClickSearch");
            SearchUI search = bag.GetComponentInChildren<SearchUI>();
            ((UIInput)Job.Field(search, "m_InputText")).text = CommonLogicData.MainPlayer.RoleItem.GetItemByType(itemType).ItemInfo.m_strName;
            Job.Click(search, "OnClickSearchName");
            ItemBag_Item row = null;
            // The predicate assigns the match to row as it tests, so once the wait ends row is the
            // row found; slots without a unit item are skipped.
            Assert.True(Job.RunUntil(() => (row = Array.Find(bag.GetComponentsInChildren<ItemBag_Item>(), r => r.BagUnitItem != null && r.BagUnitItem.ItemInfo.m_nType == itemType)) != null), "no row for " + itemType);
            return row;
        }

        /// <summary>
        /// The cells of the bag's storage page.
        /// </summary>
        private static ItemBagStoreItem[] StoreCells(ItemBagControl bag)
        {
            // Reads the storage grid and then its cell array: the fixed set of cells on the
            // storage page, free and locked alike.
            return (ItemBagStoreItem[])Job.Field((ItemBagStoreGrid)Job.Field(bag, "m_StoreGrid"), "m_Cells");
        }

        private static void ClickBagItem(ItemBagControl bag, uint itemType)
        {
            // The same handler a tap on the row calls; for a usable item it opens the multiple-use
            // panel, for a cloth it puts the cloth on the fitting.
            Job.Click(BagRow(bag, itemType), "OnClickItem");
        }

        [Fact]
        public void UsingADoubleExpCardGivesItsBuffToTheBuffList()
        {
            ItemBagControl bag = OpenBag();
            // Read before the use because earlier tests may have changed the count; with 3 held
            // before, 2 are expected after.
            uint before = CommonLogicData.MainPlayer.RoleItem.GetAllItemTotalCount(50005);
            ClickBagItem(bag, 50005);
            ItemBagMutipleUse use = (ItemBagMutipleUse)Job.Field(bag, "m_MutipleUse");
            // Clicking the item has to open the multiple-use panel, whose confirm is the next
            // step.
            Assert.True(use.gameObject.activeSelf);
            Job.Click(use, "OnConfirmClick");
            // The confirm asks again in a tips box; its yes sends the use.
            Job.Click(Box, "OnClickYes");
            TipShown("Mutiple Item Use Use Suc");
            CloseBoxes();
            // Exactly one item is used: the panel's confirm is taken with the amount it offers and
            // the count drops by one.
            Assert.Equal(before - 1, CommonLogicData.MainPlayer.RoleItem.GetAllItemTotalCount(50005));

            UIMgr.ShowUISync(UIFlag.ui_playerbuff);
            PlayerBuffUI_Ctrl buffs = Job.Shown<PlayerBuffUI_Ctrl>(UIFlag.ui_playerbuff);
            // Waits for the buff data to arrive, then expects a single Exp buff, the one from the
            // item just used.
            Assert.True(Job.RunUntil(() => PlayerBuffData.GetByType(BuffType.Exp).Count == 1));
            Assert.Equal(50005u, PlayerBuffData.GetByType(BuffType.Exp)[0].m_strItemType);
            Assert.False(((UILabel)Job.Field(buffs, "m_LabelTips")).gameObject.activeSelf);
            UIMgr.CloseUI(buffs);
            Job.Click(bag, "OnClickReturn");
            // Ten frames after the return let the bag's close play out before the next test's
            // constructor checks for the world.
            Job.Frames(10);
        }

        [Fact]
        public void OpeningALuckyBoxPutsAClothInTheBag()
        {
            ItemBagControl bag = OpenBag();
            uint boxes = CommonLogicData.MainPlayer.RoleItem.GetAllItemTotalCount(50003);
            // Cloth capsule column count before the box is opened.
            int items = CommonLogicData.MainPlayer.RoleItem.GetItemList(Item_Column.ItemBagColumn_ClothCapsule).Count;
            // The message count before the use, so the reward is the first message added after it.
            int messages = MsgBoxData.ListMsg.Count;
            ClickBagItem(bag, 50003);
            ItemBagMutipleUse use = (ItemBagMutipleUse)Job.Field(bag, "m_MutipleUse");
            Job.Click(use, "OnConfirmClick");
            Job.Click(Box, "OnClickYes");
            Assert.True(Job.RunUntil(() => MsgBoxData.ListMsg.Count > messages));
            // The newest message is taken as the reward; its window flag must be the reward
            // window.
            MsgBoxInfo reward = MsgBoxData.ListMsg[MsgBoxData.ListMsg.Count - 1];
            Assert.Equal(UIFlag.ui_reward, reward.m_UIFlag);
            Assert.Equal(boxes - 1, CommonLogicData.MainPlayer.RoleItem.GetAllItemTotalCount(50003));
            // The column list can hold empty slots, so only entries with item info count as
            // clothes.
            Assert.True(Job.RunUntil(() => CommonLogicData.MainPlayer.RoleItem.GetItemList(Item_Column.ItemBagColumn_ClothCapsule).FindAll(i => i != null && i.ItemInfo != null).Count > 0));
            Job.Click(bag, "OnClickReturn");
            Job.Frames(10);
        }

        [Fact]
        public void StorageTakesAnItemInAndGivesItBack()
        {
            ItemBagControl bag = OpenBag();
            // The storage capacity comes from the server after the bag opens; the arrange steps
            // need it loaded.
            Assert.True(Job.RunUntil(() => ItemBagData.m_StorageCapacity > 0));
            MainPlayerItem roleItem = (MainPlayerItem)CommonLogicData.MainPlayer.RoleItem;
            // Counts real items in the storage column, leaving out empty slots.
            Func<int> stored = () => roleItem.GetItemList(Item_Column.ItemBagColumn_Storage).FindAll(i => i != null && i.ItemInfo != null).Count;
            Func<bool> inBag = () => roleItem.GetItemList(Item_Column.ItemBagColumn_Expandable).Exists(i => i != null && i.ItemInfo != null && i.ItemInfo.m_nType == 50002);

            // A press and its release put the bag in arrange mode, where rows show their to-store
            // buttons.
            bag.OnPressItem(true);
            Assert.True(Job.RunUntil(() => bag.InArrange));
            bag.OnPressItem(false);
            Job.Click(BagRow(bag, 50002), "OnClickToStore");
            // Finishing the arrange sends the moves; the columns only change after the server
            // answers, hence the waits.
            Job.Click(bag, "OnClickArrangeFinish");
            // Exactly one stored item is expected, so the storage must be empty when the test
            // starts.
            Assert.True(Job.RunUntil(() => stored() == 1));
            Assert.True(Job.RunUntil(() => !inBag()));

            // Switches to the storage page, whose cells hold the stored item.
            Job.Click(bag, "OnClickSwitch");
            bag.OnPressItem(true);
            Assert.True(Job.RunUntil(() => bag.InArrange));
            bag.OnPressItem(false);
            // The storage cell holding the item moved in above.
            ItemBagStoreItem cell = Array.Find(StoreCells(bag), c => c.ItemBase != null && c.ItemBase.ItemInfo != null && c.ItemBase.ItemInfo.m_nType == 50002);
            Job.Click(cell, "OnClickToBag");
            Job.Click(bag, "OnClickArrangeFinish");
            Assert.True(Job.RunUntil(() => stored() == 0));
            Assert.True(Job.RunUntil(() => inBag()));
            // Back to the bag page before the return, so the bag closes from the page it opened
            // on.
            Job.Click(bag, "OnClickSwitch");
            Job.Click(bag, "OnClickReturn");
            Job.Frames(10);
        }

        [Fact]
        public void SpecialMallListsItsPagesAndSellsForGoldOnceEachLimitedEdition()
        {
            UIMgr.ShowUISync(UIFlag.ui_specialmall);
            MallSpecialUI_Control mall = Job.Shown<MallSpecialUI_Control>(UIFlag.ui_specialmall);
            // The tabs only list goods once the server reports the special mall in its show time.
            Assert.True(Job.RunUntil(() => MallSpecialData.m_GroupBuyingState == (byte)MallSpecialOpenState.ShowTime));

            // The limited edition tab, as its button shows it: its list asks for the first page.
            mall.ShowLimitedEdition();
            // Row objects without item info are unused slots, so only filled rows count.
            Func<MallSpecialUI_LimitedEditionItem[]> rows = () => Array.FindAll(UnityEngine.Object.FindObjectsOfType<MallSpecialUI_LimitedEditionItem>(), r => Job.Field(r, "m_ItemInfo") != null);
            // The limited edition page is expected to list four goods.
            Assert.True(Job.RunUntil(() => rows().Length == 4));
            MallSpecialUI_LimitedEditionItem first = rows()[0];
            // Gold before the purchase; the purchase must lower it.
            uint gold = CommonLogicData.MainPlayer.RoleAttr.Money;

            Job.Click(first, "OnClickBuyBtn");
            Job.Click(Box, "OnClickYes");
            // The buy asks for a yes first, then the server's answer shows the bought tip.
            TipShown("bought");
            CloseBoxes();
            Assert.True(Job.RunUntil(() => CommonLogicData.MainPlayer.RoleAttr.Money < gold));

            // A second one is refused with the tip the client names for it.
            Job.Click(first, "OnClickBuyBtn");
            Job.Click(Box, "OnClickYes");
            // The same row bought again gets the refusal tip instead, and no second charge is
            // checked.
            TipShown("only one");
            CloseBoxes();
            Job.Click(mall, "OnClickCloseBtn");
            Job.Frames(10);
        }

        /// <summary>
        /// The special mall's group buying and auction tabs, as their buttons show them, list the
        /// goods the server sends for their pages.
        /// </summary>
        [Fact]
        public void SpecialMallGroupBuyingAndAuctionListTheirGoods()
        {
            UIMgr.ShowUISync(UIFlag.ui_specialmall);
            MallSpecialUI_Control mall = Job.Shown<MallSpecialUI_Control>(UIFlag.ui_specialmall);
            // As in the limited edition test, the tabs wait for the show time state.
            Assert.True(Job.RunUntil(() => MallSpecialData.m_GroupBuyingState == (byte)MallSpecialOpenState.ShowTime));
            mall.ShowGroupBuying();
            // Four filled group buying rows are expected, counted the same way as the limited
            // edition rows.
            Assert.True(Job.RunUntil(() => Array.FindAll(UnityEngine.Object.FindObjectsOfType<MallSpecialUI_GroupBuyingItem>(), r => Job.Field(r, "m_ItemInfo") != null).Length == 4));
            mall.ShowAuction();
            // The auction page is expected to list two goods.
            Assert.True(Job.RunUntil(() => Array.FindAll(UnityEngine.Object.FindObjectsOfType<MallSpecialUI_AuctionItem>(), r => Job.Field(r, "m_ItemInfo") != null).Length == 2));
            Job.Click(mall, "OnClickCloseBtn");
            Job.Frames(10);
        }

        [Fact]
        public void RechargeFromTheWorldShowsTheRulesAndIsNotPaid()
        {
            // The world's recharge button: a role that has not recharged yet sees the first recharge.
            Job.Click(UIMgr.GetUIWnd(UIFlag.ui_world), "OnClickRecharge");
            // Shown only for a role that has not recharged, as the test expects of its role.
            FirstReChargeUI_Control first = Job.Shown<FirstReChargeUI_Control>(UIFlag.ui_firstrecharge);
            // The first reward rules arrive from the server; the reward list is read only after
            // the flag is set.
            Assert.True(Job.RunUntil(() => ChargeData.InitFirstRewardRuleFlag));
            Assert.NotEmpty(ChargeData.FirstChargeRewardsList);
            Job.Click(first, "OnClickDetail");
            ReChargeUI_Ctrl rules = Job.Shown<ReChargeUI_Ctrl>(UIFlag.ui_recharge);
            // The detail button opens the recharge rules window, which must hold three first
            // charge rules.
            Assert.Equal(3, ChargeData.FirstChargeRewardRuleList.Count);

            // Pt before the recharge click; with no payment made it must stay the same.
            uint pt = CommonLogicData.MainPlayer.RoleAttr.Pt;
            Job.Click(rules, "OnRechargeClickEvent");
            // Thirty frames give any answer or tip time to appear before the checks.
            Job.Frames(30);
            // No tips box may be active; when one is, its text is the failure message.
            Assert.False(Box != null && Box.gameObject.activeSelf, Box != null ? ((UILabel)Job.Field(Box, "m_TipsLabel")).text : null);
            Assert.Equal(pt, CommonLogicData.MainPlayer.RoleAttr.Pt);
            // The role still counts as never having recharged.
            Assert.False(CommonLogicData.MainPlayer.RoleAttr.HasFirstReCharge);
            Job.Click(first, "OnClickCloseBtn");
            Job.Frames(10);
        }

        [Fact]
        public void TheBagPickHandsTheClothPickedToItsCaller()
        {
            // Stays null until the pick's save callback runs; a missing call makes the check below
            // fail on null.
            Dictionary<ItemCloth_Type, uint> saved = null;
            ItemBagPickParam param = new ItemBagPickParam();
            // The pick offers body and leg clothes only.
            param.m_ClothTypeArr = new ItemCloth_Type[] { ItemCloth_Type.ItemCloth_Type_Body, ItemCloth_Type.ItemCloth_Type_Leg };
            // The callback hands over the picked clothes keyed by cloth type.
            param.m_SaveCallBack = picks => saved = picks;
            UIMgr.ShowUISync(UIFlag.ui_itembagpick, param);
            ItemBagPickCtrl pick = Job.Shown<ItemBagPickCtrl>(UIFlag.ui_itembagpick);
            // The grid holds the fitting and the save button.
            UIItemBagPickGrid_ItemCtrl grid = (UIItemBagPickGrid_ItemCtrl)Job.Field(pick, "m_ItemBagGrid");

            UI_ItemBagPickItem row = null;
            // Waits for the row of item 10801 among the pick's rows, assigning it in the predicate
            // as BagRow does.
            Assert.True(Job.RunUntil(() => (row = Array.Find(pick.GetComponentsInChildren<UI_ItemBagPickItem>(), r => r.ItemBase != null && r.ItemBase.ItemInfo.m_nType == 10801)) != null), "no row for 10801");
            Job.Click(row, "OnClickItem");
            // Clicking the row puts the cloth on the grid's fitting; the wait ends once the
            // fitting lists it.
            Assert.True(Job.RunUntil(() => grid.Fitting.CurrentFittingCloths.ContainsValue(10801)));
            Job.Click(grid, "OnClickSave");
            // The saved map must hold the cloth under the body type.
            Assert.Equal(10801u, saved[ItemCloth_Type.ItemCloth_Type_Body]);
            Job.Click(pick, "OnClickReturn");
            Job.Frames(10);
        }

        /// <summary>
        /// The bag pick's search panel, tattoos of attribute 1: the Sailor Top (a top of attribute 1)
        /// is no tattoo, so the search lists it no more.
        /// </summary>
        [Fact]
        public void TheBagPicksTattooSearchListsNoTop()
        {
            ItemBagPickParam param = new ItemBagPickParam();
            // Body and tattoo types are offered, so the top is listed before the search.
            param.m_ClothTypeArr = new ItemCloth_Type[] { ItemCloth_Type.ItemCloth_Type_Body, ItemCloth_Type.ItemCloth_Type_TattooBody };
            UIMgr.ShowUISync(UIFlag.ui_itembagpick, param);
            ItemBagPickCtrl pick = Job.Shown<ItemBagPickCtrl>(UIFlag.ui_itembagpick);
            UIItemBagPickGrid_ItemCtrl grid = (UIItemBagPickGrid_ItemCtrl)Job.Field(pick, "m_ItemBagGrid");
            // Finds the top's row again on each call, so the check after the search sees the rows
            // the search left.
            Func<UI_ItemBagPickItem> top = () => Array.Find(pick.GetComponentsInChildren<UI_ItemBagPickItem>(), r => r.ItemBase != null && r.ItemBase.ItemInfo.m_nType == 10801);
            Assert.True(Job.RunUntil(() => top() != null), "no row for 10801");

            Job.Click(grid, "OnClickSearch");
            SearchUI search = pick.GetComponentInChildren<SearchUI>();
            // Picks the tattoo filter from the panel's filter items.
            Job.Click(Array.Find(search.GetComponentsInChildren<SearchFilterItem>(), f => f.FilterType == EItemSearchFilter.TATTOO), "OnClick");
            // Attribute 1, the top's own attribute, so only the tattoo filter can drop it.
            search.ChooseAttr(1);
            Job.Click(search, "OnClickSearchAttribute");
            // Thirty frames for the search to redraw the rows before the top must be gone.
            Job.Frames(30);
            Assert.Null(top());
            Job.Click(pick, "OnClickReturn");
            Job.Frames(10);
        }

        /// <summary>
        /// Goods asked for by another role, bought for it from the message box's ask-for window: the
        /// bill is in M coins, which the role has none of (payments are never paid), so the purchase
        /// is refused, its gold kept and the window left open.
        /// </summary>
        [Fact]
        public void GoodsAskedForByAFriendAreRefusedForWantOfMCoins()
        {
            // The tick count keeps account and role names apart between runs; disposing the client
            // ends its session when the test ends.
            using (SecondClient asker = new SecondClient("ask" + Environment.TickCount, "Asker" + Environment.TickCount))
            {
                int messages = MsgBoxData.ListMsg.Count;
                // The ask-for names the main role as the one asked and carries one good.
                GameMsg_C2S_MallAskFor ask = new GameMsg_C2S_MallAskFor() { nDestRoleID = CommonLogicData.MainPlayer.RoleAttr.RoleID, strInfo = "Please" };
                ask.lGoods.Add(new MallGood() { m_nType = 10801, m_nIndexInMap = 0 });
                asker.Send(ask);
                // A result of 0 is the server's acceptance the test expects for the ask-for.
                Assert.Equal(0, asker.WaitFor<GameMsg_S2C_MallMallAskForResult>(GameMsgType.MSG_S2C_MALL_ASKFORRESULT).nResult);
                // The ask-for reaches the main role as a new message-box entry.
                Assert.True(Job.RunUntil(() => MsgBoxData.ListMsg.Count > messages));
                MsgBoxInfo asked = MsgBoxData.ListMsg[MsgBoxData.ListMsg.Count - 1];
                Assert.Equal(UIFlag.ui_askforby, asked.m_UIFlag);

                uint gold = CommonLogicData.MainPlayer.RoleAttr.Money;
                // Opens the ask-for window with the data the entry carries, as the message box
                // would.
                UIMgr.ShowUISync(asked.m_UIFlag, asked.m_WndData);
                GoodsAskForBy window = Job.Shown<GoodsAskForBy>(UIFlag.ui_askforby);
                Job.Click(window, "OnClickSend");
                // The send must end in this refusal tip, the role holding no M coins.
                TipShown("Mall Bill Cash Not Enough");
                CloseBoxes();
                // Gold is checked unchanged, so the refusal did not take gold in place of M coins.
                Assert.Equal(gold, CommonLogicData.MainPlayer.RoleAttr.Money);
                // The window stays open, unlike after a purchase.
                Assert.True(UIMgr.IsUIShowing(UIFlag.ui_askforby), "the ask-for window closed as after a purchase");
                UIMgr.CloseUI(window);
            }
        }

        [Fact]
        public void MonthCardIsRefusedForTooFewMCoinsAndRechargeIsNotPaid()
        {
            UIMgr.ShowUISync(UIFlag.ui_monthcard);
            MonthCard_Control card = Job.Shown<MonthCard_Control>(UIFlag.ui_monthcard);
            // The open button asks for a yes before going on.
            Job.Click(card, "OnOpenClick");
            Job.Click(Box, "OnClickYes");
            // The role's M coins fall short, so the client offers a recharge in a second box; its
            // yes starts the recharge.
            TipShown("Goods Ask For Charge");
            Job.Click(Box, "OnClickYes");
            Job.Frames(20);
            // No payment is made, so Pt stays 0 and the role is not put on the recharge blacklist.
            Assert.Equal(0u, CommonLogicData.MainPlayer.RoleAttr.Pt);
            Assert.False(ChargeData.RechargeBlacklist);
            CloseBoxes();

            // Getting the gifts without a card gives this error tip.
            Job.Click(card, "OnClickGetGifts");
            TipShown("Month Card Open Error Two");
            CloseBoxes();
            Job.Click(card, "OnClick_Close");
            Job.Frames(10);
        }

        [Fact]
        public void AVipCardMakesAVipWhoTakesTheDailyGrowth()
        {
            ItemBagControl bag = OpenBag();
            // Uses a card of type 31005 through the multiple-use panel, as the double exp test
            // does.
            ClickBagItem(bag, 31005);
            ItemBagMutipleUse use = (ItemBagMutipleUse)Job.Field(bag, "m_MutipleUse");
            Job.Click(use, "OnConfirmClick");
            Job.Click(Box, "OnClickYes");
            // The role becomes a VIP once the server's answer sets the valid flag.
            Assert.True(Job.RunUntil(() => VIPData.Instance.VIPInfo.m_bValid));
            CloseBoxes();
            Job.Click(bag, "OnClickReturn");
            Job.Frames(10);

            // Growth before the VIP window opens; opening it takes the daily growth.
            uint exp = VIPData.Instance.VIPInfo.m_nExp;
            UIMgr.ShowUISync(UIFlag.ui_vip);
            VIPUI_Control vip = Job.Shown<VIPUI_Control>(UIFlag.ui_vip);
            // The growth tip shows as the window opens, so the role must not have taken today's
            // growth yet.
            TipShown("VIP Get Growth");
            // Growth rises and the can-get flag clears, so growth is taken once a day.
            Assert.True(Job.RunUntil(() => VIPData.Instance.VIPInfo.m_nExp > exp && !VIPData.Instance.VIPInfo.m_bCanGetGrowth));
            CloseBoxes();
            Job.Click(vip, "OnClick_Close");
            Job.Frames(10);
        }

        /// <summary>
        /// Each section of the special mall keeps its own buyers: a good bought in group buying is
        /// still sold once in the limited edition.
        /// </summary>
        [Fact]
        public void SpecialMallSectionsKeepTheirOwnBuyers()
        {
            UIMgr.ShowUISync(UIFlag.ui_specialmall);
            MallSpecialUI_Control mall = Job.Shown<MallSpecialUI_Control>(UIFlag.ui_specialmall);
            Assert.True(Job.RunUntil(() => MallSpecialData.m_GroupBuyingState == (byte)MallSpecialOpenState.ShowTime));
            mall.ShowLimitedEdition();
            MallSpecialUI_LimitedEditionItem limited = null;
            // A limited good not yet bought, so the test holds however many earlier tests bought.
            Assert.True(Job.RunUntil(() => (limited = Array.Find(UnityEngine.Object.FindObjectsOfType<MallSpecialUI_LimitedEditionItem>(), r => Job.Field(r, "m_ItemInfo") != null && !((LimitedEditionItem)Job.Field(r, "m_ItemInfo")).m_AlreadyBuy)) != null));
            // The index ties a good across sections: the group buying row with the same index is
            // bought next.
            ushort index = ((LimitedEditionItem)Job.Field(limited, "m_ItemInfo")).m_Index;

            mall.ShowGroupBuying();
            MallSpecialUI_GroupBuyingItem group = null;
            // The group buying row of that same index.
            Assert.True(Job.RunUntil(() => (group = Array.Find(UnityEngine.Object.FindObjectsOfType<MallSpecialUI_GroupBuyingItem>(), r => Job.Field(r, "m_ItemInfo") != null && ((GroupBuyingItem)Job.Field(r, "m_ItemInfo")).m_Index == index)) != null));
            Job.Click(group, "OnClickBuyBtn");
            Job.Click(Box, "OnClickYes");
            TipShown("You bought");
            CloseBoxes();

            // Back to the limited edition page, whose rows are asked for again.
            mall.ShowLimitedEdition();
            Assert.True(Job.RunUntil(() => (limited = Array.Find(UnityEngine.Object.FindObjectsOfType<MallSpecialUI_LimitedEditionItem>(), r => Job.Field(r, "m_ItemInfo") != null && ((LimitedEditionItem)Job.Field(r, "m_ItemInfo")).m_Index == index)) != null));
            // The group buying purchase left the limited good unbought.
            Assert.False(((LimitedEditionItem)Job.Field(limited, "m_ItemInfo")).m_AlreadyBuy);
            uint gold = CommonLogicData.MainPlayer.RoleAttr.Money;
            Job.Click(limited, "OnClickBuyBtn");
            Job.Click(Box, "OnClickYes");
            TipShown("You bought");
            CloseBoxes();
            // The limited purchase then goes through and costs gold.
            Assert.True(Job.RunUntil(() => CommonLogicData.MainPlayer.RoleAttr.Money < gold));
            Job.Click(mall, "OnClickCloseBtn");
            Job.Frames(10);
        }

        /// <summary>
        /// The VIP window's buy dialog uses the bag's VIP cards while the role holds one; with none
        /// left, its confirm offers the card at the mall's gold price, and the card bought makes the
        /// role a VIP for its month.
        /// </summary>
        [Fact]
        public void AVipCardBoughtAtTheMallsPriceMakesTheRoleAVip()
        {
            UIMgr.ShowUISync(UIFlag.ui_vip);
            VIPUI_Control vip = Job.Shown<VIPUI_Control>(UIFlag.ui_vip);
            VIPUI_BuyCard buy = (VIPUI_BuyCard)Job.Field(vip, "m_UIBuyCard");
            Func<uint> cards = () => CommonLogicData.MainPlayer.RoleItem.GetAllItemTotalCount(31005);
            // Uses up every card the bag holds, one confirm each, so the next confirm finds none.
            while (cards() > 0)
            {
                uint held = cards();
                Job.Click(vip, "OnClick_BuyVIP");
                // The third argument passes the dialog's own object to the handler.
                Job.Click(buy, "OnConfirmClick", buy.gameObject);
                // Each confirm uses one card: with 2 held, the wait ends at 1.
                Assert.True(Job.RunUntil(() => cards() == held - 1));
                Job.Frames(5);
                CloseBoxes();
            }

            // Expiry before the purchase, so the new month must move it later.
            long expiry = VIPData.Instance.VIPInfo.m_nExpiredTime;
            uint gold = CommonLogicData.MainPlayer.RoleAttr.Money;
            // The mall's entry for the card gives the price the purchase must cost.
            MallGood card = MallGoodsData.GetMallGoods(31005);
            Job.Click(vip, "OnClick_BuyVIP");
            Job.Click(buy, "OnConfirmClick", buy.gameObject);
            // With no card held, the confirm first shows the buy tip; its yes buys the card and
            // uses it.
            TipShown("VIP Buy VIP Tips");
            Job.Click(Box, "OnClickYes");
            TipShown("VIP Buy VIP Success");
            CloseBoxes();
            // Gold falls by exactly the mall price: with 5000 gold and a price of 300, the wait
            // ends at 4700.
            Assert.True(Job.RunUntil(() => CommonLogicData.MainPlayer.RoleAttr.Money == gold - card.m_nPrice));
            Assert.True(VIPData.Instance.VIPInfo.m_bValid);
            // The bought card moves the expiry later.
            Assert.True(VIPData.Instance.VIPInfo.m_nExpiredTime > expiry);
            Job.Click(vip, "OnClick_Close");
            Job.Frames(10);
        }

        /// <summary>
        /// A good put in the cart from its mall row is given to a friend from the cart's present
        /// panel (the friend picked from the panel's list, the gift confirmed though it must use M
        /// coins): the role has none (payments are never paid), so the gift is refused, the giver's
        /// gold kept and nothing given.
        /// </summary>
        [Fact]
        public void AGiftFromTheCartIsRefusedForWantOfMCoins()
        {
            // A friend of the main role from the activity tests, disposed when the test ends.
            using (SecondClient friend = ActivityJobTests.Friend())
            {
                // The world scene's shop handler opens the mall, as its button does.
                UnityEngine.Object.FindObjectOfType<WorldScene>().gameObject.SendMessage("OnShopClick");
                UIMallControl mall = Job.Shown<UIMallControl>(UIFlag.ui_mall);
                MallGoodsGrid grid = (MallGoodsGrid)Job.Field(mall, "m_MallGoodsGrid");
                MallGoodsItem row = null;
                // The grid fills from the server, so the wait is given a longer bound of 60.
                Assert.True(Job.RunUntil(() => (row = Array.Find(grid.GetComponentsInChildren<MallGoodsItem>(), r => r.GoodsData != null)) != null, 60), "the mall shows no goods");
                MallGood good = row.GoodsData;
                // The cart is cleared first, so it holds only the good added here.
                MallCartData.Clear();
                // The buy button on a mall row puts its good in the cart.
                Job.Click(row, "OnClickBuy");
                Job.Click(mall, "OnClick_UICart");
                CartControl cart = Job.Shown<CartControl>(UIFlag.ui_mallcart);
                Job.Click(cart, "OnClickPresent");
                // Any box the present button shows is dismissed before the panel is used.
                CloseBoxes();
                GoodsPresent present = (GoodsPresent)Job.Field(cart, "presentCtl");
                Job.Click(present, "OnClickChooseFriend");
                FriendUI_SimpleItem pick = null;
                // The friend's row must be in the chooser's list; it is matched by role id.
                Assert.True(Job.RunUntil(() => (pick = Array.Find(present.GetComponentsInChildren<FriendUI_SimpleItem>(), i => i.m_FriendInfo != null && i.m_FriendInfo.m_nRoleID == friend.Role.RoleID)) != null), "the friend is not listed");
                Job.Click(pick, "OnClickEvent");

                uint gold = CommonLogicData.MainPlayer.RoleAttr.Money;
                // Sending asks for a yes, and the answer is the refusal tip.
                Job.Click(present, "OnClickSend");
                Job.Click(Box, "OnClickYes");
                TipShown("Mall Bill Cash Not Enough");
                CloseBoxes();
                Assert.Equal(gold, CommonLogicData.MainPlayer.RoleAttr.Money);
                // The good is still in the cart, which a gift that went through would have
                // emptied.
                Assert.True(MallCartData.ContainsKey(good.m_nType), "the cart was emptied as after a gift");
                UIMgr.CloseUI(cart);
                Job.Click(mall, "OnClick_Return");
                // Leaving may show a box; when one shows within the short wait it is agreed to, so
                // the mall closes either way.
                if (Job.RunUntil(() => Box != null && Box.gameObject.activeSelf, 10))
                {
                    Job.Click(Box, "OnClickYes");
                }
                Assert.True(Job.RunUntil(() => UIMgr.IsUIShowing(UIFlag.ui_world) && !UIMgr.IsUIShowing(UIFlag.ui_mall)), "not back in the world");
            }
        }

        /// <summary>
        /// The cart's ask-for window opens its friend chooser, whose rows are the role's friends; the
        /// friend picked there is asked for the cart's goods.
        /// </summary>
        [Fact]
        public void TheCartAsksAFriendPickedInItsChooserForTheGoods()
        {
            // The remainder keeps the tick count part at most five digits, and the same string
            // serves as account and role name.
            string name = "af" + Environment.TickCount % 100000;
            using (SecondClient friend = new SecondClient(name, name))
            {
                // The second client applies to be the main role's friend.
                friend.Send(new GameMsg_C2S_FriendApplication() { m_nRoleID = CommonLogicData.MainPlayerID, m_callTo = 1, m_callBy = 1 });
                // The application reaches the main role as an accept-window entry carrying the
                // applicant's role id.
                Predicate<MsgBoxInfo> applied = m => m.m_UIFlag == UIFlag.ui_friend_accept && ((FriendUIAcceptData)m.m_WndData).m_nRoleId == friend.Role.RoleID;
                Assert.True(Job.RunUntil(() => MsgBoxData.ListMsg.Exists(applied)));
                MsgBoxInfo entry = MsgBoxData.ListMsg.Find(applied);
                UIMgr.ShowUISync(entry.m_UIFlag, entry.m_WndData);
                // Accepting from that window makes the two friends, which the friend list then
                // shows.
                Job.Click(Job.Shown<UIWnd>(UIFlag.ui_friend_accept), "OnClickAccept");
                Assert.True(Job.RunUntil(() => FriendData.IsInFriendList(friend.Role.RoleID)));

                UnityEngine.Object.FindObjectOfType<WorldScene>().gameObject.SendMessage("OnShopClick");
                UIMallControl mall = Job.Shown<UIMallControl>(UIFlag.ui_mall);
                MallGoodsGrid grid = (MallGoodsGrid)Job.Field(mall, "m_MallGoodsGrid");
                MallGoodsItem good = null;
                Assert.True(Job.RunUntil(() => (good = Array.Find(grid.GetComponentsInChildren<MallGoodsItem>(), r => r.GoodsData != null)) != null), "no goods");
                // The cart is cleared so it holds only the good added next.
                MallCartData.Clear();
                Job.Click(good, "OnClickBuy");
                Job.Click(mall, "OnClick_UICart");
                CartControl cart = Job.Shown<CartControl>(UIFlag.ui_mallcart);
                Job.Click(cart, "OnClickAskFor");
                // The cart's ask-for panel is a GoodsPresent like the present panel, read from its
                // own field.
                GoodsPresent askFor = (GoodsPresent)Job.Field(cart, "askForCtl");
                Job.Click(askFor, "OnClickChooseFriend");
                FriendUI_SimpleItem row = null;
                Assert.True(Job.RunUntil(() => (row = Array.Find(askFor.GetComponentsInChildren<FriendUI_SimpleItem>(), r => r.m_FriendInfo != null && r.m_FriendInfo.m_nRoleID == friend.Role.RoleID)) != null), "the chooser has no row for the friend");
                Job.Click(row, "OnClickEvent");
                Job.Click(askFor, "OnClickSend");
                // The friend's client must receive the ask-for naming the main role as the one
                // asking.
                GameMsg_S2C_MallMallBeAskedFor asked = friend.WaitFor<GameMsg_S2C_MallMallBeAskedFor>(GameMsgType.MSG_S2C_MALL_BEASKED);
                Assert.Equal(CommonLogicData.MainPlayerID, asked.nAskForRoleID);
                // The goods asked for are keyed by type; the cart's good must be among them.
                Assert.True(asked.dSelIndices.ContainsKey(good.GoodsData.m_nType));
                Assert.True(Job.RunUntil(() => !askFor.gameObject.activeSelf), "the ask-for window stayed open");
                // A successful ask-for closes its window and empties the cart.
                Assert.True(Job.RunUntil(() => MallCartData.Data.Count == 0), "the ask-for's result did not empty the cart");
                CloseBoxes();
                Job.Click(cart, "OnClickClose");
                Job.Click(mall, "OnClick_Return");
                Assert.True(Job.RunUntil(() => UIMgr.IsUIShowing(UIFlag.ui_world)), "not back in the world");
            }
        }

        /// <summary>
        /// The storage page shows a free cell for each place the storage holds and locked cells after
        /// them; a locked cell clicked and its cost agreed, the server grows the storage for gold and the
        /// page shows the new free cells.
        /// </summary>
        [Fact]
        public void StorageGrowsForGoldFromALockedCellOfItsPage()
        {
            ItemBagControl bag = OpenBag();
            Assert.True(Job.RunUntil(() => ItemBagData.m_StorageCapacity > 0));
            // Capacity before the growth.
            int capacity = ItemBagData.m_StorageCapacity;
            Job.Click(bag, "OnClickSwitch");
            ItemBagStoreItem[] cells = StoreCells(bag);
            // Only unlocked cells have an item base, so their count equals the capacity: with
            // capacity 20, twenty cells.
            Assert.Equal(capacity, Array.FindAll(cells, c => c.ItemBase != null).Length);

            uint gold = CommonLogicData.MainPlayer.RoleAttr.Money;
            // The first cell without an item base is a locked one; clicking it offers the growth.
            Job.Click(Array.Find(cells, c => c.ItemBase == null), "OnClick");
            Job.Click(Box, "OnClickYes");
            // The growth adds 10 places and costs 100 gold: with capacity 20 and 1000 gold, the
            // waits end at 30 and 900.
            Assert.True(Job.RunUntil(() => ItemBagData.m_StorageCapacity == capacity + 10));
            Assert.True(Job.RunUntil(() => CommonLogicData.MainPlayer.RoleAttr.Money == gold - 100));
            // The page has a fixed number of cells, so the unlocked count is capped there: with 24
            // cells and capacity 30, 24.
            Assert.True(Job.RunUntil(() => Array.FindAll(cells, c => c.ItemBase != null).Length == Math.Min(capacity + 10, cells.Length)));
            Job.Click(bag, "OnClickSwitch");
            Job.Click(bag, "OnClickReturn");
            Job.Frames(10);
        }
    

        /// <summary>
        /// Two clothes put on from their bag rows and saved are worn; the worn hair keeps its row in the
        /// bag (found by its name), and that row clicked and saved takes it off, the shoes still worn.
        /// </summary>
        [Fact]
        public void AWornClothIsTakenOffFromItsBagRow()
        {
            ItemBagControl bag = OpenBag();
            PlayerItem roleItem = CommonLogicData.MainPlayer.RoleItem;
            // Each cloth's slot is read from its equip item, so the checks index the fitting and
            // the worn clothes by that slot.
            ItemCloth_Type hair = (ItemCloth_Type)((CEquipItem)roleItem.GetItemByType(10001)).GetClothPos();
            ItemCloth_Type shoes = (ItemCloth_Type)((CEquipItem)roleItem.GetItemByType(11201)).GetClothPos();
            ClickBagItem(bag, 10001);
            ClickBagItem(bag, 11201);
            // Clicking both rows puts both clothes on the fitting; save then wears them.
            Assert.True(Job.RunUntil(() => bag.Fitting.FittingCloths[hair] != null && bag.Fitting.FittingCloths[shoes] != null));
            Job.Click(bag, "OnClickSave");
            Assert.True(Job.RunUntil(() => roleItem.GetCurrentEquip(hair) != null && roleItem.GetCurrentEquip(shoes) != null));

            // Clicking the worn hair's row again clears its fitting slot.
            ClickBagItem(bag, 10001);
            Assert.True(Job.RunUntil(() => bag.Fitting.FittingCloths[hair] == null));
            Job.Click(bag, "OnClickSave");
            Assert.True(Job.RunUntil(() => roleItem.GetCurrentEquip(hair) == null));
            // Taking the hair off leaves the shoes worn.
            Assert.Equal(11201u, roleItem.GetCurrentEquip(shoes).ItemInfo.m_nType);
            Job.Click(bag, "OnClickReturn");
            Job.Frames(10);
        }
    

        /// <summary>
        /// The mall's search panel: a name typed and searched shows only the goods whose name holds it,
        /// another name its own goods, and a name no good holds shows none and tells so.
        /// </summary>
        [Fact]
        public void MallSearchByNameShowsOnlyTheGoodsNamed()
        {
            UnityEngine.Object.FindObjectOfType<WorldScene>().gameObject.SendMessage("OnShopClick");
            UIMallControl mall = Job.Shown<UIMallControl>(UIFlag.ui_mall);
            MallGoodsGrid grid = (MallGoodsGrid)Job.Field(mall, "m_MallGoodsGrid");
            // The types of the filled grid rows, read again on each call.
            Func<List<uint>> rows = () => new List<MallGoodsItem>(grid.GetComponentsInChildren<MallGoodsItem>()).FindAll(r => r.GoodsData != null).ConvertAll(r => r.GoodsData.m_nType);
            // More than two goods before searching, so a single row after a search shows the
            // search narrowed the list.
            Assert.True(Job.RunUntil(() => rows().Count > 2));

            // Each name is taken from the mall's entry for the good, so no other good's name may
            // hold it.
            foreach (uint good in new uint[] { 10801, 11201 })
            {
                SearchMall(mall, MallGoodsData.GetMallGoods(good).m_ItemInfo.m_strName);
                Assert.True(Job.RunUntil(() => rows().Count == 1 && rows()[0] == good), "rows for " + good + ": " + string.Join(",", rows()));
            }
            // A name no good holds gives the empty-search tip and no rows.
            SearchMall(mall, "No such goods");
            TipShown("Goods Search Goods Null");
            CloseBoxes();
            Assert.Empty(rows());
            Job.Click(mall, "OnClick_Return");
            Job.Shown<UIWnd>(UIFlag.ui_world);
        }

        /// <summary>
        /// Opens the mall's search panel, types the name into its input and searches by name, as
        /// the panel's button does.
        /// </summary>
        private static void SearchMall(UIMallControl mall, string name)
        {
            Job.Click(mall, "OnClick_SearchGoods");
            SearchUI search = mall.GetComponentInChildren<SearchUI>();
            ((UIInput)Job.Field(search, "m_InputText")).text = name;
            Job.Click(search, "OnClickSearchName");
        }

        /// <summary>
        /// The mall's photo button takes a shot of the screen: the capture effect plays, and at its end the
        /// sharing window opens with the shot; closing it leaves the mall, whose return goes back to the world.
        /// </summary>
        [Fact]
        public void TheMallsPhotoButtonOpensTheSharingWindowWithTheShot()
        {
            UnityEngine.Object.FindObjectOfType<WorldScene>().gameObject.SendMessage("OnShopClick");
            UIMallControl mall = Job.Shown<UIMallControl>(UIFlag.ui_mall);
            // The photo control is found in the scene while the mall is showing.
            PhotoCaptureControl photo = UnityEngine.Object.FindObjectOfType<PhotoCaptureControl>();
            Job.Click(photo, "OnClickPhotoBtn");
            // The capture camera shows while the effect plays.
            Assert.True(Job.RunUntil(() => ((GameObject)Job.Field(photo, "m_AniCamera")).activeSelf), "no capture effect");
            // The sharing window is not open yet while the effect plays; it opens at the effect's
            // end.
            Assert.False(UIMgr.IsUIShowing(UIFlag.ui_communitysharing));
            // Job.Shown waits for the sharing window, which then must hold the shot as its
            // texture.
            CommunitySharingUI_Ctrl sharing = Job.Shown<CommunitySharingUI_Ctrl>(UIFlag.ui_communitysharing);
            Assert.NotNull(((UITexture)Job.Field(sharing, "m_PhotoTexture")).mainTexture);

            Job.Click(sharing, "OnCloseClickEvent");
            Assert.False(UIMgr.IsUIShowing(UIFlag.ui_communitysharing));
            // The cart is cleared before the return, so leaving the mall asks nothing about it.
            MallCartData.Clear();
            Job.Click(mall, "OnClick_Return");
            Assert.True(Job.RunUntil(() => UIMgr.IsUIShowing(UIFlag.ui_world)));
        }

        /// <summary>
        /// A shot shared from the sharing window: its file is a PNG of the shot's size, and the text passed on to
        /// the social platform is not empty.
        /// </summary>
        [Fact]
        public void ASharedPhotosFileIsAPictureAndItsTextIsNotEmpty()
        {
            UnityEngine.Object.FindObjectOfType<WorldScene>().gameObject.SendMessage("OnShopClick");
            UIMallControl mall = Job.Shown<UIMallControl>(UIFlag.ui_mall);
            Job.Click(UnityEngine.Object.FindObjectOfType<PhotoCaptureControl>(), "OnClickPhotoBtn");
            CommunitySharingUI_Ctrl sharing = Job.Shown<CommunitySharingUI_Ctrl>(UIFlag.ui_communitysharing);
            // The shot shown in the window; the file's size is checked against it.
            Texture shot = ((UITexture)Job.Field(sharing, "m_PhotoTexture")).mainTexture;
            // The share writes its result to the console, so output is sent to a string writer
            // while the share runs and the old writer is put back after.
            TextWriter console = Console.Out;
            StringWriter shared = new StringWriter();
            Console.SetOut(shared);
            Job.Click(sharing, "OnWechatClick");
            Console.SetOut(console);
            Assert.False(UIMgr.IsUIShowing(UIFlag.ui_communitysharing));

            // The file the share wrote, at the path the window keeps.
            byte[] png = File.ReadAllBytes((string)Job.Field(sharing, "m_FilePathTemp"));
            // The eight-byte PNG signature.
            Assert.Equal(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, png[..8]);
            // Width and height are the header chunk's first two big-endian fields, at offsets 16
            // and 20.
            Assert.Equal(shot.width, BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)));
            Assert.Equal(shot.height, BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20)));
            MemoryStream rows = new MemoryStream();
            // The chunk after the header starts at 33 with its length, and its data at 41; that
            // data is unpacked as one zlib stream.
            new ZLibStream(new MemoryStream(png, 41, BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(33))), CompressionMode.Decompress).CopyTo(rows);
            // Each row is one filter byte and four bytes a pixel: a 100 by 50 shot unpacks to 50
            // times 401, 20050 bytes.
            Assert.Equal(shot.height * (shot.width * 4 + 1), rows.Length);
            // The console text must hold this phrase followed by at least one character, so the
            // shared text is not empty.
            Assert.Matches(" not shared to 2: .", shared.ToString());

            MallCartData.Clear();
            Job.Click(mall, "OnClick_Return");
            Assert.True(Job.RunUntil(() => UIMgr.IsUIShowing(UIFlag.ui_world)));
        }
    }
}
