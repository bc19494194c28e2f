/*
 * Binds the client's incoming network message types to the code that handles them. _RegNetMsg
 * first builds a series of per-feature logic objects through their factories, passing each the
 * same NetObserver and calling RegistNetMessage on the result so each one registers its own
 * messages. After the last factory call, it binds the remaining GameMsgType values to handler
 * methods one at a time with NetObserver.AddNetMsgProcessor, grouped loosely by feature. The
 * single NetObserver instance is the shared point where every registration in this method lands.
 * The using directives bring most feature namespaces into scope so their logic classes can be
 * named unqualified.
 */
using UnityEngine;
using LD_Client = PrideLor.Client;
using PrideLor.Client.Logic;
using PrideLor.Client.Network;
using PrideLor.Client.Common;
using PrideLor;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.RedEnvelope;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.Mail;
using PrideLor.Client.Logic.Activeness;
using PrideLor.Client.Logic.Announcement;
using PrideLor.Client.Logic.MonthCard;
using PrideLor.Client.Logic.Puzzle;
using PrideLor.Client.Logic.Cloth;
using PrideLor.Client.Logic.Experience;
using PrideLor.Client.Logic.Quest;
using PrideLor.Client.Logic.Signin;
using PrideLor.Client.Logic.Handbook;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Logic.MagicArray;
using PrideLor.Client.Logic.Itembag;
using PrideLor.Client.Logic.Medal;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Logic.Rank;
using PrideLor.Client.Logic.Vehicle;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Logic.Divorce;
using PrideLor.Client.Logic.Wedding;
using PrideLor.Client.Logic.FashionValue;
using PrideLor.Client.Logic.Visitor;
using PrideLor.Client.Logic.Pose;
using PrideLor.Client.Logic.CatTreasure;
using PrideLor.Client.Logic.StarShow;
using UnityEngine.Networking;
public partial class MainLogic : NetMonoBehaviour
{
    /// <summary>
    /// Its whole effect is registration: it takes no input, returns nothing, and no handler listed
    /// here is bound until it has run. Calling it a second time repeats every factory call and
    /// every AddNetMsgProcessor call.
    /// </summary>
    void _RegNetMsg()
    {
        // Each feature object follows the same two steps. The factory receives the shared
        // NetObserver, and RegistNetMessage is called on the object it returns. A null return
        // would throw NullReferenceException on this chained call and stop every registration
        // below it. MailLogic is reached through the alias even though its namespace is also
        // imported, which pins the name to that namespace.
        LD_Client.Logic.Mail.MailLogic.CreateLogic(NetObserver).RegistNetMessage();
        // Activeness, announcement, month card and puzzle logic objects register only through
        // their own RegistNetMessage. None of them has a direct binding further down in this
        // method.
        ActivenessLogic.CreateLogic(NetObserver).RegistNetMessage();
        AnnouncementLogic.CreateLogic(NetObserver).RegistNetMessage();
        MonthCardLogic.CreateLogic(NetObserver).RegistNetMessage();
        PuzzleLogic.CreateLogic(NetObserver).RegistNetMessage();

        // Friend recommendations get their own logic object. The many other friend replies are
        // bound directly to handlers in the Friend block below, on the same observer.
        FriendRecommendLogic.CreateLogic(NetObserver).RegistNetMessage();
        // Cloth groups and cloth effects are created as two separate logic objects. Each one
        // registers its own message set.
        ClothGroupLogic.CreateLogic(NetObserver).RegistNetMessage();
        ClothEffectLogic.CreateLogic(NetObserver).RegistNetMessage();

        // MallSpecialLogic registers its own messages. The other mall types, such as recharge info
        // and goods results, are bound directly in the Mall block further down.
        MallSpecialLogic.CreateLogic(NetObserver).RegistNetMessage();

        ExperienceLogic.CreateLogic(NetObserver).RegistNetMessage();

        // FresherQuestLogic covers its own messages. The general quest list, state, accept, reward
        // and static-data types are bound directly in the Quest block below.
        FresherQuestLogic.CreateLogic(NetObserver).RegistNetMessage();
        // SigninLogic registers its own messages. The VIP sign-in reissue type and the fresher
        // all-sign reward type are still bound directly further down.
        SigninLogic.CreateLogic(NetObserver).RegistNetMessage();

        // LanternLogic registers its own set, yet many lantern types are also bound directly to
        // handlers in the lantern blocks near the end. Both kinds of registration go through the
        // same NetObserver.
        LanternLogic.CreateLogic(NetObserver).RegistNetMessage();

        HandbookLogic.CreateLogic(NetObserver).RegistNetMessage();

        // Dance group features are split across several logic objects: challenge, BigMama, shop,
        // ceremony and fairy. Membership, announcements and activities, by contrast, are bound
        // directly in the DanceGroup blocks below.
        DanceGroupChallengeLogic.CreateLogic(NetObserver).RegistNetMessage();

        ActivityLogic.CreateLogic(NetObserver).RegistNetMessage();
        RedEnvelopeLogic.CreateLogic(NetObserver).RegistNetMessage();
        MagicArrayLogic.CreateLogic(NetObserver).RegistNetMessage();
        ItemBagLogic.CreateLogic(NetObserver).RegistNetMessage();
        MedalLogic.CreateLogic(NetObserver).RegistNetMessage();
        DanceGroupBigMamaLogic.CreateLogic(NetObserver).RegistNetMessage();
        DanceGroupShopLogic.CreateLogic(NetObserver).RegistNetMessage();
        // Ceremony is the first logic class here that does more than register. The next line also
        // hands it this component's gameObject through GetMainLogicObj, after its factory call has
        // already run.
        DancegroupCeremonyLogic.CreateLogic(NetObserver).RegistNetMessage();
        // gameObject is the Unity GameObject this MainLogic component is attached to.
        // WeddingRoomLogic receives it the same way a few lines down.
        DancegroupCeremonyLogic.GetMainLogicObj(gameObject);
        RoleLogic.CreateLogic(NetObserver).RegistNetMessage();

        // RankingLogic's factory is the only one spelled CreatLogic. It is called with the same
        // observer and chained to RegistNetMessage like the others.
        RankingLogic.CreatLogic(NetObserver).RegistNetMessage();
        VehicleLogic.CreateLogic(NetObserver).RegistNetMessage();
        MsgBoxLogic.CreateLogic(NetObserver).RegistNetMessage();
        // DivorceLogic registers its own messages, while MSG_S2C_RequestDivorceSuc is still bound
        // directly further down to OnRequestDivorceSuc.
        DivorceLogic.CreateLogic(NetObserver).RegistNetMessage();
        WeddingRoomLogic.CreateLogic(NetObserver).RegistNetMessage();
        // As with the ceremony logic, the gameObject hand-off follows the factory call in the line
        // above.
        WeddingRoomLogic.GetMainLogicObj(gameObject);
        DanceGroupFairyLogic.CreateLogic(NetObserver).RegistNetMessage();
        FashionValueLogic.CreateLogic(NetObserver).RegistNetMessage();
        LanternShopLogic.CreateLogic(NetObserver).RegistNetMessage();
        StarShowLogic.CreateLogic(NetObserver).RegistNetMessage();
        PoseLogic.CreateLogic(NetObserver).RegistNetMessage();
        CatTreasureLogic.CreateLogic(NetObserver).RegistNetMessage();
        VisitorLogic.CreateLogic(NetObserver).RegistNetMessage();
        // Studio, Title and TimeEgg are written with full namespaces because no using directive
        // above imports those namespaces.
        PrideLor.Client.Logic.Studio.StudioLogic.CreateLogic(NetObserver).RegistNetMessage();
        PrideLor.Client.Logic.Title.TitleLogic.CreateLogic(NetObserver).RegistNetMessage();
        PrideLor.Client.Logic.TimeEgg.TimeEggLogic.CreateLogic(NetObserver).RegistNetMessage();
        // ChatLogic is the last feature object created. From the next line to the end, the method
        // only binds message types directly to handlers.
        ChatLogic.CreateLogic( NetObserver ).RegistNetMessage();
        // The connect and disconnect events use the MSG_SYSTEM_ prefix rather than MSG_S2C_. They
        // are the first direct bindings made.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_SYSTEM_Disconnect, OnDisconnect);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_SYSTEM_Connect, OnConnected);

        //Role
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CreateRoleSuc, OnCreateRole);
        // Role creation uses two types: a success reply (handled just above) and a request to
        // create a role, each with its own handler.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequireCreateRole, OnRequireRole);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_BEASKED, OnBeAskedFor);
        // The heartbeat request uses an MSG_ACCOUNT_ type, like the login result bound near the
        // end with OnRoleLoginRes.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_ACCOUNT_HeartBeatRequest, OnHeartBeatRequest);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetRoleInfo, OnGetOtherPlayerInfo);
        // Points, bound points, money and change each refresh through their own message type and
        // handler rather than through one shared refresh.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshPt, OnRefreshPt);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshPtBind, OnRefreshPtBind);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshMoney, OnRefreshMoney);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshChange, OnRefreshChange);

