using System;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Logic.Divorce;
using PrideLor.Client.Logic.Wedding;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Couple;
using PrideLor.Client.Network.Player;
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
                Job.Click(separate, "OnClickCancelBtn");
            }
        }

        /// <summary>
        /// The role data sent again on a line switch still names the partner.
        /// </summary>
        [Fact]
        public void CoupleKeptAcrossALineSwitch()
        {
            using (SecondClient partner = Partner("Line"))
            {
                ProfileJobTests.SwitchLine();
                Assert.True(CoupleData.m_HasCouple);
                Assert.Equal(partner.Role.RoleID, CoupleData.m_MyCoupleInfo.m_CoupleRoleId);
                Assert.Equal(partner.Role.RoleName, CoupleData.m_MyCoupleInfo.m_CoupleName);
                partner.Send(new GameMsg_C2S_RequestSeparate() { m_TargetId = CommonLogicData.MainPlayerID });
                Assert.True(Job.RunUntil(() => !CoupleData.m_HasCouple));
            }
        }

        /// <summary>
        /// In the wedding room the role walks with the room screen's joystick: the partner hears the walk.
        /// </summary>
        [Fact]
        public void AWalkInTheWeddingRoomReachesThePartner()
        {
            using (SecondClient partner = Partner("Walk"))
            {
                WeddingRoomUI_Control room = WeddingRoomJobTests.CreateRoom(partner);
                PlayerMoveController walker = null;
                Assert.True(Job.RunUntil(() => (walker = CommonLogicData.MainPlayer.GetComponent<PlayerMoveController>()) != null && JoystickControl.Singletion != null), "no joystick");
                UICamera.lastTouchPosition = new Vector2(400, 0);
                JoystickControl.Singletion.gameObject.SendMessage("OnPress", true);
                Assert.True(Job.RunUntil(() => (Vector3)Job.Field(walker, "m_MoveDirection") != Vector3.zero), "the walk was not sent");
                JoystickControl.Singletion.gameObject.SendMessage("OnPress", false);
                GameMsg_S2C_PlayerMoveTo walk;
                while ((walk = partner.WaitFor<GameMsg_S2C_PlayerMoveTo>(GameMsgType.MSG_S2C_PlayerMoveTo)).m_fDirectionX == 0 && walk.m_fDirectionZ == 0)
                {
                }
                Assert.Equal(CommonLogicData.MainPlayerID, walk.m_nRoleID);
                Assert.Equal((byte)SceneMove.WeddingOut, walk.m_nSceneID);

                Job.Click(room, "OnClickBackBtn");
                Job.Click(UnityEngine.Object.FindObjectOfType<TipsBoxControl>(), "OnClickYes");
                Job.Click(Job.Shown<WeddingHallUI_Control>(UIFlag.ui_weddinghall), "OnClickBackBtn");
                Assert.True(Job.RunUntil(() => UIMgr.IsUIShowing(UIFlag.ui_world)), "did not get back to the world");
                partner.Send(new GameMsg_C2S_RequestSeparate() { m_TargetId = CommonLogicData.MainPlayerID });
                Assert.True(Job.RunUntil(() => !CoupleData.m_HasCouple));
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
        /// The main player opens the wedding hall from the world and creates the couple's room of
        /// the first type listed: the room screen shows it as host; the partner enters their own room.
        /// </summary>
        internal static WeddingRoomUI_Control CreateRoom(SecondClient partner)
        {
            UnityEngine.Object.FindObjectOfType<WorldScene>().gameObject.SendMessage("OnWeddingClick");
            WeddingHallUI_Control hall = Job.Shown<WeddingHallUI_Control>(UIFlag.ui_weddinghall);
            Job.Click(hall, "OnClickCreateBtn");
            WeddingHallUI_Create create = (WeddingHallUI_Create)Job.Field(hall, "m_RoomCreateUI");
            WeddingHallUI_WeddingTypeItem type = null;
            Assert.True(Job.RunUntil(() => (type = UnityEngine.Object.FindObjectOfType<WeddingHallUI_WeddingTypeItem>()) != null));
            Job.Click(create, "OnClickRoomType", type.gameObject);
            Job.Click(create, "OnClickConfirmBtn");
            WeddingRoomUI_Control room = Job.Shown<WeddingRoomUI_Control>(UIFlag.ui_weddingroom);
            Assert.True(MyWeddingRoomData.m_IsHost);
            Assert.Equal(type.m_RoomType, MyWeddingRoomData.m_WeddingType);
            Assert.Equal(type.m_RoomInfo.m_strRoomName, MyWeddingRoomData.m_WeddingRoomName);
            partner.Send(new GameMsg_C2S_RequestEnterMyOwnWeddingRoom());
            partner.WaitFor<GameMsg_S2C_EnterWeddingRoomSuc>(GameMsgType.MSG_S2C_EnterWeddingRoomSuc);
            Assert.True(Job.RunUntil(() => MyWeddingRoomData.IsGroomInRoom() && MyWeddingRoomData.IsBrideInRoom()));
            return room;
        }

        /// <summary>
        /// The host's start button, confirmed: the couple is married and goes to the ceremony.
        /// </summary>
        internal static void StartWedding(WeddingRoomUI_Control room)
        {
            Job.Click(room, "OnClickWeddingBtn");
            Job.Click(UnityEngine.Object.FindObjectOfType<TipsBoxControl>(), "OnClickYes");
            Assert.True(Job.RunUntil(() => CoupleData.m_MyCoupleInfo.m_HasMarried));
        }

        /// <summary>
        /// With both partners in the room the host is offered the start button; leaving takes the
        /// main player back to the hall.
        /// </summary>
        [Fact]
        public void WeddingRoomCreatedAndEnteredWithThePartner()
        {
            using (SecondClient partner = CoupleJobTests.Partner("Room"))
            {
                WeddingRoomUI_Control room = CreateRoom(partner);
                Job.Frames(5);
                Assert.True(((UIImageButton)Job.Field(room, "m_StartWedding")).gameObject.activeSelf);
                Assert.Equal(2, MyWeddingRoomData.m_GuestList.Count);

                // The room's back button, confirmed: back in the world with the hall open.
                Job.Click(room, "OnClickBackBtn");
                Job.Click(UnityEngine.Object.FindObjectOfType<TipsBoxControl>(), "OnClickYes");
                Job.Shown<WeddingHallUI_Control>(UIFlag.ui_weddinghall);
                Assert.Equal(0u, MyWeddingRoomData.m_WeddingRoomId);
                partner.WaitFor<GameMsg_S2C_QuitWeddingPlayer>(GameMsgType.MSG_S2C_QuitWeddingPlayer);
            }
        }
    }

    [Collection("Engine")]
    public class WeddingHallJobTests : IClassFixture<WorldFixture>
    {
        public WeddingHallJobTests(WorldFixture world)
        {
        }

        /// <summary>
        /// Two other roles marry in their room, which has a password (with the game's messages).
        /// The main player opens the wedding hall from the world: the blessing ranks list the
        /// couple; the main player picks their running wedding in the record list and blesses it,
        /// then finds their room on the rooms page and enters it with the password, as a guest.
        /// </summary>
        [Fact]
        public void OtherCouplesWeddingBlessedAndEnteredFromTheHall()
        {
            using (SecondClient groom = new SecondClient("gr" + Environment.TickCount, "Groom" + Environment.TickCount))
            using (SecondClient bride = new SecondClient("br" + Environment.TickCount, "Bride" + Environment.TickCount))
            {
                groom.Send(new GameMsg_C2S_SendCoupleApply() { m_TargetId = bride.Role.RoleID });
                bride.WaitFor<GameMsg_S2C_GetCoupleApply>(GameMsgType.MSG_S2C_GetCoupleApply);
                bride.Send(new GameMsg_C2S_AcceptCoupleApply() { m_RoleId = groom.Role.RoleID });
                GameMsg_S2C_AcceptCoupleRequestSuc pair = bride.WaitFor<GameMsg_S2C_AcceptCoupleRequestSuc>(GameMsgType.MSG_S2C_AcceptCoupleRequestSuc);
                groom.Send(new GameMsg_C2S_RequestCreateWeddingRoom() { m_WeddingType = 1, m_RoomName = "Hall", m_Password = "rings" });
                groom.WaitFor<GameMsg_S2C_EnterWeddingRoomSuc>(GameMsgType.MSG_S2C_EnterWeddingRoomSuc);
                bride.Send(new GameMsg_C2S_RequestEnterMyOwnWeddingRoom());
                bride.WaitFor<GameMsg_S2C_EnterWeddingRoomSuc>(GameMsgType.MSG_S2C_EnterWeddingRoomSuc);
                groom.Send(new GameMsg_C2S_RequestStartWedding());
                groom.WaitFor<GameMsg_S2C_NotifyWeddingStart>(GameMsgType.MSG_S2C_NotifyWeddingStart);

                UnityEngine.Object.FindObjectOfType<WorldScene>().gameObject.SendMessage("OnWeddingClick");
                WeddingHallUI_Control hall = Job.Shown<WeddingHallUI_Control>(UIFlag.ui_weddinghall);
                WeddingHallUI_RankingItem rank = null;
                Assert.True(Job.RunUntil(() => (rank = UnityEngine.Object.FindObjectOfType<WeddingHallUI_RankingItem>()) != null));
                Assert.Equal(pair.m_PairId, ((BlessingRankItemInfo)Job.Field(rank, "m_rankItemInfo")).m_nCoupleId);

                WeddingHallUI_WeddingStatusItem row = UnityEngine.Object.FindObjectOfType<WeddingHallUI_WeddingStatusItem>();
                WeddingStatusItemInfo wedding = (WeddingStatusItemInfo)Job.Field(row, "m_reocrdItem");
                Assert.Equal(pair.m_PairId, wedding.m_nPairId);
                Assert.True(wedding.m_bIsRunning);
                Job.Click(row, "OnClickShowOption");
                WeddingHallUI_WeddingOptionList options = (WeddingHallUI_WeddingOptionList)Job.Field(row, "m_optionList");
                Assert.True(((GameObject)Job.Field(options, "OptionBless")).activeSelf);
                Job.Click(options, "OnBlessingEvent");
                Assert.True(Job.RunUntil(() => ((WeddingStatusItemInfo)Job.Field(row, "m_reocrdItem")).m_bBlessed));

                Job.Click(hall, "OnClickEnterHallBtn");
                WeddingHallUI_WeddingRoomItem room = null;
                Assert.True(Job.RunUntil(() => (room = UnityEngine.Object.FindObjectOfType<WeddingHallUI_WeddingRoomItem>()) != null));
                WeddingHallUI_Wedding rooms = (WeddingHallUI_Wedding)Job.Field(hall, "m_WeddingUI");
                Job.Click(rooms, "OnClickRoom", room.gameObject);
                WeddingHallUI_Password password = (WeddingHallUI_Password)Job.Field(rooms, "m_RoomPwdUI");
                Assert.True(Job.RunUntil(() => password.gameObject.activeSelf));
                ((UIInput)Job.Field(password, "m_InputPwd")).text = "rings";
                Job.Click(password, "OnClickConfirmBtn");
                Job.Shown<WeddingRoomUI_Control>(UIFlag.ui_weddingroom);
                Assert.False(MyWeddingRoomData.m_IsHost);
                Assert.Equal(3, MyWeddingRoomData.m_GuestList.Count);
                groom.WaitFor<GameMsg_S2C_EnterWeddingPlayer>(GameMsgType.MSG_S2C_EnterWeddingPlayer);
            }
        }
    }

    [Collection("Engine")]
    public class WeddingStartJobTests : IClassFixture<WorldFixture>
    {
        public WeddingStartJobTests(WorldFixture world)
        {
        }

        /// <summary>
        /// The host starts the wedding from the room screen: both partners are married on the same
        /// date and the main player is taken to the ceremony.
        /// </summary>
        [Fact]
        public void WeddingStartedFromTheRoom()
        {
            using (SecondClient partner = CoupleJobTests.Partner("Start"))
            {
                WeddingRoomJobTests.StartWedding(WeddingRoomJobTests.CreateRoom(partner));
                GameMsg_S2C_NotifyWeddingStart started = partner.WaitFor<GameMsg_S2C_NotifyWeddingStart>(GameMsgType.MSG_S2C_NotifyWeddingStart);
                Assert.Equal(CoupleData.m_MyCoupleInfo.m_WeddingDate, started.m_WeddingDate);
                // Both roles are girls: the main player, the couple's small role, is the bride.
                Assert.Equal(CommonLogicData.MainPlayer.RoleAttr.RoleID, started.m_Brideid);
                Assert.True(Job.RunUntil(() => CSceneBehaviour.Current != null && CSceneBehaviour.Current.CurScene is WeddingInScene));
            }
        }
    }

    [Collection("Engine")]
    public class DivorceJobTests : IClassFixture<WorldFixture>
    {
        public DivorceJobTests(WorldFixture world)
        {
        }

        /// <summary>
        /// A married couple whose partner has asked for the divorce: the main player opens the
        /// divorce screen from its notice and the envelope's detail page.
        /// </summary>
        internal static DivorceUI_Control Asked(SecondClient partner)
        {
            WeddingRoomJobTests.StartWedding(WeddingRoomJobTests.CreateRoom(partner));
            partner.Send(new GameMsg_C2S_RequestDivorce() { m_TargetId = CommonLogicData.MainPlayer.RoleAttr.RoleID });
            Assert.True(Job.RunUntil(() => DivorceData.m_DivorceState == EDivorceState.EDCS_Divorcing));
            Job.Click(UnityEngine.Object.FindObjectOfType<DivorceUI_Notice>(), "OnClickDivorceBtn");
            DivorceUI_Control divorce = Job.Shown<DivorceUI_Control>(UIFlag.ui_divorce);
            Job.Click(divorce, "OnClickOpenBtn");
            return divorce;
        }

        /// <summary>
        /// The asked side signs on the detail page (the main player, the couple's small role, signs
        /// the bride's side): the two are divorced.
        /// </summary>
        [Fact]
        public void DivorceAgreed()
        {
            using (SecondClient partner = CoupleJobTests.Partner("Agree"))
            {
                DivorceUI_Control divorce = Asked(partner);
                DivorceUI_DetailInfo detail = (DivorceUI_DetailInfo)Job.Field(divorce, "m_DetailInfo");
                Job.Click((Component)Job.Field(detail, "m_FemaleFinger"), "OnPressedFingerprint");
                Job.Click(UnityEngine.Object.FindObjectOfType<TipsBoxControl>(), "OnClickYes");
                Assert.True(Job.RunUntil(() => DivorceData.m_DivorceState == EDivorceState.EDCS_Divorced && !CoupleData.m_HasCouple));
                Assert.True(DivorceData.m_MaleHasSign && DivorceData.m_FemaleHasSign);
                partner.WaitFor<GameMsg_S2C_NotifyBeDivorced>(GameMsgType.MSG_S2C_NotifyDivorced);
            }
        }
    }

    [Collection("Engine")]
    public class DivorceForcedJobTests : IClassFixture<WorldFixture>
    {
        public DivorceForcedJobTests(WorldFixture world)
        {
        }

        /// <summary>
        /// The detail page's destroy button ends the divorce without the other's signature.
        /// </summary>
        [Fact]
        public void DivorceForced()
        {
            using (SecondClient partner = CoupleJobTests.Partner("Force"))
            {
                DivorceUI_Control divorce = DivorceJobTests.Asked(partner);
                Job.Click(divorce, "OnClickDestroyBtn");
                Job.Click(UnityEngine.Object.FindObjectOfType<TipsBoxControl>(), "OnClickYes");
                Assert.True(Job.RunUntil(() => DivorceData.m_DivorceState == EDivorceState.EDCS_Divorced && !CoupleData.m_HasCouple));
                Assert.True(DivorceData.m_MaleHasSign);
                Assert.False(DivorceData.m_FemaleHasSign);
                partner.WaitFor<GameMsg_S2C_NotifyBeDivorced>(GameMsgType.MSG_S2C_NotifyDivorced);
            }
        }
    }

    [Collection("Engine")]
    public class DivorceGiftJobTests : IClassFixture<WorldFixture>
    {
        public DivorceGiftJobTests(WorldFixture world)
        {
        }

        /// <summary>
        /// The gift button lists the partner's wishes; one picked and sent asks the mall for the
        /// good (the waiting mark goes as it comes) and opens the send panel; sent, both panels
        /// close, the sender has paid the good's gold and the partner has it in its bag.
        /// </summary>
        [Fact]
        public void DivorceGiftOfAWish()
        {
            using (SecondClient partner = CoupleJobTests.Partner("Gift"))
            {
                DivorceUI_Control divorce = DivorceJobTests.Asked(partner);
                partner.Send(new PrideLor.Client.Network.Mall.GameMsg_C2S_MallDesire() { nTypeID = 10801 });
                partner.WaitFor<PrideLor.Client.Network.Mall.GameMsg_S2C_MallDesireResult>(GameMsgType.MSG_S2C_MALL_DESIRERESULT);
                Job.Click(divorce, "OnClickGiftBtn");
                DivorceUI_GiftInfo info = (DivorceUI_GiftInfo)Job.Field(divorce, "m_GiftInfo");
                Assert.True(Job.RunUntil(() => info.gameObject.activeSelf));
                Job.Click(info, "OnCheckWish", true);
                DivorceUI_GiftItem wish = Array.Find(info.GetComponentsInChildren<DivorceUI_GiftItem>(), i => (uint)Job.Field(i, "m_ItemID") == 10801);
                Job.Click(wish, "OnCheckItem", true);

                Job.Click(info, "OnClickSendBtn");
                DivorceUI_GiftSend send = (DivorceUI_GiftSend)Job.Field(divorce, "m_GiftSend");
                Assert.True(Job.RunUntil(() => send.gameObject.activeSelf && !((GameObject)Job.Field(UnityEngine.Object.FindObjectOfType<MsgWaitControl>(), "m_ShowArea")).activeSelf));
                uint gold = CommonLogicData.MainPlayer.RoleAttr.Money;
                uint price = ((PrideLor.Client.Network.Mall.MallGood)Job.Field(send, "m_SendItem")).m_nPrice;
                Job.Click(send, "OnClickSendGiftBtn");
                Assert.True(Job.RunUntil(() => !send.gameObject.activeSelf && !info.gameObject.activeSelf));
                Assert.True(Job.RunUntil(() => CommonLogicData.MainPlayer.RoleAttr.Money == gold - price));
                Assert.Equal(10801u, partner.WaitFor<PrideLor.Client.Network.Item.GameMsg_S2C_RefreshItem>(GameMsgType.MSG_S2C_RefreshItem).nItemType);
            }
        }
    }
}
