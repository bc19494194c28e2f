using System;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Logic.Wedding;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Couple;
using PrideLor.Client.Network.Wedding;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("Engine")]
    public class CoupleJobTests : IClassFixture<WorldFixture>
    {
        private readonly WorldFixture m_World;

        public CoupleJobTests(WorldFixture world)
        {
            m_World = world;
        }

        /// <summary>
        /// A new role in the world and the world's own player become a couple: the main player
        /// proposes on the proposal screen, the partner accepts.
        /// </summary>
        internal static SecondClient Partner(string name)
        {
            SecondClient partner = new SecondClient(name + Environment.TickCount, name + Environment.TickCount);
            UIMgr.ShowUISync(UIFlag.ui_couple_apply, new CoupleApplyData() { m_RoleId = partner.Role.RoleID, m_RoleName = partner.Role.RoleName });
            CoupleUI_ApplyControl apply = Job.Shown<CoupleUI_ApplyControl>(UIFlag.ui_couple_apply);
            Job.Click(apply, "OnClickConfirmBtn");
            GameMsg_S2C_GetCoupleApply asked = partner.WaitFor<GameMsg_S2C_GetCoupleApply>(GameMsgType.MSG_S2C_GetCoupleApply);
            partner.Send(new GameMsg_C2S_AcceptCoupleApply() { m_RoleId = asked.m_RoleId });
            Assert.True(Job.RunUntil(() => CoupleData.m_HasCouple && CoupleData.m_MyCoupleInfo.m_CoupleRoleId == partner.Role.RoleID));
            return partner;
        }

        /// <summary>
        /// The wedding tab of the main player's info card, opened as the world screen's card does.
        /// </summary>
        internal static PersonalBoard_WeddingInfo WeddingTab()
        {
            PersonalBoard_MainControl card = UnityEngine.Object.FindObjectOfType<PersonalBoard_MainControl>();
            card.ShowBigBoard();
            PersonalBoard_BoardControl board = (PersonalBoard_BoardControl)Job.Field(card, "m_BoardControl");
            Job.Click(board, "OnCheckWeddingInfo", true);
            Job.Frames(5);
            return (PersonalBoard_WeddingInfo)Job.Field(board, "m_WeddingInfo");
        }

        /// <summary>
        /// The info card's separate button of an unmarried couple opens the separate screen; its
        /// confirm ends the couple for both.
        /// </summary>
        [Fact]
        public void CoupleSeparates()
        {
            using (SecondClient partner = Partner("Sep"))
            {
                Job.Click(WeddingTab(), "OnClickSeparateBtn");
                CoupleUI_SeparateControl separate = Job.Shown<CoupleUI_SeparateControl>(UIFlag.ui_couple_separate);
                Job.Click(separate, "OnClickConfirmBtn");
                Assert.True(Job.RunUntil(() => !CoupleData.m_HasCouple));
                GameMsg_S2C_NotifyBeSeparated told = partner.WaitFor<GameMsg_S2C_NotifyBeSeparated>(GameMsgType.MSG_S2C_NotifyBeSeparated);
                Assert.Equal(CommonLogicData.MainPlayer.RoleAttr.RoleID, told.m_RoleId);
            }
        }
    }

    [Collection("Engine")]
    public class WeddingRoomJobTests : IClassFixture<WorldFixture>
    {
        public WeddingRoomJobTests(WorldFixture world)
        {
        }

        /// <summary>
        /// The main player opens the wedding hall from the world and creates the couple's room: the
        /// room screen shows it as host; the partner enters their own room and the room's start
        /// button is offered.
        /// </summary>
        internal static WeddingRoomUI_Control CreateRoom(SecondClient partner)
        {
            UnityEngine.Object.FindObjectOfType<WorldScene>().gameObject.SendMessage("OnWeddingClick");
            WeddingHallUI_Control hall = Job.Shown<WeddingHallUI_Control>(UIFlag.ui_weddinghall);
            Job.Click(hall, "OnClickCreateBtn");
            Job.Click((Component)Job.Field(hall, "m_RoomCreateUI"), "OnClickConfirmBtn");
            WeddingRoomUI_Control room = Job.Shown<WeddingRoomUI_Control>(UIFlag.ui_weddingroom);
            Assert.True(MyWeddingRoomData.m_IsHost);
            partner.Send(new GameMsg_C2S_RequestEnterMyOwnWeddingRoom());
            partner.WaitFor<GameMsg_S2C_EnterWeddingRoomSuc>(GameMsgType.MSG_S2C_EnterWeddingRoomSuc);
            Assert.True(Job.RunUntil(() => MyWeddingRoomData.IsGroomInRoom() && MyWeddingRoomData.IsBrideInRoom()));
            return room;
        }

        [Fact]
        public void WeddingRoomCreatedAndEnteredWithThePartner()
        {
            using (SecondClient partner = CoupleJobTests.Partner("Room"))
            {
                WeddingRoomUI_Control room = CreateRoom(partner);
                Job.Frames(5);
                Assert.True(((UIImageButton)Job.Field(room, "m_StartWedding")).gameObject.activeSelf);
                Assert.Equal(2, MyWeddingRoomData.m_GuestList.Count);
            }
        }
    }
}
