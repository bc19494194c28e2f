using System;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Network.Room;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The reward windows of a new role from the world of WorldFixture, each reached where the
    /// server's answer brings it, and a team match to its result.
    /// </summary>
    [Collection("Engine")]
    public class RewardJobTests : IClassFixture<WorldFixture>
    {
        private readonly WorldFixture m_World;

        public RewardJobTests(WorldFixture world)
        {
            m_World = world;
            // An earlier test that failed halfway may have left the role elsewhere: this one starts in the world again.
            m_World.EnterAgainUnless(() => UIMgr.IsUIShowing(UIFlag.ui_world));
        }

        private static uint Count(uint itemType)
        {
            return CommonLogicData.MainPlayer.RoleItem.GetAllItemTotalCount(itemType);
        }

        /// <summary>
        /// The lucky box used from the bag, as its row and the use window's buttons do.
        /// </summary>
        private static ItemBagControl OpenALuckyBox()
        {
            UIMgr.ShowUISync(UIFlag.ui_itembag, UIFlag.ui_world, null, UIFlag.ui_world);
            ItemBagControl bag = Job.Shown<ItemBagControl>(UIFlag.ui_itembag);
            ItemBag_Item row = EngineLoop.CreatePlaceholder("ItemBag_Item").AddComponent<ItemBag_Item>();
            row.InitBagItem(CommonLogicData.MainPlayer.RoleItem.GetItemByType(50003), bag, 1, false);
            Job.Click(row, "OnClickItem");
            Job.Click((ItemBagMutipleUse)Job.Field(bag, "m_MutipleUse"), "OnConfirmClick");
            Job.Click(UnityEngine.Object.FindObjectOfType<TipsBoxControl>(), "OnClickYes");
            return bag;
        }

        /// <summary>
        /// A level won by a match shows its VIP part to a role that is no VIP; the window's buy
        /// button opens the VIP window, whose buy dialog uses the bag's VIP card: the VIP opened
        /// from the level-up window brings that part in the reward window with the VIP offer.
        /// </summary>
        [Fact]
        public void VipBoughtFromTheLevelUpWindowGivesTheLevelsVipPart()
        {
            ProfileJobTests.PlayMatchAndReturnToRoom();
            Job.Click(Job.Shown<RoomUI_Control>(UIFlag.ui_room), "ClickLobbyBtn");
            Job.Click(Job.Shown<LobbyUI_Ctrl>(UIFlag.ui_lobby), "OnBackBtnClick");
            LevelUp_Ctrl levelUp = Job.Shown<LevelUp_Ctrl>(UIFlag.ui_rewardlevup);
            Assert.True(((GameObject)Job.Field(levelUp, "m_BtnBuyVIP")).activeSelf);
            uint packs = Count(50001);

            Job.Click(levelUp, "OnClick_BuyVIP");
            VIPUI_Control vip = Job.Shown<VIPUI_Control>(UIFlag.ui_vip);
            Job.Click(vip, "OnClick_BuyVIP");
            VIPUI_BuyCard buy = (VIPUI_BuyCard)Job.Field(vip, "m_UIBuyCard");
            Job.Click(buy, "OnConfirmClick", buy.gameObject);
            RewardWithVipUIControl reward = Job.Shown<RewardWithVipUIControl>(UIFlag.ui_rewardwithvip);
            Assert.True(VIPData.Instance.VIPInfo.m_bValid);
            RewardWithVipWndParam param = (RewardWithVipWndParam)Job.Field(reward, "m_WndParam");
            Assert.Equal(50001u, param.m_ListRewards[0].m_ListRewardItems[0].m_nItemID);
            Assert.True(Job.RunUntil(() => Count(50001) == packs + 1));
            Job.Click(reward, "OnClickCloseBtn");
            TipsBoxControl.HideAllTipsBox();

            // A card the bag lacks is asked of the mall, which sells none: the waiting mark goes
            // with the mall's answer, and nothing is offered.
            Job.Click(vip, "OnClick_BuyVIP");
            Job.Click(buy, "OnChangeItem", 1);
            Job.Click(buy, "OnConfirmClick", buy.gameObject);
            Assert.True(Job.RunUntil(() => !((GameObject)Job.Field(UnityEngine.Object.FindObjectOfType<MsgWaitControl>(), "m_ShowArea")).activeSelf));
            Assert.Null(UnityEngine.Object.FindObjectOfType<TipsBoxControl>());
            UIMgr.HideUI(UIFlag.ui_vip);
            UIMgr.HideUI(UIFlag.ui_rewardlevup);
            Job.Frames(10);
        }

        /// <summary>
        /// A lucky box gives a cloth that the role already owns for good: the server gives gold
        /// instead, and the equalize window shows the cloth and its gold.
        /// </summary>
        [Fact]
        public void AClothOwnedFromABoxTurnsToGoldInTheEqualizeWindow()
        {
            uint gold = CommonLogicData.MainPlayer.RoleAttr.Money;
            ItemBagControl bag = OpenALuckyBox();
            RewardEqualize_Control equalize = Job.Shown<RewardEqualize_Control>(UIFlag.ui_rewardequalize);
            Assert.Single((System.Collections.Generic.List<RewardEqualize_Item>)Job.Field(equalize, "m_listItem"));
            Assert.True(Job.RunUntil(() => CommonLogicData.MainPlayer.RoleAttr.Money == gold + 100));
            Job.Click(equalize, "OnClickClose");
            Job.Click(bag, "OnClickReturn");
            Job.Frames(10);
        }

        /// <summary>
        /// The box's reward waits in the message box; opened from its entry there, the reward
        /// window shows what the box gave.
        /// </summary>
        [Fact]
        public void ABoxRewardOpensFromTheMessageBox()
        {
            ItemBagControl bag = OpenALuckyBox();
            Job.Shown<RewardEqualize_Control>(UIFlag.ui_rewardequalize);
            UIMgr.HideUI(UIFlag.ui_rewardequalize);
            Job.Click(bag, "OnClickReturn");
            Job.Frames(10);

            UIMgr.ShowUISync(UIFlag.ui_msgbox);
            MsgBoxUI_Ctrl box = Job.Shown<MsgBoxUI_Ctrl>(UIFlag.ui_msgbox);
            MsgBoxUI_Item entry = Array.Find(box.GetComponentsInChildren<MsgBoxUI_Item>(), i => i.CurMsgBoxInfo.m_UIFlag == UIFlag.ui_reward);
            Job.Click(entry, "OnClick");
            MsgBoxUI_OptionList options = (MsgBoxUI_OptionList)Job.Field(entry, "m_OptionList");
            Job.Click(options, "MsgBoxOpenClickEvent", options.gameObject);
            RewardUI_Control reward = Job.Shown<RewardUI_Control>(UIFlag.ui_reward);
            RewardWndParam param = (RewardWndParam)Job.Field(reward, "m_RewardParam");
            Assert.Equal(RewardWndType.OpenBox, param.m_type);
            UIMgr.HideUI(UIFlag.ui_reward);
            UIMgr.HideUI(UIFlag.ui_msgbox);
            Job.Frames(10);
        }

    }

    /// <summary>
    /// A team match, on a role of its own (a match raises a new role's level, which the reward
    /// tests' level-up window needs).
    /// </summary>
    [Collection("Engine")]
    public class TeamMatchJobTests : IClassFixture<WorldFixture>
    {
        private readonly WorldFixture m_World;

        public TeamMatchJobTests(WorldFixture world)
        {
            m_World = world;
        }

        /// <summary>
        /// The host turns teams on with a second dancer in its room (red and blue) and plays a
        /// match: the server sends the teams' marks and the result screen puts the winning team
        /// (red, on a tie) first.
        /// </summary>
        [Fact]
        public void TeamMatchPlaysToItsResult()
        {
            using (SecondClient guest = new SecondClient("team" + Environment.TickCount, "Team" + Environment.TickCount % 100000, m_World.Server.Port))
            {
                Job.Click(UnityEngine.Object.FindObjectOfType<WorldScene>(), "OnHallClick");
                LobbyUI_Ctrl lobby = Job.Shown<LobbyUI_Ctrl>(UIFlag.ui_lobby);
                Job.Click(lobby, "OnCreateBtnClick");
                Job.Click((LobbyUI_DCreateRoom)Job.Field(lobby, "m_CreateRoomUI"), "OnConfirmClick");
                RoomUI_Control room = Job.Shown<RoomUI_Control>(UIFlag.ui_room);
                guest.Send(new GameMsg_C2S_TryEnterRoom() { m_nRoomID = RoomData.RoomID });
                Assert.True(Job.RunUntil(() => RoomData.DancerCount() == 2));
                Job.Click((RoomUI_TeamSelect)Job.Field(room, "m_TeamSelectUI"), "OnSelectRed");
                Assert.True(Job.RunUntil(() => RoomData.DanceMode == RoomDanceMode.TEAM));

                Job.Click((RoomUI_StartAreaControl)Job.Field(room, "m_StartArea"), "OnClickStartBtn");
                guest.WaitFor<GameMsgBase>(GameMsgType.MSG_S2C_StartRoomSuc);
                guest.Send(new GameMsg_C2S_EndRoom());
                MatchResultUI_Control result = Job.Shown<MatchResultUI_Control>(UIFlag.ui_score, 3000);
                Assert.Equal(2, RoomData.TeamMarkInfo.Count);
                MatchResultUI_Rank[] ranks = (MatchResultUI_Rank[])Job.Field(result, "m_MatchRank");
                Assert.Equal(CommonLogicData.MainPlayer.RoleAttr.RoleName, ((UILabel)Job.Field(ranks[0], "m_LabelName")).text);
                Assert.Equal("pf_diyi", ((UISprite)Job.Field(ranks[0], "m_SpriteRank")).spriteName);
                Assert.Equal(guest.Role.RoleName, ((UILabel)Job.Field(ranks[1], "m_LabelName")).text);
                Assert.Equal("pf_dier", ((UISprite)Job.Field(ranks[1], "m_SpriteRank")).spriteName);
                Job.Click(result, "OnBackClick", result.gameObject);
                Job.Click(Job.Shown<RoomUI_Control>(UIFlag.ui_room, 900), "ClickLobbyBtn");
                Job.Click(Job.Shown<LobbyUI_Ctrl>(UIFlag.ui_lobby), "OnBackBtnClick");
                Job.Shown<UIWnd>(UIFlag.ui_world);
            }
        }
    }
}
