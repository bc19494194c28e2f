using System;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Logic.Studio;
using PrideLor.Client.Network;
using PrideLor.Client.Network.CatWalk;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.StarShow;
using PrideLor.Client.Network.Studio;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("Engine")]
    public class ShowJobTests : IClassFixture<WorldFixture>
    {
        private static int s_Count;
        private readonly WorldFixture m_World;

        public ShowJobTests(WorldFixture world)
        {
            m_World = world;
            // An earlier test that failed halfway may have left the role elsewhere: this one starts in the world again.
            m_World.EnterAgainUnless(() => UIMgr.IsUIShowing(UIFlag.ui_world) || UIMgr.IsUIShowing(UIFlag.ui_studio_create));
        }

        private SecondClient Second()
        {
            string name = "s" + Environment.TickCount + "_" + (++s_Count);
            return new SecondClient(name, "Nick" + name, m_World.Server.Port);
        }

        /// <summary>
        /// The main role opens a group studio from the studio window (which only leaving a studio
        /// opens: shown here as that does) and invites a second role from the interior's invite
        /// panel; the second role accepts and is in the host's player list.
        /// </summary>
        [Fact]
        public void StudioHostInvitesARoleWhoJoins()
        {
            using (SecondClient guest = Second())
            {
                UIMgr.ShowUISync(UIFlag.ui_studio_create);
                StudioUI_CreateCtrl create = Job.Shown<StudioUI_CreateCtrl>(UIFlag.ui_studio_create);
                create.OnItemClickEvent(StudioType.Multiple, false);
                StudioUI_InteriorCtrl interior = Job.Shown<StudioUI_InteriorCtrl>(UIFlag.ui_studio_interior, 900);
                Assert.True(StudioData.m_Me.m_bHost);
                Job.Click(interior, "OnInviteClickEvent");
                RoomUI_Invite invite = (RoomUI_Invite)Job.Field(interior, "m_InviteCtrl");
                Job.Click(invite, "OnClickFriend", true);
                invite.ChooseInvitee(guest.Role.RoleID);
                Job.Click(invite, "OnClickInviteTick");
                GameMsg_S2C_InviteeStudioNotice notice = guest.WaitFor<GameMsg_S2C_InviteeStudioNotice>(GameMsgType.MSG_S2C_InviteeStudioNotice);
                Assert.Equal(StudioData.m_StudioId, notice.m_nRoomID);
                Assert.True(Job.RunUntil(() => !invite.gameObject.activeSelf), "the invite was not sent");
                guest.Send(new GameMsg_C2S_InviteeStudioResponse() { m_bAccept = true, m_nRoomID = notice.m_nRoomID });
                Assert.Equal(2, guest.WaitFor<GameMsg_S2C_EnterStudioSuc>(GameMsgType.MSG_S2C_EnterStudioSuc).m_StudioMsgInfo.m_GuestList.Count);
                Assert.True(Job.RunUntil(() => StudioData.GetStudioPlayer(guest.Role.RoleID) != null), "the guest did not come in");
                StudioUI_PlayerItem slot = ((StudioUI_PlayerItem[])Job.Field(Job.Field(interior, "m_PlayerList"), "m_PlayerItems"))[0];
                Assert.Equal(guest.Role.RoleName, ((UILabel)Job.Field(slot, "m_NameLabel")).text);
                // Leaving: the studio screen of the world shows again, the guest sees the host go.
                Job.Click(interior, "OnBackYesCallback");
                Job.Shown<StudioUI_CreateCtrl>(UIFlag.ui_studio_create, 900);
                Assert.Equal(CommonLogicData.MainPlayer.RoleAttr.RoleID, guest.WaitFor<GameMsg_S2C_QuitStudioPlayer>(GameMsgType.MSG_S2C_QuitStudioPlayer).m_QuitPlayerId);
            }
        }

        /// <summary>
        /// A second role opens a group studio and invites the main role: the invitation waits in the
        /// message box; its window (ui_studio_invitee) accepts it and the main role is in the second
        /// role's studio as its guest.
        /// </summary>
        [Fact]
        public void StudioInviteeWindowTakesTheRoleIntoTheInvitersStudio()
        {
            using (SecondClient host = Second())
            {
                host.Send(new GameMsg_C2S_CreateStudio() { m_nStudioType = (byte)StudioType.Multiple });
                uint studioID = host.WaitFor<GameMsg_S2C_EnterStudioSuc>(GameMsgType.MSG_S2C_EnterStudioSuc).m_StudioMsgInfo.m_nStudioId;
                host.Send(new GameMsg_C2S_InviteStudioPlayer() { mInviteType = 2, mInviteList = { CommonLogicData.MainPlayer.RoleAttr.RoleID } });
                host.WaitFor<GameMsgBase>(GameMsgType.MSG_S2C_InviteStudioPlayerSuc);
                MsgBoxInfo invitation = null;
                Assert.True(Job.RunUntil(() => (invitation = MsgBoxData.GetMsgList(MsgBoxInfoType.Message).Find(m => m.m_UIFlag == UIFlag.ui_studio_invitee)) != null), "no invitation in the message box");
                MsgBoxData.RemoveMsg(invitation);
                // As the message box opens an entry.
                UIMgr.ShowUISync(invitation.m_UIFlag, invitation.m_WndData, UIFlag.ui_msgbox);
                StudioUI_Invitee window = Job.Shown<StudioUI_Invitee>(UIFlag.ui_studio_invitee);
                Assert.Equal(host.Role.RoleName, ((UILabel)Job.Field(window, "m_InviterLabel")).text);
                Job.Click(window, "OnConfirmClick", window.gameObject);
                StudioUI_InteriorCtrl interior = Job.Shown<StudioUI_InteriorCtrl>(UIFlag.ui_studio_interior, 900);
                Assert.Equal(studioID, StudioData.m_StudioId);
                Assert.False(StudioData.m_Me.m_bHost);
                Assert.Equal(CommonLogicData.MainPlayer.RoleAttr.RoleID, host.WaitFor<GameMsg_S2C_EnterStudioPlayer>(GameMsgType.MSG_S2C_EnterStudioPlayer).m_PlayerInfo.m_nRoleId);
                Job.Click(interior, "OnBackYesCallback");
                Job.Shown<StudioUI_CreateCtrl>(UIFlag.ui_studio_create, 900);
            }
        }

        /// <summary>
        /// The lobby's star show button opens the star show (signing up); the sign-up panel's change
        /// button opens the bag pick on the slots the show allows; the cloth picked and saved signs
        /// the role up, and the panel shows the show, the place and the outfit.
        /// </summary>
        [Fact]
        public void StarShowSignUpWithAClothPicked()
        {
            Job.Click(UnityEngine.Object.FindObjectOfType<WorldScene>(), "OnHallClick");
            Job.Click(Job.Shown<LobbyUI_Ctrl>(UIFlag.ui_lobby), "OnClickStarShow");
            StarShowCtrl show = Job.Shown<StarShowCtrl>(UIFlag.ui_starshow, 900);
            StarShowSignInfoCtrl signInfo = show.GetComponentInChildren<StarShowSignInfoCtrl>(true);
            Job.Click(signInfo, "OnClickChange");
            ItemBagPickCtrl pick = Job.Shown<ItemBagPickCtrl>(UIFlag.ui_itembagpick);
            UIItemBagPickGrid_ItemCtrl grid = (UIItemBagPickGrid_ItemCtrl)Job.Field(pick, "m_ItemBagGrid");
            UI_ItemBagPickItem row = null;
            Assert.True(Job.RunUntil(() => (row = Array.Find(pick.GetComponentsInChildren<UI_ItemBagPickItem>(), r => r.ItemBase != null && r.ItemBase.ItemInfo.m_nType == 10801)) != null), "no row for 10801");
            Job.Click(row, "OnClickItem");
            Assert.True(Job.RunUntil(() => grid.Fitting.CurrentFittingCloths.ContainsValue(10801)));
            Job.Click(grid, "OnClickSave");
            Assert.True(Job.RunUntil(() => Job.Field(signInfo, "m_ClothList") != null), "no sign-up answer");
            Assert.Equal(global::GameServer.StarShowAnswers.Title, ((UILabel)Job.Field(signInfo, "m_LblTopic")).text);
            Assert.Contains(((System.Collections.Generic.List<ClothGroupItemInfo>)Job.Field(signInfo, "m_ClothList")), c => c.m_nItemID == 10801);
            Job.Click(pick, "OnClickReturn");
            Job.Click(show, "OnClickClose");
            Assert.True(Job.RunUntil(() => UIMgr.IsUIShowing(UIFlag.ui_world), 900), "not back in the world");
        }

        /// <summary>
        /// The main role founds a group in the hall's create panel.
        /// </summary>
        private static void Found(string name)
        {
            Job.Click(UIMgr.GetUIWnd(UIFlag.ui_world), "ClickDanceGroupHall");
            DanceGroupHallUI_Control hall = Job.Shown<DanceGroupHallUI_Control>(UIFlag.ui_dancegrouphall);
            Job.Click(hall, "OnClickCreateBtn");
            DanceGroupHallUI_Create create = (DanceGroupHallUI_Create)Job.Field(hall, "m_CreateUI");
            ((UIInput)Job.Field(create, "m_DanceGroupName")).text = name;
            Job.Click(create, "OnClickCreateBtn");
            Assert.True(Job.RunUntil(() => MyDanceGroupData.HasDanceGroup), "the group was not founded");
            Job.Click(hall, "OnClickBackBtn");
        }

        /// <summary>
        /// The catwalk entered from the group's activity list: the catwalk screen shows.
        /// </summary>
        private static CatWalkMainUI_Control EnterCatWalk()
        {
            Job.Click(UIMgr.GetUIWnd(UIFlag.ui_world), "ClickDanceGroupHall");
            Job.Click(Job.Shown<DanceGroupHallUI_Control>(UIFlag.ui_dancegrouphall), "OnClickMyGroupBtn");
            MyDanceGroupUI_Control my = Job.Shown<MyDanceGroupUI_Control>(UIFlag.ui_mydancegroup);
            ((MyDanceGroupUI_ActivityList)Job.Field(my, "m_ActivityList")).OnAcitictyItem(DanceGroupActivityType.CatWalk);
            return Job.Shown<CatWalkMainUI_Control>(UIFlag.ui_catwalkmain, 900);
        }

        private static bool StageIs(CatWalkTimeStage stage)
        {
            return CatWalkData.TimeStage == stage;
        }

        /// <summary>
        /// The main role's new group and a second role's group sign up in the catwalk's sign-up
        /// stage (the main role from the catwalk screen entered from its group's activity list);
        /// both go into their back stage rooms while preparing and fight when the fighting begins.
        /// The walk's graph is not in the repository: its events begin each part and the test calls
        /// the scene's handler the graph calls at each part's end; in parts 1 to 3 the main role taps
        /// every beat of the tempo, the rival none. Ends on the PK window's result.
        /// </summary>
        private CatWalkPKUI_Control PlayAPK()
        {
            using (SecondClient rival = Second())
            {
                if (!MyDanceGroupData.HasDanceGroup)
                {
                    Found("Walkers" + s_Count);
                }
                rival.Send(new GameMsg_C2S_CreateDanceGroup() { m_strGroupName = "Rivals" + s_Count, m_GroupIntro = string.Empty });
                rival.WaitFor<GameMsgBase>(GameMsgType.MSG_S2C_EnterDanceGroupSuccess);
                CatWalkMainUI_Control main = EnterCatWalk();
                Assert.True(Job.RunUntil(() => CatWalkData.TimeStage == CatWalkTimeStage.SigningUp, 9000), "no sign-up stage");
                Job.Click(main, "TipBoxCallBack_SureSignUp");
                Assert.True(Job.RunUntil(() => CatWalkData.HasSignUp), "not signed up");
                rival.Send(new GameMsg_C2S_TShow_SignUp());
                Assert.True(Job.RunUntil(() => CatWalkData.TimeStage == CatWalkTimeStage.BackstageNormal, 3000), "no preparing stage");
                Job.Click(main, "OnClickMainBtn");
                rival.Send(new GameMsg_C2S_TShow_EnterBackroom());
                Job.Shown<AmusementUI_Control>(UIFlag.ui_amusementroom, 900);
                CatWalkPKUI_Control pk = Job.Shown<CatWalkPKUI_Control>(UIFlag.ui_catwalkpk, 6000);
                rival.WaitFor<GameMsg_S2C_TShow_StartFighting>(GameMsgType.MSG_S2C_TShow_StartFighting);
                rival.Send(new GameMsg_C2S_TShow_SyncLoading() { m_nLoadingPercent = 100 });
                CatWalkScene scene = UnityEngine.Object.FindObjectOfType<CatWalkScene>();
                PlayMakerFSM left = (PlayMakerFSM)Job.Field(scene, "m_FsmLeftCatWalk");
                for (int part = 0; part < 4; part++)
                {
                    Assert.True(Job.RunUntil(() => left.Fsm.ReceivedEvents.Contains("BeginMove" + part), 3000), "part " + part + " did not begin");
                    if (part > 0)
                    {
                        CatWalkTempoControl tempo = CatWalkTempoControl.Instance;
                        Assert.True(Job.RunUntil(() =>
                        {
                            for (int i = 0; i < 24; i++)
                            {
                                TempoItemInfo item = CatWalkStageTempoModeManage.Instance.GetTempoItemInfo(i);
                                if (item != null && item.ItemState == TempItemState.Running && item.ClickState == TempoClickState.None)
                                {
                                    Job.Click(tempo, item.ItemType == TempoItemType.left ? "OnClickLeft" : "OnClickRight");
                                }
                            }
                            return !(bool)Job.Field(tempo, "m_isPlaying");
                        }, 3000), "the tempo did not end");
                        rival.Send(new GameMsg_C2S_TShow_SyncRoleScore() { m_nTimes = (byte)(part - 1), m_listRound = new System.Collections.Generic.List<byte>() { 0, 0, 0 } });
                    }
                    left.Fsm.ReceivedEvents.Clear();
                    Job.Click(scene, "OnFSMFinishMove");
                }
                GameMsg_S2C_TShow_NotifyRoundScore round = rival.WaitFor<GameMsg_S2C_TShow_NotifyRoundScore>(GameMsgType.MSG_S2C_TShow_NotifyRoundScore);
                Assert.Equal(MyDanceGroupData.m_MyGroupId, round.m_nWinGroupID);
                Assert.Equal(global::GameServer.CatWalkAnswers.BaseScore + 3 * 24 * global::GameServer.CatWalkAnswers.ClickScore, round.m_scoreA.m_nTotalScore);
                Assert.Equal(global::GameServer.CatWalkAnswers.BaseScore, round.m_scoreB.m_nTotalScore);
                Assert.True(Job.RunUntil(() => ((CatWalkPKUI_EndResult)Job.Field(pk, "m_endResult")).gameObject.activeSelf, 3000), "no result");
                Assert.Equal(MyDanceGroupData.m_MyGroupId, CatWalkBattleData.WinRoundDanceGroupID);
                s_Fought = true;
                return pk;
            }
        }

        private static bool s_Fought;

        /// <summary>
        /// A PK played to its result (PlayAPK); leaving it, the role is back in its group's back
        /// stage room, whose member list shows the role, whose rank button shows the members in the
        /// room and whose photo button (the fight over) opens the photo scene with the fight's
        /// walkers; the photo's exit leaves it.
        /// </summary>
        [Fact]
        public void CatWalkEnteredAndAPKPlayedToItsResult()
        {
            CatWalkPKUI_Control pk = PlayAPK();
            Job.Click(pk, "OnClickLeave");
            AmusementUI_Control backroom = Job.Shown<AmusementUI_Control>(UIFlag.ui_amusementroom, 900);
            Job.Click(backroom, "OnClickCatWalkMemberList");
            Assert.True(Job.RunUntil(() => Array.Exists(backroom.GetComponentsInChildren<CatWalkAmuseUI_MemberGroup>(),
                r => ((AmusementUI_GuestItem)Job.Field(r, "m_memberItemLeft")).m_GuestId == CommonLogicData.MainPlayerID)), "the member list does not show the role");
            Job.Click(backroom, "OnClickCatWalkDanceGroupRank");
            Job.Click(Job.Shown<CatWalkAmuseUI_RankControl>(UIFlag.ui_catwalkamuserank), "OnClickClose");
            Job.Click(backroom, "OnClickCatWalkPhoto");
            CatWalkPhotoUI_Control photo = Job.Shown<CatWalkPhotoUI_Control>(UIFlag.ui_catwalkphoto, 900);
            Job.Click(photo, "OnClickExit");
            Assert.True(Job.RunUntil(() => !UIMgr.IsUIShowing(UIFlag.ui_catwalkphoto) && (UIMgr.IsUIShowing(UIFlag.ui_catwalkmain) || UIMgr.IsUIShowing(UIFlag.ui_amusementroom)), 900), "the photo was not left");
            BackToWorld();
        }

        /// <summary>
        /// After a PK won: the catwalk screen's rank tab lists the group with its win, the reward
        /// tab the role's rewards of the period (taking part, fighting, winning), one taken into the
        /// bag, and the season's rewards by wins, the first open.
        /// </summary>
        [Fact]
        public void CatWalkScreenListsTheRankAndTheRewards()
        {
            if (!s_Fought)
            {
                Job.Click(PlayAPK(), "OnClickLeave");
                Job.Shown<AmusementUI_Control>(UIFlag.ui_amusementroom, 900);
            }
            BackToWorld();
            CatWalkMainUI_Control main = EnterCatWalk();
            Job.Click(main, "OnClickRankBtn");
            CatWalkMainUI_RankItem rank = null;
            Assert.True(Job.RunUntil(() => (rank = Array.Find(UnityEngine.Object.FindObjectsOfType<CatWalkMainUI_RankItem>(),
                r => r.gameObject.activeInHierarchy && ((UILabel)Job.Field(r, "m_txtDanceGroupName")).text == MyDanceGroupData.m_MyGroupInfo.m_strGroupName)) != null), "no rank row of the group");
            Assert.NotEqual("0", ((UILabel)Job.Field(rank, "m_txtAllCount")).text);

            Job.Click(main, "OnClickRewardBtn");
            CatWalkMainUI_RewardItem join = null;
            Func<CatWalkMainUI_RewardItem[]> rows = () => Array.FindAll(UnityEngine.Object.FindObjectsOfType<CatWalkMainUI_RewardItem>(), r => r.gameObject.activeInHierarchy);
            Assert.True(Job.RunUntil(() => (join = Array.Find(rows(), r => ((CatWalkRewardInfo)Job.Field(r, "m_rewardInfo")).m_eType == ETShowRewardType.ETShowRewardType_Join)) != null), "no period rewards");
            Assert.Contains(rows(), r => ((CatWalkRewardInfo)Job.Field(r, "m_rewardInfo")).m_eType == ETShowRewardType.ETShowRewardType_Win);
            uint held = CommonLogicData.MainPlayer.RoleItem.GetAllItemTotalCount(global::GameServer.CatWalkAnswers.RewardItems[0]);
            Job.Click(join, "OnClickGetReward");
            Assert.True(Job.RunUntil(() => CommonLogicData.MainPlayer.RoleItem.GetAllItemTotalCount(global::GameServer.CatWalkAnswers.RewardItems[0]) == held + 1), "the reward is not in the bag");

            Job.Click((CatWalkMainUI_Reward)Job.Field(main, "m_tabReward"), "OnClickTab2");
            Assert.True(Job.RunUntil(() => Array.Exists(rows(), r => ((CatWalkRewardInfo)Job.Field(r, "m_rewardInfo")).m_eType == ETShowRewardType.ETShowRewardType_Season
                && ((CatWalkRewardInfo)Job.Field(r, "m_rewardInfo")).m_nCondition == global::GameServer.CatWalkAnswers.SeasonRewardWins[0])), "no season rewards");
            BackToWorld();
        }

        /// <summary>
        /// Back to the world from the catwalk screen (its close button) or the back stage room (its
        /// leave button).
        /// </summary>
        private static void BackToWorld()
        {
            Assert.True(Job.RunUntil(() => UIMgr.IsUIShowing(UIFlag.ui_catwalkmain) || UIMgr.IsUIShowing(UIFlag.ui_amusementroom) || UIMgr.IsUIShowing(UIFlag.ui_world), 900));
            if (UIMgr.IsUIShowing(UIFlag.ui_amusementroom))
            {
                Job.Click(UIMgr.GetUIWnd(UIFlag.ui_amusementroom), "DoLeaveRoom");
            }
            else if (UIMgr.IsUIShowing(UIFlag.ui_catwalkmain))
            {
                Job.Click(UIMgr.GetUIWnd(UIFlag.ui_catwalkmain), "OnClickClose");
            }
            Assert.True(Job.RunUntil(() => UIMgr.IsUIShowing(UIFlag.ui_world) && !UIMgr.IsUIShowing(UIFlag.ui_catwalkmain) && !UIMgr.IsUIShowing(UIFlag.ui_amusementroom), 900), "not back in the world");
        }

        /// <summary>
        /// The mall's switch opens the star show mall, which lists the show's shop; a good's exchange
        /// button, the detail's exchange and its yes: the good is in the bag and its gold paid.
        /// </summary>
        [Fact]
        public void StarShowMallExchangesAGoodForGold()
        {
            UnityEngine.Object.FindObjectOfType<WorldScene>().gameObject.SendMessage("OnShopClick");
            UIMallControl mall = Job.Shown<UIMallControl>(UIFlag.ui_mall);
            Job.Click((MallSwitchControl)Job.Field(mall, "m_SwitchControl"), "OnClickStarShowMall");
            StarShowMallCtrl shop = Job.Shown<StarShowMallCtrl>(UIFlag.ui_starshow_mall);
            StarShowMallItem row = null;
            Assert.True(Job.RunUntil(() => (row = Array.Find(shop.GetComponentsInChildren<StarShowMallItem>(), r => Job.Field(r, "m_Info") != null
                && !PrideLor.Client.Data.StaticData.ItemDataMgr.GetByID(((StarShowMallInfo)Job.Field(r, "m_Info")).m_ExchangeItem.m_nItemID).IsCloth())) != null), "the shop shows no goods");
            StarShowMallInfo good = (StarShowMallInfo)Job.Field(row, "m_Info");
            uint gold = CommonLogicData.MainPlayer.RoleAttr.Money;
            uint count = CommonLogicData.MainPlayer.RoleItem.GetAllItemTotalCount(good.m_ExchangeItem.m_nItemID);
            Job.Click(row, "OnClickExchangeBtn");
            Job.Click((ShopExchangeDetial)Job.Field(shop, "m_ExchangeDetial"), "OnClickExchangeBtn");
            TipsBoxControl box = UnityEngine.Object.FindObjectOfType<TipsBoxControl>();
            Job.Click(box, "OnClickYes");
            Assert.True(Job.RunUntil(() => box.gameObject.activeSelf && ((UILabel)Job.Field(box, "m_TipsLabel")).text == PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("StarShow_Exchange_Success")), "no exchange result");
            Assert.Equal(gold - good.m_nGoldCoin, CommonLogicData.MainPlayer.RoleAttr.Money);
            Assert.True(Job.RunUntil(() => CommonLogicData.MainPlayer.RoleItem.GetAllItemTotalCount(good.m_ExchangeItem.m_nItemID) == count + 1), "the good is not in the bag");
            TipsBoxControl.HideAllTipsBox();
            Job.Click(shop, "OnClickClose");
            Assert.True(Job.RunUntil(() => UIMgr.IsUIShowing(UIFlag.ui_world) && !UIMgr.IsUIShowing(UIFlag.ui_starshow_mall)), "not back in the world");
        }

        /// <summary>
        /// The star show mall sorted by fashion moves its goods between cells: a cell tells "owned"
        /// only while its good is owned, the role's own clothes, not the goods it has not.
        /// </summary>
        [Fact]
        public void StarShowMallSortedByFashionTellsOnlyOwnedGoodsOwned()
        {
            UnityEngine.Object.FindObjectOfType<WorldScene>().gameObject.SendMessage("OnShopClick");
            UIMallControl mall = Job.Shown<UIMallControl>(UIFlag.ui_mall);
            Job.Click((MallSwitchControl)Job.Field(mall, "m_SwitchControl"), "OnClickStarShowMall");
            StarShowMallCtrl shop = Job.Shown<StarShowMallCtrl>(UIFlag.ui_starshow_mall);
            StarShowMallItem[] rows = null;
            Func<bool> allShown = () => (rows = Array.FindAll(shop.GetComponentsInChildren<StarShowMallItem>(), r => Job.Field(r, "m_Info") != null)).Length
                == PrideLor.Client.Logic.StarShow.StarShowMallData.SortShopInfoList.Count;
            Assert.True(Job.RunUntil(allShown), "the shop shows no goods");
            shop.OnSort(PrideLor.Client.Logic.Mall.SortType.SortType_Fashion_Down);
            Assert.True(Job.RunUntil(allShown), "the sorted goods are not shown");
            Assert.Contains(rows, r => !((StarShowMallInfo)Job.Field(r, "m_Info")).m_nAlreadyHave);
            string owned = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Medal_ExchangeBtnTxtHas");
            foreach (StarShowMallItem row in rows)
            {
                StarShowMallInfo good = (StarShowMallInfo)Job.Field(row, "m_Info");
                Assert.Equal(good.m_nAlreadyHave ? owned : string.Empty, ((UILabel)Job.Field(row, "m_LblCount")).text);
            }
            Job.Click(shop, "OnClickClose");
            Assert.True(Job.RunUntil(() => UIMgr.IsUIShowing(UIFlag.ui_world) && !UIMgr.IsUIShowing(UIFlag.ui_starshow_mall)), "not back in the world");
        }

        /// <summary>
        /// The studio window's theme rows carry their theme: the group studio's row opens the role's
        /// group studio (made by the click when the role has none yet, entered when it has); its host
        /// closes it and is back at the studio window with no studio.
        /// </summary>
        [Fact]
        public void AThemeRowOpensAStudioOfItsTheme()
        {
            UIMgr.ShowUISync(UIFlag.ui_studio_create);
            StudioUI_CreateCtrl create = Job.Shown<StudioUI_CreateCtrl>(UIFlag.ui_studio_create);
            StudioUI_CreateItem row = Array.Find((StudioUI_CreateItem[])Job.Field(create, "m_CreateItems"), r => r.GetStudioType() == StudioType.Multiple);
            Assert.NotNull(row);
            Job.Click(row, "OnClick");
            StudioUI_InteriorCtrl interior = Job.Shown<StudioUI_InteriorCtrl>(UIFlag.ui_studio_interior, 900);
            Assert.Equal(StudioType.Multiple, StudioData.m_StudioType);
            Assert.True(StudioData.m_Me.m_bHost);
            Job.Click(interior, "OnCloseSutdioClickEvent");
            Job.Click(UnityEngine.Object.FindObjectOfType<TipsBoxControl>(), "OnClickYes");
            Job.Shown<StudioUI_CreateCtrl>(UIFlag.ui_studio_create, 900);
            Assert.True(Job.RunUntil(() => (StudioType)Job.Field(UIMgr.GetUIWnd(UIFlag.ui_studio_create), "m_StudioType") == StudioType.None), "the studio is still the role's");
        }

        /// <summary>
        /// The host puts an invited guest out from the guest's slot (its options' kick): the guest
        /// is told the host did it, and the host's player list no longer holds the guest.
        /// </summary>
        [Fact]
        public void StudioHostKicksAGuestOutOfItsList()
        {
            using (SecondClient guest = Second())
            {
                UIMgr.ShowUISync(UIFlag.ui_studio_create);
                Job.Shown<StudioUI_CreateCtrl>(UIFlag.ui_studio_create).OnItemClickEvent(StudioType.Multiple, false);
                StudioUI_InteriorCtrl interior = Job.Shown<StudioUI_InteriorCtrl>(UIFlag.ui_studio_interior, 900);
                Job.Click(interior, "OnInviteClickEvent");
                RoomUI_Invite invite = (RoomUI_Invite)Job.Field(interior, "m_InviteCtrl");
                Job.Click(invite, "OnClickFriend", true);
                invite.ChooseInvitee(guest.Role.RoleID);
                Job.Click(invite, "OnClickInviteTick");
                GameMsg_S2C_InviteeStudioNotice notice = guest.WaitFor<GameMsg_S2C_InviteeStudioNotice>(GameMsgType.MSG_S2C_InviteeStudioNotice);
                guest.Send(new GameMsg_C2S_InviteeStudioResponse() { m_bAccept = true, m_nRoomID = notice.m_nRoomID });
                Assert.True(Job.RunUntil(() => StudioData.GetStudioPlayer(guest.Role.RoleID) != null), "the guest did not come in");
                StudioUI_PlayerItem slot = ((StudioUI_PlayerItem[])Job.Field(Job.Field(interior, "m_PlayerList"), "m_PlayerItems"))[0];
                Assert.Equal(guest.Role.RoleName, ((UILabel)Job.Field(slot, "m_NameLabel")).text);

                Job.Click(slot, "OnItemClickEvent");
                Job.Click((StudioUI_PlayerOptions)Job.Field(slot, "mOptionList"), "OnOutClickEvent");
                Assert.Equal(CommonLogicData.MainPlayer.RoleAttr.RoleID, guest.WaitFor<GameMsg_S2C_QuitStudioSuc>(GameMsgType.MSG_S2C_QuitStudioSuc).m_nRoleID);
                Assert.True(Job.RunUntil(() => StudioData.GetStudioPlayer(guest.Role.RoleID) == null && ((UILabel)Job.Field(slot, "m_NameLabel")).text != guest.Role.RoleName), "the guest is still in the host's list");
                // The studio closed (the interior's close button, confirmed) and its window's back button: the world again.
                Job.Click(interior, "OnCloseStudioYesCallback");
                Job.Click(Job.Shown<StudioUI_CreateCtrl>(UIFlag.ui_studio_create, 900), "OnBackBtnClickEvent");
                Assert.True(Job.RunUntil(() => UIMgr.IsUIShowing(UIFlag.ui_world) && !UIMgr.IsUIShowing(UIFlag.ui_studio_create)), "not back in the world");
            }
        }
    }
}
