using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Charge;
using PrideLor.Client.Logic.Itembag;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Logic.PlayerBuff;
using PrideLor.Client.Network;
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
        private readonly WorldFixture m_World;

        public ItemMallJobTests(WorldFixture world)
        {
            m_World = world;
            // An earlier test that failed halfway may have left the role elsewhere: this one starts in the world again.
            m_World.EnterAgainUnless(() => UIMgr.IsUIShowing(UIFlag.ui_world));
        }

        private static TipsBoxControl Box
        {
            get { return UnityEngine.Object.FindObjectOfType<TipsBoxControl>(); }
        }

        /// <summary>
        /// The text of the tips box once it shows one that holds the text (the test fails when none).
        /// </summary>
        private static string TipShown(string part)
        {
            Assert.True(Job.RunUntil(() => Box != null && Box.gameObject.activeSelf && ((UILabel)Job.Field(Box, "m_TipsLabel")).text.Contains(part)),
                "no tip with " + part + (Box != null ? ", shown: " + ((UILabel)Job.Field(Box, "m_TipsLabel")).text : string.Empty));
            return ((UILabel)Job.Field(Box, "m_TipsLabel")).text;
        }

        private static void CloseBoxes()
        {
            TipsBoxControl.HideAllTipsBox();
        }

        private static ItemBagControl OpenBag()
        {
            UIMgr.ShowUISync(UIFlag.ui_itembag, UIFlag.ui_world, null, UIFlag.ui_world);
            return Job.Shown<ItemBagControl>(UIFlag.ui_itembag);
        }

        /// <summary>
        /// The bag's row for the item, found by its name in the bag's search panel.
        /// </summary>
        private static ItemBag_Item BagRow(ItemBagControl bag, uint itemType)
        {
            Job.Click(bag, "OnClickSearch");
            SearchUI search = bag.GetComponentInChildren<SearchUI>();
            ((UIInput)Job.Field(search, "m_InputText")).text = CommonLogicData.MainPlayer.RoleItem.GetItemByType(itemType).ItemInfo.m_strName;
            Job.Click(search, "OnClickSearchName");
            ItemBag_Item row = null;
            Assert.True(Job.RunUntil(() => (row = Array.Find(bag.GetComponentsInChildren<ItemBag_Item>(), r => r.BagUnitItem != null && r.BagUnitItem.ItemInfo.m_nType == itemType)) != null), "no row for " + itemType);
            return row;
        }

        private static void ClickBagItem(ItemBagControl bag, uint itemType)
        {
            Job.Click(BagRow(bag, itemType), "OnClickItem");
        }

        [Fact]
        public void UsingADoubleExpCardGivesItsBuffToTheBuffList()
        {
            ItemBagControl bag = OpenBag();
            uint before = CommonLogicData.MainPlayer.RoleItem.GetAllItemTotalCount(50005);
            ClickBagItem(bag, 50005);
            ItemBagMutipleUse use = (ItemBagMutipleUse)Job.Field(bag, "m_MutipleUse");
            Assert.True(use.gameObject.activeSelf);
            Job.Click(use, "OnConfirmClick");
            Job.Click(Box, "OnClickYes");
            TipShown("Mutiple Item Use Use Suc");
            CloseBoxes();
            Assert.Equal(before - 1, CommonLogicData.MainPlayer.RoleItem.GetAllItemTotalCount(50005));

            UIMgr.ShowUISync(UIFlag.ui_playerbuff);
            PlayerBuffUI_Ctrl buffs = Job.Shown<PlayerBuffUI_Ctrl>(UIFlag.ui_playerbuff);
            Assert.True(Job.RunUntil(() => PlayerBuffData.GetByType(BuffType.Exp).Count == 1));
            Assert.Equal(50005u, PlayerBuffData.GetByType(BuffType.Exp)[0].m_strItemType);
            Assert.False(((UILabel)Job.Field(buffs, "m_LabelTips")).gameObject.activeSelf);
            UIMgr.CloseUI(buffs);
            Job.Click(bag, "OnClickReturn");
            Job.Frames(10);
        }

        [Fact]
        public void OpeningALuckyBoxPutsAClothInTheBag()
        {
            ItemBagControl bag = OpenBag();
            uint boxes = CommonLogicData.MainPlayer.RoleItem.GetAllItemTotalCount(50003);
            int items = CommonLogicData.MainPlayer.RoleItem.GetItemList(Item_Column.ItemBagColumn_ClothCapsule).Count;
            int messages = MsgBoxData.ListMsg.Count;
            ClickBagItem(bag, 50003);
            ItemBagMutipleUse use = (ItemBagMutipleUse)Job.Field(bag, "m_MutipleUse");
            Job.Click(use, "OnConfirmClick");
            Job.Click(Box, "OnClickYes");
            Assert.True(Job.RunUntil(() => MsgBoxData.ListMsg.Count > messages));
            MsgBoxInfo reward = MsgBoxData.ListMsg[MsgBoxData.ListMsg.Count - 1];
            Assert.Equal(UIFlag.ui_reward, reward.m_UIFlag);
            Assert.Equal(boxes - 1, CommonLogicData.MainPlayer.RoleItem.GetAllItemTotalCount(50003));
            Assert.True(Job.RunUntil(() => CommonLogicData.MainPlayer.RoleItem.GetItemList(Item_Column.ItemBagColumn_ClothCapsule).FindAll(i => i != null && i.ItemInfo != null).Count > 0));
            Job.Click(bag, "OnClickReturn");
            Job.Frames(10);
        }

        [Fact]
        public void StorageTakesAnItemInAndGivesItBackAndGrowsForGold()
        {
            ItemBagControl bag = OpenBag();
            Assert.True(Job.RunUntil(() => ItemBagData.m_StorageCapacity == 10));
            MainPlayerItem roleItem = (MainPlayerItem)CommonLogicData.MainPlayer.RoleItem;
            Func<int> stored = () => roleItem.GetItemList(Item_Column.ItemBagColumn_Storage).FindAll(i => i != null && i.ItemInfo != null).Count;
            Func<bool> inBag = () => roleItem.GetItemList(Item_Column.ItemBagColumn_Expandable).Exists(i => i != null && i.ItemInfo != null && i.ItemInfo.m_nType == 50002);

            bag.OnPressItem(true);
            Assert.True(Job.RunUntil(() => bag.InArrange));
            bag.OnPressItem(false);
            Job.Click(BagRow(bag, 50002), "OnClickToStore");
            Job.Click(bag, "OnClickArrangeFinish");
            Assert.True(Job.RunUntil(() => stored() == 1));
            Assert.True(Job.RunUntil(() => !inBag()));

            Job.Click(bag, "OnClickSwitch");
            bag.OnPressItem(true);
            Assert.True(Job.RunUntil(() => bag.InArrange));
            bag.OnPressItem(false);
            ItemBagStoreItem cell = EngineLoop.CreatePlaceholder("ItemBagStoreItem").AddComponent<ItemBagStoreItem>();
            cell.InitItem(bag, roleItem.GetItemList(Item_Column.ItemBagColumn_Storage).Find(i => i != null && i.ItemInfo != null));
            Job.Click(cell, "OnClickToBag");
            Job.Click(bag, "OnClickArrangeFinish");
            Assert.True(Job.RunUntil(() => stored() == 0));
            Assert.True(Job.RunUntil(() => inBag()));

            uint gold = CommonLogicData.MainPlayer.RoleAttr.Money;
            cell.InitItem(bag, null);
            Job.Click(cell, "OnClick");
            Job.Click(Box, "OnClickYes");
            Assert.True(Job.RunUntil(() => ItemBagData.m_StorageCapacity == 20));
            Assert.True(Job.RunUntil(() => CommonLogicData.MainPlayer.RoleAttr.Money == gold - 100));
            Job.Click(bag, "OnClickSwitch");
            Job.Click(bag, "OnClickReturn");
            Job.Frames(10);
        }

        [Fact]
        public void SpecialMallListsItsPagesAndSellsForGoldOnceEachLimitedEdition()
        {
            UIMgr.ShowUISync(UIFlag.ui_specialmall);
            MallSpecialUI_Control mall = Job.Shown<MallSpecialUI_Control>(UIFlag.ui_specialmall);
            Assert.True(Job.RunUntil(() => MallSpecialData.m_GroupBuyingState == (byte)MallSpecialOpenState.ShowTime));

            // The limited edition tab, as its button shows it: its list asks for the first page.
            mall.ShowLimitedEdition();
            Func<MallSpecialUI_LimitedEditionItem[]> rows = () => Array.FindAll(UnityEngine.Object.FindObjectsOfType<MallSpecialUI_LimitedEditionItem>(), r => Job.Field(r, "m_ItemInfo") != null);
            Assert.True(Job.RunUntil(() => rows().Length == 4));
            MallSpecialUI_LimitedEditionItem first = rows()[0];
            uint gold = CommonLogicData.MainPlayer.RoleAttr.Money;

            Job.Click(first, "OnClickBuyBtn");
            Job.Click(Box, "OnClickYes");
            TipShown("bought");
            CloseBoxes();
            Assert.True(Job.RunUntil(() => CommonLogicData.MainPlayer.RoleAttr.Money < gold));

            // A second one is refused with the tip the client names for it.
            Job.Click(first, "OnClickBuyBtn");
            Job.Click(Box, "OnClickYes");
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
            Assert.True(Job.RunUntil(() => MallSpecialData.m_GroupBuyingState == (byte)MallSpecialOpenState.ShowTime));
            mall.ShowGroupBuying();
            Assert.True(Job.RunUntil(() => Array.FindAll(UnityEngine.Object.FindObjectsOfType<MallSpecialUI_GroupBuyingItem>(), r => Job.Field(r, "m_ItemInfo") != null).Length == 4));
            mall.ShowAuction();
            Assert.True(Job.RunUntil(() => Array.FindAll(UnityEngine.Object.FindObjectsOfType<MallSpecialUI_AuctionItem>(), r => Job.Field(r, "m_ItemInfo") != null).Length == 2));
            Job.Click(mall, "OnClickCloseBtn");
            Job.Frames(10);
        }

        [Fact]
        public void RechargeFromTheWorldShowsTheRulesAndIsNotPaid()
        {
            // The world's recharge button: a role that has not recharged yet sees the first recharge.
            Job.Click(UIMgr.GetUIWnd(UIFlag.ui_world), "OnClickRecharge");
            FirstReChargeUI_Control first = Job.Shown<FirstReChargeUI_Control>(UIFlag.ui_firstrecharge);
            Assert.True(Job.RunUntil(() => ChargeData.InitFirstRewardRuleFlag));
            Assert.NotEmpty(ChargeData.FirstChargeRewardsList);
            Job.Click(first, "OnClickDetail");
            ReChargeUI_Ctrl rules = Job.Shown<ReChargeUI_Ctrl>(UIFlag.ui_recharge);
            Assert.Equal(3, ChargeData.FirstChargeRewardRuleList.Count);

            uint pt = CommonLogicData.MainPlayer.RoleAttr.Pt;
            Job.Click(rules, "OnRechargeClickEvent");
            Job.Frames(30);
            Assert.False(Box != null && Box.gameObject.activeSelf, Box != null ? ((UILabel)Job.Field(Box, "m_TipsLabel")).text : null);
            Assert.Equal(pt, CommonLogicData.MainPlayer.RoleAttr.Pt);
            Assert.False(CommonLogicData.MainPlayer.RoleAttr.HasFirstReCharge);
            Job.Click(first, "OnClickCloseBtn");
            Job.Frames(10);
        }

        [Fact]
        public void TheBagPickHandsTheClothPickedToItsCaller()
        {
            Dictionary<ItemCloth_Type, uint> saved = null;
            ItemBagPickParam param = new ItemBagPickParam();
            param.m_ClothTypeArr = new ItemCloth_Type[] { ItemCloth_Type.ItemCloth_Type_Body, ItemCloth_Type.ItemCloth_Type_Leg };
            param.m_SaveCallBack = picks => saved = picks;
            UIMgr.ShowUISync(UIFlag.ui_itembagpick, param);
            ItemBagPickCtrl pick = Job.Shown<ItemBagPickCtrl>(UIFlag.ui_itembagpick);
            UIItemBagPickGrid_ItemCtrl grid = (UIItemBagPickGrid_ItemCtrl)Job.Field(pick, "m_ItemBagGrid");

            UI_ItemBagPickItem row = null;
            Assert.True(Job.RunUntil(() => (row = Array.Find(pick.GetComponentsInChildren<UI_ItemBagPickItem>(), r => r.ItemBase != null && r.ItemBase.ItemInfo.m_nType == 10801)) != null), "no row for 10801");
            Job.Click(row, "OnClickItem");
            Assert.True(Job.RunUntil(() => grid.Fitting.CurrentFittingCloths.ContainsValue(10801)));
            Job.Click(grid, "OnClickSave");
            Assert.Equal(10801u, saved[ItemCloth_Type.ItemCloth_Type_Body]);
            Job.Click(pick, "OnClickReturn");
            Job.Frames(10);
        }

        [Fact]
        public void AFriendAskedForGoodsBuysThemForTheAskerWithItsGold()
        {
            using (SecondClient asker = new SecondClient("ask" + Environment.TickCount, "Asker" + Environment.TickCount))
            {
                int messages = MsgBoxData.ListMsg.Count;
                GameMsg_C2S_MallAskFor ask = new GameMsg_C2S_MallAskFor() { nDestRoleID = CommonLogicData.MainPlayer.RoleAttr.RoleID, strInfo = "Please" };
                ask.lGoods.Add(new MallGood() { m_nType = 10801, m_nIndexInMap = 0 });
                asker.Send(ask);
                Assert.Equal(0, asker.WaitFor<GameMsg_S2C_MallMallAskForResult>(GameMsgType.MSG_S2C_MALL_ASKFORRESULT).nResult);
                Assert.True(Job.RunUntil(() => MsgBoxData.ListMsg.Count > messages));
                MsgBoxInfo asked = MsgBoxData.ListMsg[MsgBoxData.ListMsg.Count - 1];
                Assert.Equal(UIFlag.ui_askforby, asked.m_UIFlag);

                uint gold = CommonLogicData.MainPlayer.RoleAttr.Money;
                UIMgr.ShowUISync(asked.m_UIFlag, asked.m_WndData);
                GoodsAskForBy window = Job.Shown<GoodsAskForBy>(UIFlag.ui_askforby);
                Job.Click(window, "OnClickSend");
                TipShown("The gift was sent.");
                CloseBoxes();
                Assert.True(Job.RunUntil(() => CommonLogicData.MainPlayer.RoleAttr.Money == gold - 500));
                GameMsg_S2C_RefreshItem got = asker.WaitFor<GameMsg_S2C_RefreshItem>(GameMsgType.MSG_S2C_RefreshItem);
                Assert.Equal(10801u, got.nItemType);
            }
        }

        [Fact]
        public void MonthCardIsRefusedForTooFewMCoinsAndRechargeIsNotPaid()
        {
            UIMgr.ShowUISync(UIFlag.ui_monthcard);
            MonthCard_Control card = Job.Shown<MonthCard_Control>(UIFlag.ui_monthcard);
            Job.Click(card, "OnOpenClick");
            Job.Click(Box, "OnClickYes");
            TipShown("Goods Ask For Charge");
            Job.Click(Box, "OnClickYes");
            Job.Frames(20);
            Assert.Equal(0u, CommonLogicData.MainPlayer.RoleAttr.Pt);
            Assert.False(ChargeData.RechargeBlacklist);
            CloseBoxes();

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
            ClickBagItem(bag, 31005);
            ItemBagMutipleUse use = (ItemBagMutipleUse)Job.Field(bag, "m_MutipleUse");
            Job.Click(use, "OnConfirmClick");
            Job.Click(Box, "OnClickYes");
            Assert.True(Job.RunUntil(() => VIPData.Instance.VIPInfo.m_bValid));
            CloseBoxes();
            Job.Click(bag, "OnClickReturn");
            Job.Frames(10);

            uint exp = VIPData.Instance.VIPInfo.m_nExp;
            UIMgr.ShowUISync(UIFlag.ui_vip);
            VIPUI_Control vip = Job.Shown<VIPUI_Control>(UIFlag.ui_vip);
            TipShown("VIP Get Growth");
            Assert.True(Job.RunUntil(() => VIPData.Instance.VIPInfo.m_nExp > exp && !VIPData.Instance.VIPInfo.m_bCanGetGrowth));
            CloseBoxes();
            Job.Click(vip, "OnClick_Close");
            Job.Frames(10);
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
            PhotoCaptureControl photo = UnityEngine.Object.FindObjectOfType<PhotoCaptureControl>();
            Job.Click(photo, "OnClickPhotoBtn");
            Assert.True(Job.RunUntil(() => ((GameObject)Job.Field(photo, "m_AniCamera")).activeSelf), "no capture effect");
            Assert.False(UIMgr.IsUIShowing(UIFlag.ui_communitysharing));
            CommunitySharingUI_Ctrl sharing = Job.Shown<CommunitySharingUI_Ctrl>(UIFlag.ui_communitysharing);
            Assert.NotNull(((UITexture)Job.Field(sharing, "m_PhotoTexture")).mainTexture);

            Job.Click(sharing, "OnCloseClickEvent");
            Assert.False(UIMgr.IsUIShowing(UIFlag.ui_communitysharing));
            MallCartData.Clear();
            Job.Click(mall, "OnClick_Return");
            Assert.True(Job.RunUntil(() => UIMgr.IsUIShowing(UIFlag.ui_world)));
        }
    }
}
