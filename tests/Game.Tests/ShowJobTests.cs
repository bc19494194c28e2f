using System;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Logic.Studio;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;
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
        }

        private SecondClient Second()
        {
            string name = "s" + Environment.TickCount + "_" + (++s_Count);
            return new SecondClient(name, "Nick" + name, m_World.Server.Port);
        }

        /// <summary>
        /// The main role opens a group studio from the studio window and invites a second role from
        /// the interior's invite panel; the second role accepts and is in the host's player list.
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
            UI_ItemBagPickItem row = EngineLoop.CreatePlaceholder("UI_ItemBagPickItem").AddComponent<UI_ItemBagPickItem>();
            row.SetOverlappedItemCtrl(grid, null);
            row.InitItem(CommonLogicData.MainPlayer.RoleItem.GetItemByType(10801));
            Job.Click(row, "OnClickItem");
            Assert.True(Job.RunUntil(() => grid.Fitting.CurrentFittingCloths.ContainsValue(10801)));
            Job.Click(grid, "OnClickSave");
            Assert.True(Job.RunUntil(() => Job.Field(signInfo, "m_ClothList") != null), "no sign-up answer");
            Assert.Equal(GameServer.StarShowAnswers.Title, ((UILabel)Job.Field(signInfo, "m_LblTopic")).text);
            Assert.Contains(((System.Collections.Generic.List<ClothGroupItemInfo>)Job.Field(signInfo, "m_ClothList")), c => c.m_nItemID == 10801);
            Job.Click(pick, "OnClickReturn");
            Job.Click(show, "OnClickClose");
            Assert.True(Job.RunUntil(() => UIMgr.IsUIShowing(UIFlag.ui_world), 900), "not back in the world");
        }
    }
}
