/*
 * Drives the game client through screens of the personal board, the world, the handbook, the
 * wedding room and the mail, calling the handlers their buttons call, then checks client data and,
 * where a second client takes part, the server's replies. Because of the class fixture, every test
 * shares one WorldFixture, and the constructor puts the role back in the world before each one.
 * Most tests close their windows at the end so the next test finds the world again. Active<T>
 * finds the live list rows and panels, and Box finds the confirm box a click raised. Waits go
 * through Job.RunUntil, whose result is asserted, so a condition that never holds fails the test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Handbook;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Logic.Handbook;
using PrideLor.Client.Logic.Medal;
using PrideLor.Client.Logic.Rank;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Logic.PlayerBuff;
using PrideLor.Client.Logic.Vehicle;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Vehicle;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.Medal;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The handbook, cloth effects, vehicles, medals, exchange seal, transforms and ranking of a new
    /// role, from the start scene against the whole stand-in server, each step the handler a screen's
    /// button calls.
    /// </summary>
    [Collection("Engine")]
    public class GalleryJobTests : IClassFixture<WorldFixture>
    {
        /// <summary>
        /// The fixture xUnit shares across the class; its Server also mails items to the role in
        /// the exchange seal test.
        /// </summary>
        private readonly WorldFixture m_World;

        /// <summary>
        /// xUnit builds a new instance for each test, so this constructor runs before every test
        /// with the same fixture.
        /// </summary>
        public GalleryJobTests(WorldFixture world)
        {
            m_World = world;
            // An earlier test that failed halfway may have left the role elsewhere: this one starts in the world again.
            m_World.EnterAgainUnless(() => UIMgr.IsUIShowing(UIFlag.ui_world));
        }

        /// <summary>
        /// Returns the first component of type T, in the order FindObjectsOfType gives, that is
        /// active in the hierarchy and passes match, or null when none does. Tests use the null
        /// inside RunUntil lambdas to wait until a row appears.
        /// </summary>
        private static T Active<T>(Func<T, bool> match) where T : Component
        {
            // The activeInHierarchy check leaves out rows whose object or parents are switched
            // off, such as hidden cells of a pooled list.
            return Array.Find(UnityEngine.Object.FindObjectsOfType<T>(), c => c.gameObject.activeInHierarchy && match(c));
        }

        /// <summary>
        /// Whichever TipsBoxControl Unity finds first. Tests read it right after a click that
        /// raises a confirm box, then click its yes handler.
        /// </summary>
        private static TipsBoxControl Box
        {
            get { return UnityEngine.Object.FindObjectOfType<TipsBoxControl>(); }
        }

        /// <summary>
        /// The medal window from the personal board: the goal of level 1 gives its medal, worn in
        /// its kind's slot; on the exchange tab two medal points buy a medal; on the worn tab the
        /// score counts both and the exchanged medal is chosen to show.
        /// </summary>
        [Fact]
        public void MedalTakenExchangedAndShown()
        {
            // Opens the board so that its PersonalBoard_PersonInfo exists for the medal button
            // click two lines down.
            Job.Click(UnityEngine.Object.FindObjectOfType<PersonalBoard_BoardControl>(), "OnClickShowBtn");
            Job.Frames(5);
            Job.Click(UnityEngine.Object.FindObjectOfType<PersonalBoard_PersonInfo>(), "OnClickMedalBtn");
            // Job.Shown gives the window control that the medal flag's UI shows. Later steps
            // switch its tabs through ChangeTab.
            MedalUI_Ctrl medal = Job.Shown<MedalUI_Ctrl>(UIFlag.ui_medal);
            MedalUI_GettingMedalItem goal = null;
            // The goal variable is assigned inside the lambda, so after the wait it holds the row
            // whose condition rewards medal 101.
            Assert.True(Job.RunUntil(() => (goal = Active<MedalUI_GettingMedalItem>(g => ((MedalConditionInfo)Job.Field(g, "m_nCurInfo")).m_nRewardMedalID == 101)) != null));
            // The get button is enabled at once, so the level 1 goal already counts as met for a
            // new role.
            Assert.True(((UIImageButton)Job.Field(goal, "m_btnGet")).isEnabled);
            Job.Click(goal, "OnClickEvent");
            Job.Click(Box, "OnClickYes");
            // The claimed medal ends up worn in the Honour slot without a separate wear step.
            Assert.True(Job.RunUntil(() => MedalData.GetMedalIDOnUsingPos((byte)MedalKindEnum.Honour) == 101));
            // Clears leftover tips so that the next Box lookup, which takes any TipsBoxControl it
            // finds, does not meet this one.
            TipsBoxControl.HideAllTipsBox();

            // The count of item 31295 is read before the exchange. It should drop by exactly 2
            // after the exchange.
            uint points = CommonLogicData.MainPlayer.RoleItem.GetAllItemTotalCount(31295);
            medal.ChangeTab(MedalUI_Ctrl.TabEnum.Exchange);
            MedalUI_ExchangeItem fashion = null;
            Assert.True(Job.RunUntil(() => (fashion = Active<MedalUI_ExchangeItem>(e => ((MedalInfo)Job.Field(e, "m_curMedalInfo")).m_nID == 201)) != null));
            Job.Click(fashion, "OnClick_Exchange");
            // The exchanged medal 201 lands in the Fashion slot, again with no wear step.
            Assert.True(Job.RunUntil(() => MedalData.GetMedalIDOnUsingPos((byte)MedalKindEnum.Fashion) == 201));
            Assert.Equal(points - 2, CommonLogicData.MainPlayer.RoleItem.GetAllItemTotalCount(31295));
            TipsBoxControl.HideAllTipsBox();

            medal.ChangeTab(MedalUI_Ctrl.TabEnum.Equip);
            MedalUI_MedalEquip equip = (MedalUI_MedalEquip)Job.Field(medal, "m_medalEquip");
            // The score label should read "30" once both medals 101 and 201 are held. The text is
            // compared as a string.
            Assert.True(Job.RunUntil(() => ((UILabel)Job.Field(equip, "m_LblScore")).text == "30"));
            MedalUI_MedalEquipItem worn = null;
            // The null check comes before the cast because an empty slot row has no medal info,
            // and && stops before the m_nID read.
            Assert.True(Job.RunUntil(() => (worn = Active<MedalUI_MedalEquipItem>(e => Job.Field(e, "m_curMedalInfo") != null && ((MedalInfo)Job.Field(e, "m_curMedalInfo")).m_nID == 201)) != null));
            // The click on the worn medal comes between opening and finishing the hook mode.
            // CheckMedalOnShow(201) confirms the choice took.
            Job.Click(equip, "OnClick_OpenHookModel");
            Job.Click(worn, "OnBtnClick");
            Job.Click(equip, "OnClick_FinishHookModel");
            Assert.True(Job.RunUntil(() => MedalData.CheckMedalOnShow(201)));

            medal.ChangeTab(MedalUI_Ctrl.TabEnum.Library);
            // The library tab must show exactly four active rows.
            Assert.True(Job.RunUntil(() => Array.FindAll(UnityEngine.Object.FindObjectsOfType<MedalUI_LibraryItem>(), i => i.gameObject.activeInHierarchy).Length == 4));
            Job.Click(medal, "OnClick_Close");
            Job.Frames(5);
        }

        /// <summary>
        /// The personal board's library button opens the handbook; its cloth page lists the
        /// costumes of the handbook table that the role's sex wears and asks for their counts; an
        /// entry's detail collects it, counted and listed in the role's collection.
        /// </summary>
        [Fact]
        public void HandbookListsCostumesAndCollectsOne()
        {
            Job.Click(UnityEngine.Object.FindObjectOfType<PersonalBoard_BoardControl>(), "OnClickLibrary");
            HandbookUI_Ctrl handbook = Job.Shown<HandbookUI_Ctrl>(UIFlag.ui_handbook);
            Job.Click(handbook, "OnShowCloth");
            // Waits until the handbook data has arrived before the cloth rows are counted.
            Assert.True(Job.RunUntil(() => HandbookData.HasGetHandbookInfo));
            // Item types of the active cloth rows that hold an entry. Rows without an entry are
            // left out, so empty cells do not count.
            Func<List<uint>> shown = () => Array.FindAll(UnityEngine.Object.FindObjectsOfType<HandbookUI_ClothLibraryItem>(), i => i.gameObject.activeInHierarchy && Job.Field(i, "mHandbookInfo") != null)
                .Select(i => ((CHandbookInfo)Job.Field(i, "mHandbookInfo")).mItemType).ToList();
            // The sex the role is not. Items needing that sex are excluded, while items for either
            // sex stay wearable.
            Sex_Type other = CommonLogicData.MainPlayer.RoleAttr.IsBoy ? Sex_Type.Female : Sex_Type.Male;
            List<uint> wearable = PrideLor.Client.Data.StaticData.HandbookInfoMgr.ListHandbookInfo.Select(i => i.mItemType)
                .Where(t => PrideLor.Client.Data.StaticData.ItemDataMgr.GetByID(t).m_SexNeed != other).ToList();
            // A page holds at most eight rows. For example, 11 wearable costumes show 8 rows, and
            // 5 show 5.
            Assert.True(Job.RunUntil(() => shown().Count == Math.Min(8, wearable.Count)));
            // Assert.Subset takes the larger set first, so every type shown must be wearable.
            Assert.Subset(new HashSet<uint>(wearable), new HashSet<uint>(shown()));

            // No wait is needed here because the row count was already waited for. The row for
            // item type 10801 is found among the listed rows.
            HandbookUI_ClothLibraryItem top = Active<HandbookUI_ClothLibraryItem>(i => Job.Field(i, "mHandbookInfo") != null && ((CHandbookInfo)Job.Field(i, "mHandbookInfo")).mItemType == 10801);
            Job.Click(top, "OnClickEvent");
            HandbookUI_DetailCtrl detail = Active<HandbookUI_DetailCtrl>(d => true);
            Assert.NotNull(detail);
            Job.Frames(5);
            Job.Click(detail, "OnClickCollect");
            // GetCollectmount(10801) goes from the role's empty collection to 1.
            Assert.True(Job.RunUntil(() => HandbookData.GetCollectmount(10801) == 1));
            Job.Click(detail, "OnClickClose");

            Job.Click(Active<HandbookUI_ClothLibraryCtrl>(l => true), "OnClickMyCollect");
            // SequenceEqual checks both count and content, so the collection filter shows 10801
            // and nothing else.
            Assert.True(Job.RunUntil(() => shown().SequenceEqual(new uint[] { 10801 })));

            // The cloth effect page lists the effect suits with the role's progress (its starry top
            // carries one of the suit's effects).
            handbook.BackToMainUI();
            Job.Click(handbook, "OnShowClothEffect");
            ClothEffect_LibraryItem suit = null;
            // Waits for a suit row whose data has been filled in.
            Assert.True(Job.RunUntil(() => (suit = Active<ClothEffect_LibraryItem>(i => i.SuitData != null)) != null));
            Assert.Equal(1u, suit.SuitData.SuitInfo.ID);
            Assert.True(suit.SuitData.m_Progress >= 25);
            // The row's progress must equal what the bag computes for suit 1, so the page shows
            // the data and not its own figure.
            Assert.Equal(CommonLogicData.MainPlayer.RoleItem.GetClothEffectHandbookcProgress(1).m_CompleteProgress, suit.SuitData.m_Progress);
            Job.Click(handbook, "OnClickCloseBtn");
            Job.Frames(5);
        }

        /// <summary>
        /// The item on the pick panel (its coat or pant page, or its seals), picked and confirmed.
        /// </summary>
        private static void Pick(ClothEffect_PickCtrl pick, string page, uint itemType)
        {
            // A null page skips the tab click. The seal pick uses this, because seals have no coat
            // or pant tab.
            if (page != null)
            {
                Job.Click(pick, page);
            }
            ClothEffect_PickItem item = null;
            // The m_ItemBase null check skips empty cells before the cast. Rows are matched by the
            // type of their item.
            Assert.True(Job.RunUntil(() => (item = Active<ClothEffect_PickItem>(i => Job.Field(i, "m_ItemBase") != null && ((CItemBase)Job.Field(i, "m_ItemBase")).ItemInfo.m_nType == itemType)) != null));
            Job.Click(item, "OnClick");
            // The item click selects the row; the confirm then hands the choice back to whichever
            // panel opened the pick panel.
            Job.Click(pick, "OnClickConfirm");
        }

        /// <summary>
        /// The cloth effect window from the handbook: the level-up panel raises the starry top's
        /// effect a level for its crystals and gold; the replace panel puts a seal's effect on the
        /// jeans, and the success window shows it.
        /// </summary>
        [Fact]
        public void ClothEffectLevelledUpAndReplaced()
        {
            Job.Click(UnityEngine.Object.FindObjectOfType<PersonalBoard_BoardControl>(), "OnClickLibrary");
            HandbookUI_Ctrl handbook = Job.Shown<HandbookUI_Ctrl>(UIFlag.ui_handbook);
            handbook.OpenClothEffect();
            UIClothEffect_Ctrl effects = Job.Shown<UIClothEffect_Ctrl>(UIFlag.ui_clotheffect);
            PlayerItem bag = CommonLogicData.MainPlayer.RoleItem;
            // Crystals (item 31300) and money are read before the level-up, for the cost checks
            // after it.
            uint crystals = bag.GetAllItemTotalCount(31300);
            uint gold = CommonLogicData.MainPlayer.RoleAttr.Money;

            Job.Click(effects, "OnClickLevelUp");
            ClothEffect_LevelUpCtrl levelUp = (ClothEffect_LevelUpCtrl)Job.Field(effects, "m_LevelUpCtrl");
            // One pick panel serves both the level-up panel and the replace panel.
            ClothEffect_PickCtrl pick = (ClothEffect_PickCtrl)Job.Field(effects, "m_PickUpUI");
            Job.Click(levelUp, "OnClickPickItem");
            Pick(pick, "OnChooseCoat", 10802);
            // Waits until the level-up panel has the chosen effect and m_InLoadPlayer is false, so
            // the level-up click does not come during that load.
            Assert.True(Job.RunUntil(() => Job.Field(levelUp, "m_CurEffectInfo") != null && !(bool)Job.Field(levelUp, "m_InLoadPlayer")));
            Job.Click(levelUp, "OnClickLevelUp");
            Job.Click(Box, "OnClickYes");
            // The starry top's effect id should change to 1102 once the server answers.
            Assert.True(Job.RunUntil(() => ((CEquipItem)bag.GetItemByType(10802)).m_EffectId == 1102));
            // The crystal count is asserted directly after the effect wait, while the money is
            // polled until it drops by 100.
            Assert.Equal(crystals - 2, bag.GetAllItemTotalCount(31300));
            Assert.True(Job.RunUntil(() => CommonLogicData.MainPlayer.RoleAttr.Money == gold - 100));
            Job.Click(levelUp, "OnClickClose");

            Job.Click(effects, "OnClickReplace");
            ClothEffect_ReplaceCtrl replace = (ClothEffect_ReplaceCtrl)Job.Field(effects, "m_ReplaceCtrl");
            Job.Click(replace, "OnClickClothItem");
            // The jeans (10901) are picked from the pant tab. Five frames then pass before the
            // seal slot is opened.
            Pick(pick, "OnChoosePant", 10901);
            Job.Frames(5);
            Job.Click(replace, "OnClickSealItem");
            Pick(pick, null, 31301);
            // The chosen seal must be stored in the replace panel before the replace click uses
            // it.
            Assert.True(Job.RunUntil(() => (uint)Job.Field(replace, "m_ChooseSealItemType") == 31301));
            Job.Frames(5);
            Job.Click(replace, "OnClickReplace");
            Job.Click(Box, "OnClickYes");
            // The success window must show; Job.Shown waits for it. The jeans' effect is then read
            // straight away as 1201.
            Job.Shown<UIClothEffectSucCtrl>(UIFlag.ui_clotheffectsuc);
            Assert.Equal(1201u, ((CEquipItem)bag.GetItemByType(10901)).m_EffectId);
            // The success window is hidden by its flag, not by a button handler.
            UIMgr.HideUI(UIFlag.ui_clotheffectsuc);
            Job.Click(replace, "OnClickClose");
            Job.Click(effects, "OnClickClose");
            Job.Click(handbook, "OnClickCloseBtn");
            Assert.True(Job.RunUntil(() => UIMgr.IsUIShowing(UIFlag.ui_world)));
        }

        /// <summary>
        /// In the couple's wedding room the vehicle button opens the vehicles of the bag; the two-seat
        /// one chosen and called, the main player rides it and invites the partner, who takes the
        /// free seat. Off again, the partner rides its own and invites the main player, whose
        /// message box opens the invitation; accepted, the main player rides with the partner.
        /// </summary>
        [Fact]
        public void VehicleCalledSharedAndJoined()
        {
            // The using block disposes the partner's client even when an assert throws.
            using (SecondClient partner = CoupleJobTests.Partner("Ride"))
            {
                WeddingRoomUI_Control room = WeddingRoomJobTests.CreateRoom(partner);
                Vehicle_StateControl buttons = (Vehicle_StateControl)Job.Field(room, "m_VehicleControl");
                Job.Click(buttons, "OnClickCallVehicleBtn");
                Vehicle_ChooseWnd choose = Job.Shown<Vehicle_ChooseWnd>(UIFlag.ui_vehicle);
                Vehicle_ChooseItem tandem = null;
                // The two-seat vehicle is bag item 40002. Its row is found by the item id it
                // holds.
                Assert.True(Job.RunUntil(() => (tandem = Active<Vehicle_ChooseItem>(i => (uint)Job.Field(i, "m_nItemID") == 40002)) != null));
                Job.Click(tandem, "OnCheckVehicle", true);
                Job.Click(choose, "OnClickCallBtn");
                // Riding only counts once the choose window is gone and the vehicle is the role's
                // own.
                Assert.True(Job.RunUntil(() => VehicleData.IsOnVehicle && VehicleData.IsMyVehicle && !UIMgr.IsUIShowing(UIFlag.ui_vehicle)));

                Job.Click(buttons, "OnClickInviteBtn");
                Vehicle_InviteWnd invite = Job.Shown<Vehicle_InviteWnd>(UIFlag.ui_vehicleinvite);
                // The invite list row for the partner is found by role id, and its own game object
                // is passed to the check handler.
                Vehicle_InviteItem guest = Active<Vehicle_InviteItem>(i => (uint)Job.Field(i, "m_nRoleID") == partner.Role.RoleID);
                Job.Click(guest, "OnCheckInvite", guest.gameObject);
                Job.Click(invite, "OnClickInviteBtn");
                // The partner's client waits for the invitation message, which must name the main
                // player as inviter.
                GameMsg_S2C_ReceiveCarpoolVehicle asked = partner.WaitFor<GameMsg_S2C_ReceiveCarpoolVehicle>(GameMsgType.MSG_S2C_ReceiveCarpoolVehicle);
                Assert.Equal(CommonLogicData.MainPlayerID, asked.m_nInviterID);
                // The reply echoes the vehicle, inviter and scene ids from the invitation, with
                // accept set.
                partner.Send(new GameMsg_C2S_ReplyCarpoolVehicle() { m_bAccept = true, m_nVehicleID = asked.m_nVehicleID, m_nInviterID = asked.m_nInviterID, m_nSceneID = asked.m_nSceneID });
                // An error type of 0 means the server took the reply.
                Assert.Equal(0, partner.WaitFor<GameMsg_S2C_ReplyCarpoolVehicleRes>(GameMsgType.MSG_S2C_ReplyCarpoolVehicleRes).m_nErrorType);
                // With the partner seated, the two-seat vehicle has no free seat left.
                Assert.True(Job.RunUntil(() => !VehicleData.CheckHaveSpace()));

                Job.Click(buttons, "OnClickCancelVehicleBtn");
                Assert.True(Job.RunUntil(() => !VehicleData.IsOnVehicle));
                // After the main player gets off, the partner calls its own vehicle 40002 in the
                // wedding scene by message, not through the client UI.
                partner.Send(new GameMsg_C2S_RequestUseVehicle() { m_nVehicleItemID = 40002, m_nSceneID = (ushort)SceneMove.Wedding });
                Assert.Equal(0, partner.WaitFor<GameMsg_S2C_RequestUseVehicleRes>(GameMsgType.MSG_S2C_RequestUseVehicleRes).m_nErrorType);
                partner.Send(new GameMsg_C2S_InviteCarpoolVehicle() { m_ListRoleID = new List<uint>() { CommonLogicData.MainPlayerID }, m_nSceneID = (ushort)SceneMove.Wedding });
                // The partner's invitation reaches the main player as an entry in the message box
                // list, not as an open window.
                Assert.True(Job.RunUntil(() => MsgBoxData.ListMsg.Exists(m => m.m_UIFlag == UIFlag.ui_vehiclereceive)));
                MsgBoxInfo entry = MsgBoxData.ListMsg.Find(m => m.m_UIFlag == UIFlag.ui_vehiclereceive);
                // Opens the entry's window with its own flag and window data, passing the message
                // box flag as the last argument.
                UIMgr.ShowUISync(entry.m_UIFlag, entry.m_WndData, UIFlag.ui_msgbox);
                Vehicle_ReceiveWnd receive = Job.Shown<Vehicle_ReceiveWnd>(UIFlag.ui_vehiclereceive);
                // The receive window names the inviting partner.
                Assert.Equal(partner.Role.RoleName, ((UILabel)Job.Field(receive, "m_LabelPlayerName")).text);
                Job.Click(receive, "OnClickConfirmBtn");
                // Riding after accepting means the role is on a vehicle that is not its own.
                Assert.True(Job.RunUntil(() => VehicleData.IsOnVehicle && !VehicleData.IsMyVehicle));
                Job.Click(buttons, "OnClickLeaveBtn");
                Assert.True(Job.RunUntil(() => !VehicleData.IsOnVehicle));

                Job.Click(room, "OnClickBackBtn");
                // Leaving the room raises a confirm box; once confirmed, the wedding hall shows,
                // and its back button returns to the world.
                Job.Click(Box, "OnClickYes");
                Job.Click(Job.Shown<WeddingHallUI_Control>(UIFlag.ui_weddinghall), "OnClickBackBtn");
                Assert.True(Job.RunUntil(() => UIMgr.IsUIShowing(UIFlag.ui_world)));
            }
        }

        /// <summary>
        /// Seal tokens the operator mailed, taken from the mail screen, are exchanged when the
        /// world's notice board asks for the activities; back in the world, the exchange seal
        /// window lists the like cards they gave, which the bag holds.
        /// </summary>
        [Fact]
        public void ExchangeSealShowsTheLikeCardsTheTokensGave()
        {
            PlayerItem bag = CommonLogicData.MainPlayer.RoleItem;
            // Precondition: the role holds no seal tokens (31310). The count of cards (31311) is
            // kept for the gain check.
            Assert.Equal(0u, bag.GetAllItemTotalCount(31310));
            uint cards = bag.GetAllItemTotalCount(31311);
            // Mails two of item 31310 to the role through the fixture's server, titled "Seals" so
            // it can be found below.
            m_World.Server.SystemMail(CommonLogicData.MainPlayerID, "Seals", "Two seal tokens", new List<PrideLor.Client.Network.Mail.MailItem>() { new PrideLor.Client.Network.Mail.MailItem() { m_nType = 31310, m_nCount = 2, m_nValiodTime = -1, m_nState = 1 } });
            UIMgr.ShowUISync(UIFlag.ui_mail, null);
            MailUI_Ctrl mail = Job.Shown<MailUI_Ctrl>(UIFlag.ui_mail);
            Assert.True(Job.RunUntil(() => PrideLor.Client.Logic.Mail.MailData.GetBaseMailsSorted().Exists(m => m.m_strTitle == "Seals")));
            // The mail id comes from the sorted mail list. The full mail is then requested and
            // waited for before its items are taken.
            long mailID = PrideLor.Client.Logic.Mail.MailData.GetBaseMailsSorted().Find(m => m.m_strTitle == "Seals").m_nMailID;
            mail.RequestGetMailInfo(mailID);
            Assert.True(Job.RunUntil(() => PrideLor.Client.Logic.Mail.MailData.GetMail(mailID) != null));
            Job.Frames(5);
            Job.Click(mail, "OnClickGetItemBtn");
            // Taking the attachment puts both tokens in the bag.
            Assert.True(Job.RunUntil(() => bag.GetAllItemTotalCount(31310) == 2));
            UIMgr.CloseUI(mail);
            Assert.True(Job.RunUntil(() => UIMgr.IsUIShowing(UIFlag.ui_world)));

            Job.Click(UnityEngine.Object.FindObjectOfType<WorldScene>(), "OnNoticeClick");
            ActivityControl board = Job.Shown<ActivityControl>(UIFlag.ui_activity);
            // Opening the notice board fills the exchange seal info, and the wait needs exactly
            // one reward entry.
            Assert.True(Job.RunUntil(() => AllActivityData.m_ExchangeSealInfo.mListRewardElem.Count == 1));
            // The board's return leads to the exchange seal window.
            Job.Click(board, "OnClickReturn");
            ExchangeSeal_Ctrl seal = Job.Shown<ExchangeSeal_Ctrl>(UIFlag.ui_exchangeseal);
            GlobUI_GoodsItem card = Active<GlobUI_GoodsItem>(g => Job.Field(g, "m_CurItemInfo") != null && ((CItemInfo)Job.Field(g, "m_CurItemInfo")).m_nType == 31311);
            Assert.NotNull(card);
            // The cards rose by 2 and no tokens are left, so the tokens were used up in the
            // exchange.
            Assert.Equal(cards + 2, bag.GetAllItemTotalCount(31311));
            Assert.Equal(0u, bag.GetAllItemTotalCount(31310));
            Job.Click(seal, "OnClickCloseBtn");
            Job.Frames(5);
        }

        /// <summary>
        /// The transform item used from the bag (a row of it, as its page builds it) transforms the
        /// role: the buff window lists the transform under its own title, and its remove button,
        /// confirmed, ends it.
        /// </summary>
        [Fact]
        public void TransformItemUsedShowsTheTransformUntilRemoved()
        {
            Job.Click(UnityEngine.Object.FindObjectOfType<PersonalBoard_BoardControl>(), "OnClickBagBtn");
            ItemBagControl bag = Job.Shown<ItemBagControl>(UIFlag.ui_itembag);
            uint items = CommonLogicData.MainPlayer.RoleItem.GetAllItemTotalCount(50004);
            // The bag row is built on a placeholder object and filled with the bag's item 50004,
            // as the bag page builds its own rows.
            ItemBag_Item row = EngineLoop.CreatePlaceholder("ItemBag_Item").AddComponent<ItemBag_Item>();
            row.InitBagItem(CommonLogicData.MainPlayer.RoleItem.GetItemByType(50004), bag, 1, false);
            Job.Click(row, "OnClickItem");
            Job.Click(Box, "OnClickYes");
            // Using the item, once confirmed, leaves one fewer of it in the bag.
            Assert.True(Job.RunUntil(() => CommonLogicData.MainPlayer.RoleItem.GetAllItemTotalCount(50004) == items - 1));
            Job.Click(bag, "OnClickReturn");
            Assert.True(Job.RunUntil(() => UIMgr.IsUIShowing(UIFlag.ui_world)));

            Job.Click(UnityEngine.Object.FindObjectOfType<PersonalBoard_BoardControl>(), "OnClickShowBtn");
            Job.Frames(5);
            Job.Click(UnityEngine.Object.FindObjectOfType<PersonalBoard_PersonInfo>(), "OnClickBuffBtn");
            PlayerBuffUI_Ctrl buffs = Job.Shown<PlayerBuffUI_Ctrl>(UIFlag.ui_playerbuff);
            PlayerBuffUI_Item transform = null;
            // Waits for a buff row whose info is of the Transform type. The null check skips rows
            // without info.
            Assert.True(Job.RunUntil(() => (transform = Active<PlayerBuffUI_Item>(i => Job.Field(i, "m_BuffInfo") != null && ((BuffInfo)Job.Field(i, "m_BuffInfo")).m_nBuffType == (byte)BuffType.Transform)) != null));
            // The buff's m_strItemType holds the number of the item that caused it, which must be
            // 50004.
            Assert.Equal(50004u, ((BuffInfo)Job.Field(transform, "m_BuffInfo")).m_strItemType);
            // Title groups are indexed by buff type minus one, so the Transform title's group must
            // be active.
            Assert.True(((GameObject[])Job.Field(buffs, "m_TitleGroups"))[(int)BuffType.Transform - 1].activeSelf);
            Job.Click(transform, "OnClickUnApplyTransform");
            Job.Click(Box, "OnClickYes");
            // Removal counts only when the buff data holds no transform and no buff row is left
            // active.
            Assert.True(Job.RunUntil(() => PlayerBuffData.GetByType(BuffType.Transform).Count == 0 && Active<PlayerBuffUI_Item>(i => true) == null));
            Job.Click(buffs, "OnClickClose");
            Job.Frames(5);
        }

        /// <summary>
        /// The world's ranking building lists the rankings (the waiting mark goes as the list comes);
        /// the level ranking's tile opens its places, the role's own among them; the marks
        /// ranking's rules list its reward tiers.
        /// </summary>
        [Fact]
        public void RankingListedWithItsPlacesAndRules()
        {
            Job.Click(UnityEngine.Object.FindObjectOfType<WorldScene>(), "OnRankingClick");
            UIRankingControl ranking = Job.Shown<UIRankingControl>(UIFlag.ui_ranking);
            RankingTypeItem level = null;
            // The ranking type row with id 1 is the level ranking. Its presence means the list has
            // come.
            Assert.True(Job.RunUntil(() => (level = Active<RankingTypeItem>(t => (byte)Job.Field(t, "m_nTypeId") == 1)) != null));
            // Once the list is shown, the waiting control's show area is inactive.
            Assert.False(((GameObject)Job.Field(UnityEngine.Object.FindObjectOfType<MsgWaitControl>(), "m_ShowArea")).activeSelf);

            Job.Click(level, "OnClickRankingType");
            UIRankingDetailControl detail = (UIRankingDetailControl)Job.Field(ranking, "m_RankingDetailCtrl");
            // Waits for a detail row whose first person is the main player. PersonInfos[0] assumes
            // every filled row has at least one person.
            Assert.True(Job.RunUntil(() => Active<RankingDetailItem>(r => r.CurDataInfo != null && r.CurDataInfo.PersonInfos[0].RoleId == CommonLogicData.MainPlayerID) != null));
            // The role's own place label starts with "NO.".
            Assert.StartsWith("NO.", ((UILabel)Job.Field(detail, "m_MyRankingLabel")).text);
            Job.Click(detail, "OnClickClose");

            RankingTypeItem marks = null;
            Assert.True(Job.RunUntil(() => (marks = Active<RankingTypeItem>(t => (byte)Job.Field(t, "m_nTypeId") == 5)) != null));
            Job.Click(marks, "OnClickRankingType");
            // The marks ranking (id 5) shows a rules button.
            Assert.True(((GameObject)Job.Field(detail, "m_RulesBtn")).activeSelf);
            Job.Click(detail, "OnClickOpenRules");
            Assert.True(Job.RunUntil(() => Active<RankingRewardItem>(r => true) != null));
            // The reward tiers number four in RankingData, and as many reward rows are active.
            Assert.Equal(4, RankingData.TotalCount);
            Assert.Equal(4, Array.FindAll(UnityEngine.Object.FindObjectsOfType<RankingRewardItem>(), r => r.gameObject.activeInHierarchy).Length);
            Job.Click(detail, "OnClickClose");
            Job.Click(ranking, "OnClickClose");
            Job.Frames(5);
        }
    }
}