        //Room
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CreateRoomSuc, OnCreateRoom);
        // Room lifecycle replies (create, match, quit, prepare, start, end) each go to a separate
        // handler.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_PrepareMatch, OnAutoMatch);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_QuitRoomSuc, OnQuitRoom);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_PrepareRoom, OnPrepareRoom);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StartRoomSuc, OnStartRoom);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EndRoomSuc, OnEndRoom);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterPlayer, OnEnterPlayer);
        // Single and many-player quits are different types with different handlers, OnQuitPlayer
        // and OnQuitMany. The lantern quits further down share one handler instead.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_QuitPlayer, OnQuitPlayer);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_QuitMany, OnQuitMany);
        // Room info, music info, role type, role state and position state changes each come in as
        // their own success type.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeRoomInfoSuc, OnChangeRoomInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeMusicInfoSuc, OnChangeMusicInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeRoleRoomTypeSuc, OnChangeRoleType);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeRoleRoomStateSuc, OnChangeRoleState);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeRoomPosStateSuc, OnChangeRoomPosState);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_PromoteRoomHostSuc, OnSetHostSuc);

        //Switchlines
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SwitchLineRes, OnGetSwitchLineRes);
        // Team-mode and team-membership replies sit under the switch-line heading. The block
        // comments only group lines and have no effect on the code.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SwitchRoomTeamModeSuc, OnSwitchRoomTeamModeSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_JoinRoomTeamSuc, OnJoinRoomTeamSuc);
        // Team info has two granularities, one role or the whole room, with separate handlers.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateRoleRoomTeamInfo, OnUpdateRoleRoomTeamInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateWholeRoomTeamInfo, OnUpdateWholeRoomTeamInfo);

        //Friend
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AcceptApplicationSuc, OnAcceptFriendSuc);
        // Friend replies mostly come in success/failure pairs, each with its own handler: accept,
        // blacklist add and remove, friend remove, refuse, and sending an application.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AcceptApplicationFail, OnAcceptFriendFail);
        // This notification type is spelled NotityHasBeenAccepted, and its handler name matches
        // that spelling.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NotityHasBeenAccepted, OnNotityHasBeenAcceptedMsg);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AddBlackListSuc, OnBlackListAddSucc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AddBlackListFail, OnBlackListAddFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RemoveBlackListSuc, OnBlackFriendRemoveSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RemoveBlackListFail, OnBlackFriendRemoveFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateFriendInfo, OnUpdateFriendInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RemoveFriendSuc, OnFriendRemoveSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RemoveFriendFail, OnFriendRemoveFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FriendApplication, OnFriendApplicationResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefuseApplicationSuc, OnFriendRefuseSucc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefuseApplicationFail, OnFriendRefuseFail);
        // The type name ends in Reuslt and the handler is GetFriendOnLineInfoResult, without the
        // On prefix most handlers use.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetFriendOnlineInfoReuslt, GetFriendOnLineInfoResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FriendApplicationSuc, OnSendFriendApplySuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FriendApplicationFail, OnSendFriendApplyFail);
        // MSG_S2C_AddBlackFriendFail is a separate type from MSG_S2C_AddBlackListFail above, and
        // it has its own handler.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AddBlackFriendFail, OnBlackFriendAddFail);

        // These two types report removal from another player's friend list or blacklist, which is
        // separate from this player's own removal replies above.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_HasBeenRemovedFriend, OnOtherFriendRemove);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_HasBeenRemovedBlackList, OnOtherBlackRemove);

        // Temporary-list player info and blacklist online info each have a success and a failure
        // handler.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetTempListPlayerInfoSuc, OnTempPlayerSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetTempListPlayerInfoFail, OnTempPlayerFail);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetBlackListOnlineInfoSuc, OnGetBlackListOnLineSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetBlackListOnlineInfoFail, OnGetBlackListOnLineFail);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ResultFriendNum, OnResultFriendNum);
        // The VIP sign-in reissue type is bound inside the Friend block. Its position is cosmetic,
        // because registration order between different types is not checked here.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetCheckInVipReissue, OnGetSignInVipReissue);

        //Mall

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetLongActingRechargeInfo, OnGetReChargeInfo);
        // Long-acting recharge uses three types: info, a broadcast, and award success.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetLongActingRechargeBroadcast, OnGetReChargeUser);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetLongActingRechargeSucess, OnGetReChargeAwardSuc);
        // Goods results and the full goods list come back as separate types.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_GETGOODSRESULT, OnGetGoodsResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_AllGoodsInfo, OnGetAllGoodsResult);

        //Quest
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetQuestListResult, OnMsgGetQuestList);
        // The quest list, quest state, acceptance and reward replies each have their own handler.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetQuestStateRes, OnMsgGetQuestState);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AcceptQuestResult, OnAcceptQuestResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetQuestRewardResult, OnGetQuestRewardResult);
        // Quest static data arrives under two types, plain and New, which are bound to two
        // separate handlers.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendQuestStaticBinData,OnRcvQuestStaticBinData);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendQuestNewStaticBinData, OnRcvQuestNewStaticBinData);
        
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_QuestStateChanged, OnQuestStateChanged);
        // Two other first-payment types, state change and rewards, are bound further down in the
        // firstYuanbao block.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FinishedFirstPayment, OnFinishFirstRecharge);//收到首冲奖励完成消息
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_EnterMallRes, OnEnterMallRemaind);
        //teach
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_InviteeNotice, OnInviteeNotice);
        // The teach section's invitee notice and invitee failure are separate types.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_InviteeFail, OnInviteeFail);

        // Teach-guide and process-guide completion are bound to separate handlers. These two
        // handler names lack the On prefix.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CompleteTeachGuideSec, CompleteTeachGuideSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CompleteProcGuideSec, CompleteProcGuideSuc);


        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SimulateBoxItem, OnSimulateBoxItem);

        // DanceGroup
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendDanceGroupInfo, GetMyDanceGroup);
        // Dance group membership events have one handler each: own group info, entering, being
        // kicked, quitting, removal of the group, and member add, update and remove.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterDanceGroupSuccess, EnterDanceGroup);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_KickedOutDanceGroup, DanceGroupKickOut);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ExitDanceGroupResult, QuitDanceGroupRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DanceGroupRemoved, DanceGroupRemoved);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateDanceGroupBaseInfo, UpdateMyDanceGroupInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AddDanceGroupMember, AddMyDanceGroupMember);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateDanceGroupMember, UpdateMyDanceGroupMember);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RemoveDanceGroupMember, RemoveMyDanceGroupMember);

        // Join requests are tracked in both directions, one type for a new request and one for its
        // removal.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NotifyRequestEnterDanceGroup, UpdateApplyMember);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NotifyRemoveRequestEnter, RemoveApplyMember);

        // Upgrade, rename, announcement and profile updates for the dance group are bound
        // separately.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestUpgradeGroupResult, DanceGroupUpgrade);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestChangeDanceGroupNameResult, OnChangeNameRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateDanceGroupAnnounce, UpdateDanceGroupAnnounce);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateDanceGroupProfile, UpdateDanceGroupProfile);


        //Friend Invication
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_InviteDanceGroupMemberResult, OnInviteDanceGroupMemberResult);
        // Dance group invitations cover three steps, each with its own handler: the result of
        // inviting, being invited, and the result of accepting.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_BeInvitedAsDanceGroupMember, OnBeInvitedAsDanceGroupMember);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AcceptDanceGroupMemberInvitationResult, OnAcceptDanceGroupMemberInvitationResult);

        //Item And Bag
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_InTimeOnlineReward, OnGetHourlyBasisReward);

        //medal
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetLevelUpRewardInfoRes, OnGetLevelUpReward);
        // Medal rewards pair success and failure types for both cumulative spend and buy-item
        // rewards.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateBuyItemGotMedalCurrentCount, OnMsg_UpdateBuyItemGotMedal);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetCumulativeSpendForMedalRewardSuc, OnMsg_SpendForMedalRewardSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetCumulativeSpendForMedalRewardFail, OnMsg_SpendForMedalRewardFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestBuyItemGotMedalRewardSuc, OnMsg_BuyItemGotMedalRewardSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestBuyItemGotMedalRewardFail, OnMsg_BuyItemGotMedalRewardFail);
        //couple system
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetCoupleApply, OnGetCoupleApply);
        // Couple apply and reply come in as distinct types.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetCoupleReply, OnGetCoupleReply);
        // NotifyBeSeparated is bound to two message types, this one and MSG_S2C_NotifyDivorced on
        // the next line. Any change to that handler therefore affects both.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NotifyBeSeparated, NotifyBeSeparated);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NotifyDivorced, NotifyBeSeparated);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateCoupleIntimacy, RefreshCoupleIntimacy);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateCoupleTitle, RefreshCoupleTitle);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateCoupleName, RefreshCoupleName);

        //Wedding
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NotifyWeddingPerpare, PerpareWeddingRemind);
        // Wedding room events each have their own handler. None of these handler names uses the On
        // prefix.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NotifyWeddingStart, StartWedding);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterWeddingRoomSuc, EnterWeddingRoom);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_QuitWeddingRoomSuc, QuitWeddingRoom);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterWeddingPlayer, EnterWeddingPlayer);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_QuitWeddingPlayer, QuitWeddingPlayer);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_KickWeddingPlayerSuc, KickWeddingPlayerSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeWeddingRoomPwdSuc, ChangeWeddingRoomPwd);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SetWeddingPlayerTypeSuc, SetWeddingPlayerType);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NotifyChangeWeddingPlayerType, ChangeWeddingPlayerType);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_WeddingRoomStateChanged, WeddingRoomStateChange);

        //main
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_PlayerMoveTo, OnPlayerMoveResult);
        // Player movement has two types, a move target and a move type.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_PlayerMoveType, OnPlayerMoveTypeResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_OpenBoxResult, OnOpenBoxResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_OpenPackageResult, OnOpenPackageResult);
        // This is the only type in the method with the MSG_S2G_ prefix. It is bound the same way
        // as the others.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2G_EqualizeResult, OnEqualizeResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LevelUpReward, OnLevelUpReward);
        // VIP info arrives under several types: an update, where VIP was opened from, an
        // extra-reward reply, and a newer role VIP change notice bound a few lines below.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateVIPInfo, OnUpdateVIPInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetOpenVipFrom, OnGetOpenVipFrom);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestVipExtraRewardRes, OnGetVipExtraReward);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RoomReward, OnGetRoomEndReward);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_BlessFriendSuc, OnGetBlessFriendReward);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeEquipItemFail, OnChangeEquipItemFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NotifyRoleVIPInfoChangedNew, OnNotifyRoleVIPInfoChanged);
        // Extended item static data is received here as its own type.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SynExtendItemBinData, OnRevItemStaticData);
        //amusement
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CreateAmuseRoomSuc, OnEnterAmusementRoomNormal);
        // Normal and cat-walk amusement rooms use different types and handlers for the same kinds
        // of event. The cat-walk create handler is bound in the cat walk block near the end.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_QuitAmuseRoomSuc, OnQuitAmusementRoomNormal);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GroupAmuse_QuitRoomSuc, OnQuitAmusementRoomCatWalk);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AmuseEnterPlayer, OnPlayerEnterAmusementNormal);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GroupAmuse_EnterPlayer, OnPlayerEnterAmusementCatWalk);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GroupAmuse_QuitPlayer, OnPlayerQuitAmusementCatWalk);
        // This quit handler has no Normal or CatWalk suffix, unlike its neighbours, but it is
        // still bound only to MSG_S2C_AmuseQuitPlayer.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AmuseQuitPlayer, OnPlayerQuitAmusement);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeAmuseRoomInfoSuc, OnChangeAmusementInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AmusePromoteHostSuc, OnChangeAmusementHost);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AmuseInviteeNotice, OnBeInvitedAmusement);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AmuseInviteeFail, OnResponseInvitFail);
        // Actions in normal rooms and device actions and poses in cat-walk rooms each have their
        // own handler.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DoAmusementActionSuc, OnDoActionSucNormal);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GroupAmuse_DoDeviceSuc, OnDoActionSucCatWalk);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GroupAmuse_PosedSuc, OnDoPoseSucCatWalk);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AmusementEventNotic, OnAmusementEvent);

        //link
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_BindInvitationCodeSuc, OnBindInvitationInfoSuc);
        // Invitation codes pair success and failure for three requests: binding, inviter info and
        // inviter reward.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_BindInvitationCodeFail, OnBindInvitationInfoFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetInvitationInviterInfoSuc, OnGetInvitationInfoSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetInvitationInviterInfoFail, OnGetInvitationInfoFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetInvitationInviterRewardSuc, OnGetInvitationRewardSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetInvitationInviterRewardFail, OnGetInvitationRewardFail);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpgradeInstanller, OnUpgradeInstanller);

        //GetBlackList
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_BlackList, OnGetBlackList);


        //舞团接口相关
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DanceGroupInfo, OnGetMyDanceGroupInfo);
        // Select and unlock results for the dance group tuanhui have separate handlers.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SelectDanceGroupTuanhuiResult, OnSelectDanceGroupTuanhui);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UnlockDanceGroupTuanhuiResult, OnUnlockDanceGroupTuanhui);


        //舞团活动相关
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DanceGroupActivityStarGetInfoResult, OnDanceGroupActivityStarGetInfo);
        // Adding power has both a result type for the requester and a notify type, each with its
        // own handler.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DanceGroupActivityStarAddPowerResult, OnDanceGroupAcitivityAddPower);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DanceGroupActivityStarAddPowerNotify, DanceGroupActivityAddPowerNotify);
       
        // Opening packets, fetching records and newly added records are bound separately.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DanceGroupActivityStarOpenPacketResult, DanceGroupActivityStarOpenPacketResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DanceGroupGetRecrodsResult, DanceGroupGetRecordsResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DanceGroupAddRecordsNotify, DanceGroupAddRecordsNotify);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DanceGroupChangeDayNotify, DanceGroupChangeDayNotify);

        // The fresher all-sign reward type is bound here, apart from the sign-in logic object
        // created above.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetFresherAllSignReward, OnFresherAllSignReward);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UnRewardQuest, OnUpdateQuestCount);

        // Anti-addiction tips and rating notifications are bound here. So are three heart-beat
        // partner types, which are unrelated to the account heartbeat request bound earlier.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AntiAddictionTip, OnAntiAddictionTip);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_PushRatingNotification, OnGetRatingNotification);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EndToSelectPartner, OnSetHeartBeatTeam);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateSweetValue, OnSetHeartBeatMark);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_HeartBeatMakeFriend, OnHeartBeatMakeFriend);

        //uc vip
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetUCVIPRewardStatueSuc, OnGetUCVIPStateSuc);
        // UC VIP state and detail each have a success and a failure handler. The experience reward
        // has a success handler only.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetUCVIPRewardDetailSuc, OnGetUCVIPDetailSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GainUCVIPRewardSuc, OnGetUCVIPExpRewardSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetUCVIPRewardStatueFail, OnGetUCVIPStateFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetUCVIPRewardDetailFail, OnGetUCVIPDetailFail);
        // Recompense uses three types: success, a data sync, and failure.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetRecompenstateSuc, OnGetRecompenstateRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncRecompenstateData, OnSyncRecompenstateData);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetRecompenstateFail, OnGetRecompenstateFail);

        //roomRes
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeRoomColor, OnChangeRoomColorSuc);
        // Room color, find-player settings and the new name-change result are bound together under
        // the roomRes heading.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FindPlayerSetting, OnGetFindPlayer);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeRoleNameResultNew, OnChangeName);

        //firstYuanbao
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RechargeRewardsEnableSuc, OnRechargeRewardEnableSuc);
        // Recharge reward enabling and rules are followed by dance animation completion, nearby
        // players and the first-payment types.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetRechargeRewardsRulesSuc, OnRechargeRewardsRulesSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CompleteDanceAniSuc, CompleteDanceAni);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NearbyPlayers, OnGetNearbyPlayers);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FirstPaymentStateChange, OnFirstPaymentStateChange);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetFirstPaymentRewardsRes, OnGetFirstRechargeRewards);

        // All buffs and a buff being unapplied come in as two separate types.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetAllBuff, OnGetAllBuff);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UnApplyBuff, OnUnApplyBuff);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetStarRewardSuc, OnGetStarRewardSuc);
        //lantern
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RubLanternSuc, OnRubLanternRewardSuc);
        // Crystal purchase and recovery, instance zone and stage info, entering a stage and stage
        // end all belong to the lantern feature.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_BuyCrystalSuc, OnBuyCrystalSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CrystalRecover, OnCrystalRecover);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendInstanceZoneInfo, OnGetInstanceZoneInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendZoneStageInfo, OnGetZoneStageInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterStageSuc, OnEnterStageSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LanternStageEnd, OnLanternStageEnd);
        //lantern friend invite
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetLanternRequest, OnGetLanternRequest);
        // Lantern friend requests, ranking, story, base info, vitality gifts, skipping stages and
        // stage lists each have their own handler.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AnswerLanternRequestFail, OnAnswerLanternRequestFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshMyLanternRank, OnRefreshMyLanternRank);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestLanternRankListRes, OnGetMyLanternRank);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestLanternStoryRes, OnGetLanternStory);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestLanternStoryFail, OnGetLanternStoryFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetLanternBaseInfoResult, OnGetLanternBaseInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GiveVitToFriendNotice, OnGetLanternNewVitNotice);
        // The handler name OnSkipStageSuc differs from the type name MSG_S2C_BuyStageSuc. Search
        // by type, not by handler name, when tracing this message.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_BuyStageSuc, OnSkipStageSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestMainStageListRes, OnGetMainStageList);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestThemedStageListRes, OnGetThemedStageList);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshFriendInviteInfo, OnRefreshFriendInviteInfo); 
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ExchangePieceRewardSuc, OnExchangePieceRewardSuc);

        //new lantern
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CreateLanternRoomSuc, OnCreateLanternRoomSuc);
        // New lantern rooms have their own create, match and quit types, separate from the regular
        // room types.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_PrepareLanternMatch, OnApplyLanternMatch);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_QuitLanternRoomSuc, OnQuitLanternRoom);
        
        // OnQuitLanternPlayer receives both this type and MSG_S2C_QuitLanternMany on the next
        // line. It therefore sees single and many-player quits alike, unlike the room quits, which
        // are split.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_QuitLanternPlayer, OnQuitLanternPlayer);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_QuitLanternMany, OnQuitLanternPlayer);

        //执行倒计时冷却
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetCoolDown, OnGetCoolDown);
        // Cooldowns arrive as an initial fetch and later updates, with separate handlers.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateCoolDown, OnUpdateCoolDown);

        // Player settings are received in one type, and option-setting success is confirmed in
        // another.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendPlayerSetting, OnGetPlayerSettingSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_OptionSettingSuc, OnOptionSettingSuc);

        // The account login result is bound late in the method. Its position relative to other
        // types does not change which handler it reaches.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_ACCOUNT_LoginResult, OnRoleLoginRes);
        //social
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SocialShare, OnSocialShare);
        // Social sharing uses three types: a plain share, an activity share, and a first-share
        // check.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ActivitySocialShare, OnActivitySocialShare);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CanSocialShareFirst, OnActivitySocialShareFirst);

        // mall money
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AllowCurrencyList, OnGetAllowCurrencyList);

        // The divorce request success reply is bound here although DivorceLogic registers its own
        // messages above.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestDivorceSuc, OnRequestDivorceSuc);

        // Charge-device validation and quota recharge refresh are two separate types.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ValidChargeDevice, OnValidChargeDevice);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_QuotaRecharge, OnRefreshQuota);

        //download progress
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_PlayerDownloading, OnPlayerDownLoadProgress);
        // Download progress and level refresh each have their own handler.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshLevel , OnRefreshLevel);
		// MSG_S2C_NewCreateRoomSuc is a different type from MSG_S2C_CreateRoomSuc, which the Room
		// block binds to OnCreateRoom.
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NewCreateRoomSuc, OnNewCreateRoomSuc);
		//switch room effct
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SwitchToOtherRoomTimeBegin, OnSwitchToOtherRoomTimeBegin);
		// Room switching uses three begin types: to another room, to a room, and to a normal room.
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SwitchToRoomTimeBegin, OnSwitchToRoomTimeBegin);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SwitchToNormalRoomTimeBegin , OnSwitchToNormalRoomTimeBegin);

		// cat walk
        // 进入猫步舞舞舞台。
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_EnterRes, OnCatWalkEnter);
        // MSG_S2C_DanceGroupInfo is also passed to AddNetMsgProcessor earlier, with
        // OnGetMyDanceGroupInfo. Keep both bindings in mind when changing how this message type is
        // handled.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DanceGroupInfo, OnCatWalkDanceGroupInfo);
        // 获取猫步我的比赛数据
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_GetStageInfoRes, OnCatWalkGetStageInfoRes);
        // The period reward result sits beside the stage-info and season-reward types of the cat
        // walk.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_RequestPeriodRewardRes, OnCatWalkPeriodReward);
        // 请求猫步季度奖励。
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_RequestSeasonRewardRes, OnCatWalkSeasonReward);
        // 请求猫步领取奖励。
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_GetRewardRes, OnCatWalkGetRewardRes);
        // 请求猫步舞台报名
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_SignUpRes, OnCatWalkSignUp);
        // 猫步报名成功提示。
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_SignedUp, OnCatWalkCallSignedUp);
        // 猫步报名提醒
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_SignUpReminder, OnCatWalkSignUpReminder);

        // Creating a cat-walk group amusement room is bound here, in the cat walk block, rather
        // than with the other amusement types above.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GroupAmuse_CreateRoomSuc, OnEnterAmusementRoomCatWalk);
        // A failed backroom entry, the dance group member top list and the backroom entry notice
        // each have their own handler.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_EnterBackroomFail, OnEnterBackroomFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_GetTopListRes, OnCatWalkDanceGroupMemberRank);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_NotifyEnterBackroom, OnCatWalkNotifyEnterBackroom);

        // The cat-walk fight sequence uses start, end, fight data, loading, loading timeout, role
        // score and rank list types, each bound separately.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_StartFighting, OnCatWalkStartFighting);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_EndFighting, OnCatWalkEndFighting);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_RequestFightDataRes, OnCatWalkRequestFightDataRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_NotifyLoading, OnCatWalkNotifyLoading);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_LoadingTimeout, OnCatWalkLoadingTimeout);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_NotifyRoleScore, OnCatWalkNotifyFightScore);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_GetRankListRes, OnCatWalkGetRankInfos);

        // Round scores, the fight end result, likes and photo info are the last cat-walk types
        // registered, just before the tourist binding reward handler.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_NotifyRoundScore, OnCatWalkBattleRoundScore);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_NotifyFightEnd, OnCatWalkBattleEndResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_NotifyLike, OnCatWalkLikedResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_GetPhotoInfoRes, OnCatWalkPhotoScene);
		//绑定手机
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetTouristRewardSuc, ShowBindUserReward);
    }
}
