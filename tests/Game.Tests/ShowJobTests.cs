using System;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Logic.Studio;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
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
    }
}
