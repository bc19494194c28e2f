/*
 * Registers a creator for each network message class by passing that class's static CreateMsg
 * method, as a delegate, to MsgFactory.AddProductLine together with a GameMsgType enum member.
 * Nothing is stored in this class: BuilderFactory has no fields or locals, so every effect of
 * these lines lives in MsgFactory and reaches it only when some caller runs BuilderFactory. The
 * calls run top to bottom in the order written. They are grouped loosely by each message class's
 * sub-namespace, with several groups split and resumed further down. Classes named with C2S and
 * with S2C go through the same call, and the enum member passed with a class often does not share
 * its wording.
 */
namespace PrideLor.Client.Network
{
    /// <summary>
    /// Declares no fields, constructors or instance members, so nothing here needs an object.
    /// Adding or removing a registration means editing a line inside BuilderFactory, not changing
    /// the class shape.
    /// </summary>
    public class MsgFactoryBuilder
    {
        public static void BuilderFactory()
        {
            MsgFactory.AddProductLine(PrideLor.Client.Network.Login.GameMsg_S2C_AccountNotActive.CreateMsg, GameMsgType.MSG_ACCOUNT_NotActivated);
            // The class name ends CheckActiveRes while the enum member ends CheckActivateResult. A
            // text search for one wording will not find the other, so look up a pairing by the
            // enum member this line passes.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Login.GameMsg_S2C_CheckActiveRes.CreateMsg, GameMsgType.MSG_ACCOUNT_CheckActivateResult);
            // The enum member is spelled QuickCreateAccooutResult as it stands in GameMsgType. Any
            // edit to this line must keep that exact spelling, or the reference will not resolve
            // and the file will not compile.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Login.GameMsg_QuickCreateAccountRes.CreateMsg, GameMsgType.MSG_ACCOUNT_QuickCreateAccooutResult);
            // Achieve classes start here. The class says GetAchieveRewardResult while the member
            // says AchievementGetRewardResult, with the words in a different order, so search for
            // both forms when tracing this message.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Achieve.GameMsg_S2C_GetAchieveRewardResult.CreateMsg, GameMsgType.MSG_S2C_AchievementGetRewardResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Achieve.GameMsg_S2C_AchievementCompleted.CreateMsg, GameMsgType.MSG_S2C_AchievementCompleted);
            // The class GetAchieveList goes with GetAchievementList. The three Achieve lines use
            // Achieve in class names and Achievement in enum names throughout.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Achieve.GameMsg_S2C_GetAchieveList.CreateMsg, GameMsgType.MSG_S2C_GetAchievementList);
            // The Activity group starts here with four lines. Many more Activity registrations
            // appear much lower in the method, mixed in with other namespaces, so this block is
            // not the complete Activity set.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_UpdateAnnouncement.CreateMsg, GameMsgType.MSG_S2C_UpdateAnnouncement);
            // AnnoucementUpdated is spelled the same way in both the class and the enum member,
            // while the line above uses Announcement. The two neighbouring lines therefore need
            // different search strings.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_AnnoucementUpdated.CreateMsg, GameMsgType.MSG_S2C_AnnoucementUpdated);
            // ItemAwardSuc and ItemAwardFail are two separate registrations, each with its own
            // enum member. Removing one leaves the other in place, and this Suc and Fail pairing
            // repeats through most of the method.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_ItemAwardSuc.CreateMsg, GameMsgType.MSG_S2C_ItemAwardSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_ItemAwardFail.CreateMsg, GameMsgType.MSG_S2C_ItemAwardFail);
            // The Chat group starts here. The first two enum members are written in upper case,
            // such as CHAT and CHAT_PRIVTOSELF, while the later Chat members use mixed case. Enum
            // references are case-sensitive, so each must be written exactly as it stands.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Chat.GameMsg_S2C_Chat.CreateMsg, GameMsgType.MSG_S2C_CHAT);
            // The class says Private2Self while the member says PRIVTOSELF. The only link between
            // them is this line, so a rename on either side must be mirrored here.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Chat.GameMsg_S2C_Chat_Private2Self.CreateMsg, GameMsgType.MSG_S2C_CHAT_PRIVTOSELF);
            // The class AutoSpeechResponse goes with AutoChatResponse; Speech and Chat differ
            // between the two names. The following line keeps the word Chat in both.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Chat.GameMsg_S2C_AutoSpeechResponse.CreateMsg, GameMsgType.MSG_S2C_AutoChatResponse);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Chat.GameMsg_S2C_SyncAutoChatInfo.CreateMsg, GameMsgType.MSG_S2C_SyncAutoChatInfo);
            // The chat skin lines register a change result and a status sync as two separate
            // creators under two members.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Chat.GameMsg_S2C_ChangeChatSkin.CreateMsg, GameMsgType.MSG_S2C_ChangeChatSkin);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Chat.GameMsg_S2C_SyncChatSkinStatus.CreateMsg, GameMsgType.MSG_S2C_SyncChatSkinStatus);
            // The Login namespace returns here for role creation, between the Chat and Charge
            // groups, as its Suc and Fail pair.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Login.GameMsg_S2C_CreateRoleSuc.CreateMsg, GameMsgType.MSG_S2C_CreateRoleSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Login.GameMsg_S2C_CreateRoleFail.CreateMsg, GameMsgType.MSG_S2C_CreateRoleFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Charge.GameMsg_S2C_FinishedFirstPayment.CreateMsg, GameMsgType.MSG_S2C_FinishedFirstPayment);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Charge.GameMsg_S2C_GetFirstPaymentRewardsRes.CreateMsg, GameMsgType.MSG_S2C_GetFirstPaymentRewardsRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Charge.GameMsg_S2C_FirstPaymentStateChange.CreateMsg, GameMsgType.MSG_S2C_FirstPaymentStateChange);
            // The class prefix is GameMSG_ with capitals. Class names in this method mix GameMsg_,
            // GameMSG_, GameMSg_ and GameMg_, so a search on a single prefix misses some
            // registrations.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Charge.GameMSG_S2C_QuotaRecharge.CreateMsg, GameMsgType.MSG_S2C_QuotaRecharge);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Friend.GameMsg_S2C_AddBlackFriendFail.CreateMsg, GameMsgType.MSG_S2C_AddBlackFriendFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Friend.GameMsg_S2C_FriendApplication.CreateMsg, GameMsgType.MSG_S2C_FriendApplication);
            // SendFriendApplySuc goes with FriendApplicationSuc, and the next line pairs the Fail
            // pair the same way. The class wording (SendFriendApply) and the member wording
            // (FriendApplication) share little, so trace by the member.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Friend.GameMsg_S2C_SendFriendApplySuc.CreateMsg, GameMsgType.MSG_S2C_FriendApplicationSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Friend.GameMsg_S2C_SendFriendApplyFail.CreateMsg, GameMsgType.MSG_S2C_FriendApplicationFail);
            // The class is spelled GetFrindInfoListResult and the member
            // GetFriendOnlineInfoReuslt, each exactly as written. The class says InfoList while
            // the member says OnlineInfo.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Friend.GameMsg_S2C_GetFrindInfoListResult.CreateMsg, GameMsgType.MSG_S2C_GetFriendOnlineInfoReuslt);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Friend.GameMsg_S2C_AcceptApplicationSuc.CreateMsg, GameMsgType.MSG_S2C_AcceptApplicationSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Friend.GameMsg_S2C_AcceptApplicationFail.CreateMsg, GameMsgType.MSG_S2C_AcceptApplicationFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Friend.GameMsg_S2C_RefuseApplicaionSuc.CreateMsg, GameMsgType.MSG_S2C_RefuseApplicationSuc);
            // The RemoveFriend lines sit between the two Refuse lines. Order inside this group
            // follows no single pattern.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Friend.GameMsg_S2C_RemoveFriendSuc.CreateMsg, GameMsgType.MSG_S2C_RemoveFriendSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Friend.GameMsg_S2C_RemoveFriendFail.CreateMsg, GameMsgType.MSG_S2C_RemoveFriendFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Friend.GameMsg_S2C_RefuseApplicaionFail.CreateMsg, GameMsgType.MSG_S2C_RefuseApplicationFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Friend.GameMsg_S2C_AddBlackListSuc.CreateMsg, GameMsgType.MSG_S2C_AddBlackListSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Friend.GameMsg_S2C_AddBlackListFail.CreateMsg, GameMsgType.MSG_S2C_AddBlackListFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Friend.GameMsg_S2C_RemoveBlackListSuc.CreateMsg, GameMsgType.MSG_S2C_RemoveBlackListSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Friend.GameMsg_S2C_RemoveBlackListFail.CreateMsg, GameMsgType.MSG_S2C_RemoveBlackListFail);
            // UpdateFriendInfo is registered once, with no Suc or Fail split. This matches the
            // other lines here that carry a single update rather than a request result.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Friend.GameMsg_S2C_UpdateFriendInfo.CreateMsg, GameMsgType.MSG_S2C_UpdateFriendInfo);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Friend.GameMsg_S2C_FindPlayerResult.CreateMsg, GameMsgType.MSG_S2C_FindPlayerResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Friend.GameMsg_S2C_FindPlayerFail.CreateMsg, GameMsgType.MSG_S2C_FindPlayerFail);
            // The class says NotifyHasBeenAccepted while the member is spelled
            // NotityHasBeenAccepted. A search for Notify will not reach the member.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Friend.GameMsg_S2C_NotifyHasBeenAccepted.CreateMsg, GameMsgType.MSG_S2C_NotityHasBeenAccepted);
            // The class AskPlayInfo goes with the member GetRoleInfo; the two names share no
            // words. This line is the only place that ties them together.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Friend.GameMsg_S2C_AskPlayInfo.CreateMsg, GameMsgType.MSG_S2C_GetRoleInfo);
            // The class names end in DesireSec and DesireFail, as written, and each has its own
            // member. The Desire lines in the Mall group further down use different classes and
            // members.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Friend.GameMsg_S2C_SendFriendDesireSec.CreateMsg, GameMsgType.MSG_S2C_SendFriendDesireSec);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Friend.GameMsg_S2C_SendFriendDesireFail.CreateMsg, GameMsgType.MSG_S2C_SendFriendDesireFail);
            // HasBeenRemovedFriend and HasBeenRemovedBlackList are separate registrations from the
            // RemoveFriend and RemoveBlackList results above, each under its own member.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Friend.GameMsg_S2C_HasBeenRemovedFriend.CreateMsg, GameMsgType.MSG_S2C_HasBeenRemovedFriend);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Friend.GameMsg_S2C_HasBeenRemovedBlackList.CreateMsg, GameMsgType.MSG_S2C_HasBeenRemovedBlackList);
            // The classes say GetTempListPlayerOnlineInfo while the members drop the word Online
            // (GetTempListPlayerInfoSuc and GetTempListPlayerInfoFail). Trace by the member name.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Friend.GameMsg_S2C_GetTempListPlayerOnlineInfoSuc.CreateMsg, GameMsgType.MSG_S2C_GetTempListPlayerInfoSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Friend.GameMsg_S2C_GetTempListPlayerOnlineInfoFail.CreateMsg, GameMsgType.MSG_S2C_GetTempListPlayerInfoFail);
            // The Suc class here is GetBlackListOnlineInfoSuc, but the Fail class on the next line
            // is GetBlackOnlineInfoFai. Both go with members that spell out BlackList and Fail in
            // full.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Friend.GameMsg_S2C_GetBlackListOnlineInfoSuc.CreateMsg, GameMsgType.MSG_S2C_GetBlackListOnlineInfoSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Friend.GameMsg_S2C_GetBlackOnlineInfoFai.CreateMsg, GameMsgType.MSG_S2C_GetBlackListOnlineInfoFail);
            // The Gene group has three lines. Each enum member carries a New suffix that the class
            // name does not, so searching the class name will not find the member.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Gene.GameMsg_S2C_AddGene.CreateMsg, GameMsgType.MSG_S2C_AddGeneNew);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Gene.GameMsg_S2C_DelGene.CreateMsg, GameMsgType.MSG_S2C_DelGeneNew);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Gene.GameMsg_S2C_ResetGene.CreateMsg, GameMsgType.MSG_S2C_ResetGeneNew);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Item.GameMsg_S2C_RefreshCollectCount.CreateMsg, GameMsgType.MSG_S2C_RefreshCollectCount);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Item.GameMsg_S2C_RefreshBrilliant.CreateMsg, GameMsgType.MSG_S2C_RefreshBrilliant);
            // SerializeItemInfo is registered through the same AddProductLine call as the simpler
            // refresh messages.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Item.GameMsg_S2C_SerializeItemInfo.CreateMsg, GameMsgType.MSG_S2C_SerializeItemInfo);
            // The HeartBeat namespace line sits inside the Item run. Its class name carries
            // Request and its member carries the ACCOUNT prefix, so registration order here does
            // not follow namespaces strictly.
            MsgFactory.AddProductLine(PrideLor.Client.Network.HeartBeat.GameMsg_HeartBeatRequest.CreateMsg, GameMsgType.MSG_ACCOUNT_HeartBeatRequest);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Item.GameMsg_S2C_RefreshItem.CreateMsg, GameMsgType.MSG_S2C_RefreshItem);
            // BatchRefreshItem is a separate class and member from RefreshItem on the line above.
            // Both must stay registered for each to have a creator.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Item.GameMsg_S2C_BatchRefreshItem.CreateMsg, GameMsgType.MSG_S2C_BatchRefreshItem);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Item.GameMsg_S2C_UseItemFailed.CreateMsg, GameMsgType.MSG_S2C_UseItemFailed);
            // RefreshItemForOther goes with a member ending ForOtherNew; the New suffix appears
            // only on the enum side.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Item.GameMsg_S2C_RefreshItemForOther.CreateMsg, GameMsgType.MSG_S2C_RefreshItemForOtherNew);
            // C2S classes start appearing here: UseItem, ChangeEquip, ItemRemove and ItemColumn
            // are registered through the same call as the S2C classes. The factory therefore
            // receives creators for both C2S and S2C message classes.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Item.GameMsg_C2S_UseItem.CreateMsg, GameMsgType.MSG_C2S_UseItem);
            // The class is ChangeEquip, while the members on this line and the next add the word
            // Item (ChangeEquipItem). The C2S and S2C classes share the short name and differ only
            // by prefix.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Item.GameMsg_C2S_ChangeEquip.CreateMsg, GameMsgType.MSG_C2S_ChangeEquipItem);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Item.GameMsg_S2C_ChangeEquip.CreateMsg, GameMsgType.MSG_S2C_ChangeEquipItem);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Item.GameMsg_C2S_ItemRemove.CreateMsg, GameMsgType.MSG_C2S_ItemRemove);
            // ItemColumn has a C2S class here and an S2C class on the next line, each with its own
            // member of the same stem.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Item.GameMsg_C2S_ItemColumn.CreateMsg, GameMsgType.MSG_C2S_ItemColumn);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Item.GameMsg_S2C_ItemColumn.CreateMsg, GameMsgType.MSG_S2C_ItemColumn);
            // The lines from here to 81 register one Refresh class per tracked value (money, Pt,
            // PtBind, exp, change, level, hot). Each has its own member, so a new tracked value
            // needs its own line.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Item.GameMsg_S2C_RefreshMoney.CreateMsg, GameMsgType.MSG_S2C_RefreshMoney);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Item.GameMsg_S2C_RefreshPt.CreateMsg, GameMsgType.MSG_S2C_RefreshPt);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Item.GameMsg_S2C_RefreshPtBind.CreateMsg, GameMsgType.MSG_S2C_RefreshPtBind);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Item.GameMsg_S2C_RefreshExp.CreateMsg, GameMsgType.MSG_S2C_RefreshExp);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Item.GameMsg_S2C_RefreshChange.CreateMsg, GameMsgType.MSG_S2C_RefreshChange);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Item.GameMsg_S2C_RefreshLevel.CreateMsg, GameMsgType.MSG_S2C_RefreshLevel);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Item.GameMsg_S2C_RefreshHot.CreateMsg, GameMsgType.MSG_S2C_RefreshHot);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_GetRoomListRes.CreateMsg, GameMsgType.MSG_S2C_GetRoomListRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_CreateRoomSuc.CreateMsg, GameMsgType.MSG_S2C_CreateRoomSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_CreateRoomFail.CreateMsg, GameMsgType.MSG_S2C_CreateRoomFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_EnterRoomFail.CreateMsg, GameMsgType.MSG_S2C_EnterRoomFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_PrepareMatch.CreateMsg, GameMsgType.MSG_S2C_PrepareMatch);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_InviteeFail.CreateMsg, GameMsgType.MSG_S2C_InviteeFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_InviteeNotice.CreateMsg, GameMsgType.MSG_S2C_InviteeNotice);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_RoomRequriePwd.CreateMsg, GameMsgType.MSG_S2C_RoomRequirePwd);
            // Login lines appear here for the third time. LoginResult and CreateAccountResult use
            // the ACCOUNT prefix, while RequireCreateRole uses S2C.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Login.GameMsg_LoginResult.CreateMsg, GameMsgType.MSG_ACCOUNT_LoginResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Login.GameMsg_S2C_CreateAccountRes.CreateMsg, GameMsgType.MSG_ACCOUNT_CreateAccountResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Login.GameMsg_S2C_RequireCreateRole.CreateMsg, GameMsgType.MSG_S2C_RequireCreateRole);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Mail.GameMsg_C2S_GetMailBox.CreateMsg, GameMsgType.MSG_C2S_GETMAILBOX);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Mail.GameMsg_S2C_GetMailBox.CreateMsg, GameMsgType.MSG_S2C_GETMAILBOX);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Mail.GameMsg_C2S_GetMailInfo.CreateMsg, GameMsgType.MSG_C2S_GETMAILINFO);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Mail.GameMsg_S2C_GetMailInfo.CreateMsg, GameMsgType.MSG_S2C_GETMAILINFO);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Mail.GameMsg_C2S_SendMail.CreateMsg, GameMsgType.MSG_C2S_SENDMAIL);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Mail.GameMsg_S2C_SendMail.CreateMsg, GameMsgType.MSG_S2C_SENDMAIL);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Mail.GameMsg_C2S_DeleteMail.CreateMsg, GameMsgType.MSG_C2S_DELETEMAIL);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Mail.GameMsg_S2C_DeleteMail.CreateMsg, GameMsgType.MSG_S2C_DELETEMAIL);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Mail.GameMsg_C2S_GetMailItem.CreateMsg, GameMsgType.MSG_C2S_GETMAILITEM);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Mail.GameMsg_S2C_GetMailItem.CreateMsg, GameMsgType.MSG_S2C_GETMAILITEM);
            // ReceiveMail and UnReadMail have only an S2C class each, unlike the C2S and S2C pairs
            // above. Their members are upper case as well.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Mail.GameMsg_S2C_ReceiveMail.CreateMsg, GameMsgType.MSG_S2C_RECEIVEMAIL);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Mail.GameMsg_S2C_UnReadMail.CreateMsg, GameMsgType.MSG_S2C_UNREADMAIL);
            // These two members begin with Msg_S2C_ in mixed case rather than MSG_S2C_. They must
            // be written exactly as they stand in GameMsgType.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Mail.GameMsg_S2C_ReceiveStrangerMailFlag.CreateMsg, GameMsgType.Msg_S2C_ReceiveStrangerMailFlag);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Mail.GameMsg_S2C_SetStrangerMailFlag.CreateMsg, GameMsgType.Msg_S2C_SetStrangerMailFlag);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Mall.GameMsg_C2S_MallGoodsInfo.CreateMsg, GameMsgType.MSG_C2S_MALL_GETGOODS);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Mall.GameMsg_S2C_MallGoodsInfo.CreateMsg, GameMsgType.MSG_S2C_MALL_GETGOODSRESULT);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Mall.GameMsg_S2C_AllMallGoodsInfo.CreateMsg, GameMsgType.MSG_S2C_MALL_AllGoodsInfo);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Mall.GameMsg_C2S_MallSomeGoods.CreateMsg, GameMsgType.MSG_C2S_MALL_GETSOMEGOODS);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Mall.GameMsg_S2C_MallSomeGoodsResult.CreateMsg, GameMsgType.MSG_S2C_MALL_GETSOMEGOODSRESULT);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Mall.GameMsg_C2S_MallBuy.CreateMsg, GameMsgType.MSG_C2S_MALL_BUY);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Mall.GameMsg_S2C_MallMallBuyResult.CreateMsg, GameMsgType.MSG_S2C_MALL_BUYRESULT);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Mall.GameMsg_C2S_MallSend.CreateMsg, GameMsgType.MSG_C2S_MALL_SEND);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Mall.GameMsg_S2C_MallMallSendResult.CreateMsg, GameMsgType.MSG_S2C_MALL_SENDRESULT);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Mall.GameMsg_C2S_MallRenewItem.CreateMsg, GameMsgType.MSG_C2S_MALL_RENEW);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Mall.GameMsg_S2C_MallRenewResult.CreateMsg, GameMsgType.MSG_S2C_MALL_RENEWRESULT);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Mall.GameMsg_C2S_MallAskFor.CreateMsg, GameMsgType.MSG_C2S_MALL_ASKFOR);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Mall.GameMsg_S2C_MallMallAskForResult.CreateMsg, GameMsgType.MSG_S2C_MALL_ASKFORRESULT);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Mall.GameMsg_S2C_MallMallBeAskedFor.CreateMsg, GameMsgType.MSG_S2C_MALL_BEASKED);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Mall.GameMsg_C2S_MallDesire.CreateMsg, GameMsgType.MSG_C2S_MALL_DESIRE);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Mall.GameMsg_S2C_MallDesireResult.CreateMsg, GameMsgType.MSG_S2C_MALL_DESIRERESULT);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Mall.GameMsg_S2C_RemoveDesireItemFail.CreateMsg, GameMsgType.MSG_S2C_MALL_REMOVE_DESIRE_FAIL);
            // The class ChangeRoleName goes with ChangeRoleNameResultNew. The member adds both
            // Result and New, which the class name lacks.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Player.GameMsg_S2C_ChangeRoleName.CreateMsg, GameMsgType.MSG_S2C_ChangeRoleNameResultNew);
            // The class ChangeSignature goes with ChangeSignatureRes; the Res suffix is only on
            // the enum side.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Player.GameMsg_S2C_ChangeSignature.CreateMsg, GameMsgType.MSG_S2C_ChangeSignatureRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Quest.GameMsg_S2C_GetQuestList.CreateMsg, GameMsgType.MSG_S2C_GetQuestListResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Quest.GameMsg_S2C_AcceptQuestResult.CreateMsg, GameMsgType.MSG_S2C_AcceptQuestResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Quest.GameMsg_S2C_GetQuestRewardResult.CreateMsg, GameMsgType.MSG_S2C_GetQuestRewardResult);
            // The class QuestStateChange goes with the member QuestStateChanged, which ends with a
            // d.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Quest.GameMsg_S2C_QuestStateChange.CreateMsg, GameMsgType.MSG_S2C_QuestStateChanged);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Quest.GameMsg_S2C_SendQuestStaticBinData.CreateMsg, GameMsgType.MSG_S2C_SendQuestStaticBinData);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Quest.GameMsg_S2C_AutoPushQuest.CreateMsg, GameMsgType.MSG_S2C_AutoPushQuest);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Quest.GameMsg_S2C_UnRewardQuest.CreateMsg, GameMsgType.MSG_S2C_UnRewardQuest);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Quest.GameMsg_S2C_GetQuestStateRes.CreateMsg, GameMsgType.MSG_S2C_GetQuestStateRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Room.GameMsg_S2C_PrepareRoom.CreateMsg, GameMsgType.MSG_S2C_PrepareRoom);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Room.GameMsg_S2C_StartRoomSuc.CreateMsg, GameMsgType.MSG_S2C_StartRoomSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Room.GameMsg_S2C_StartRoomFail.CreateMsg, GameMsgType.MSG_S2C_StartRoomFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Room.GameMsg_S2C_EndRoomSuc.CreateMsg, GameMsgType.MSG_S2C_EndRoomSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Room.GameMsg_S2C_QuitRoomSuc.CreateMsg, GameMsgType.MSG_S2C_QuitRoomSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Room.GameMsg_S2C_QuitRoomFail.CreateMsg, GameMsgType.MSG_S2C_QuitRoomFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Room.GameMsg_S2C_KickPlayerFail.CreateMsg, GameMsgType.MSG_S2C_KickPlayerFail);
            // EnterPlayer, QuitPlayer and QuitMany are registered as three separate creators.
            // QuitMany has no Suc or Fail split.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Room.GameMsg_S2C_EnterPlayer.CreateMsg, GameMsgType.MSG_S2C_EnterPlayer);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Room.GameMsg_S2C_QuitPlayer.CreateMsg, GameMsgType.MSG_S2C_QuitPlayer);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Room.GameMsg_S2C_QuitMany.CreateMsg, GameMsgType.MSG_S2C_QuitMany);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Room.GameMsg_S2C_GetInviteeListSuc.CreateMsg, GameMsgType.MSG_S2C_GetInviteeListSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Room.GameMsg_S2C_GetInviteeListFail.CreateMsg, GameMsgType.MSG_S2C_GetInviteeListFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Room.GameMsg_S2C_InvitePlayerSuc.CreateMsg, GameMsgType.MSG_S2C_InvitePlayerSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Room.GameMsg_S2C_InvitePlayerFail.CreateMsg, GameMsgType.MSG_S2C_InvitePlayerFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Room.GameMsg_S2C_ChangeRoomPosStateSuc.CreateMsg, GameMsgType.MSG_S2C_ChangeRoomPosStateSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Room.GameMsg_S2C_ChangeRoomPosStateFail.CreateMsg, GameMsgType.MSG_S2C_ChangeRoomPosStateFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Room.GameMsg_S2C_ChangeRoomInfoSuc.CreateMsg, GameMsgType.MSG_S2C_ChangeRoomInfoSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Room.GameMsg_S2C_ChangeRoomInfoFail.CreateMsg, GameMsgType.MSG_S2C_ChangeRoomInfoFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Room.GameMsg_S2C_ChangeMusicInfoSuc.CreateMsg, GameMsgType.MSG_S2C_ChangeMusicInfoSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Room.GameMsg_S2C_ChangeMusicInfoFail.CreateMsg, GameMsgType.MSG_S2C_ChangeMusicInfoFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Room.GameMsg_S2C_ChangeRoleRoomTypeSuc.CreateMsg, GameMsgType.MSG_S2C_ChangeRoleRoomTypeSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Room.GameMsg_S2C_ChangeRoleRoomTypeFail.CreateMsg, GameMsgType.MSG_S2C_ChangeRoleRoomTypeFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Room.GameMsg_S2C_ChangeRoleRoomStateSuc.CreateMsg, GameMsgType.MSG_S2C_ChangeRoleRoomStateSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Room.GameMsg_S2C_ChangeRoleRoomStateFail.CreateMsg, GameMsgType.MSG_S2C_ChangeRoleRoomStateFail);
            // The two Sync lines carry room state without a Suc or Fail split.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Room.GameMsg_S2C_SyncRoundMark.CreateMsg, GameMsgType.MSG_S2C_SyncRoundMark);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Room.GameMsg_S2C_SyncEffectState.CreateMsg, GameMsgType.MSG_S2C_SyncEffectState);
            // The classes say PromoteRoomOwner while the members say PromoteRoomHost. Trace by the
            // member when moving between the two.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Room.GameMsg_S2C_PromoteRoomOwnerSuc.CreateMsg, GameMsgType.MSG_S2C_PromoteRoomHostSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Room.GameMsg_S2C_PromoteRoomOwnerFail.CreateMsg, GameMsgType.MSG_S2C_PromoteRoomHostFail);
            // LoadingStartRoomProgress closes the first Room run.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Room.GameMsg_S2C_LoadingStartRoomProgress.CreateMsg, GameMsgType.MSG_S2C_LoadingStartRoomProgress);
            MsgFactory.AddProductLine(PrideLor.Client.Network.SignIn.GameMsg_S2C_GetCheckInInfoResult.CreateMsg, GameMsgType.MSG_S2C_GetCheckInInfoResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.SignIn.GameMsg_S2C_CheckInSuc.CreateMsg, GameMsgType.MSG_S2C_CheckInSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.SignIn.GameMsg_S2C_CheckInFail.CreateMsg, GameMsgType.MSG_S2C_CheckInFail);
            // The Charge group resumes with four LongActingRecharge lines between SignIn and
            // SwitchLine.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Charge.GameMsg_S2C_GetLongActingRechargeInfo.CreateMsg, GameMsgType.MSG_S2C_GetLongActingRechargeInfo);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Charge.GameMsg_S2C_GetLongActingRechargeBroadcast.CreateMsg, GameMsgType.MSG_S2C_GetLongActingRechargeBroadcast);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Charge.GameMsg_S2C_GetLongActingRechargeFail.CreateMsg, GameMsgType.MSG_S2C_GetLongActingRechargeFail);
            // The class and member are both spelled Sucess, so both sides must be written that
            // way.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Charge.GameMsg_S2C_GetLongActingRechargeSucess.CreateMsg, GameMsgType.MSG_S2C_GetLongActingRechargeSucess);
            // The SwitchLine lines use an Account_ prefix, in mixed case, in both the class and
            // the member. This is unlike the ACCOUNT prefix used elsewhere.
            MsgFactory.AddProductLine(PrideLor.Client.Network.SwitchLine.GameMsg_Account_S2C_GetGameServersInfoRes.CreateMsg, GameMsgType.MSG_Account_S2C_GetGameServersInfoRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.SwitchLine.GameMsg_S2C_SwitchLineRes.CreateMsg, GameMsgType.MSG_S2C_SwitchLineRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.VIP.GameMsg_S2C_GetDailyVIPRewardResult.CreateMsg, GameMsgType.MSG_S2C_GetDailyVIPRewardResult);
            // The class GetYearVIPReward goes with GetYearlyVIPRewardResult; the member says
            // Yearly and adds Result.
            MsgFactory.AddProductLine(PrideLor.Client.Network.VIP.GameMsg_S2C_GetYearVIPReward.CreateMsg, GameMsgType.MSG_S2C_GetYearlyVIPRewardResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.VIP.GameMsg_S2C_UpdateVIPInfo.CreateMsg, GameMsgType.MSG_S2C_UpdateVIPInfo);
            MsgFactory.AddProductLine(PrideLor.Client.Network.VIP.GameMSG_S2C_LevelUpReward.CreateMsg, GameMsgType.MSG_S2C_LevelUpReward);
            MsgFactory.AddProductLine(PrideLor.Client.Network.VIP.GameMSG_S2C_GetVIPExpRewardSuc.CreateMsg, GameMsgType.MSG_S2C_GetVIPExpRewardSuc);
            // The member ends in New; the class NotifyRoleVIPInfoChanged does not.
            MsgFactory.AddProductLine(PrideLor.Client.Network.VIP.GameMSG_S2C_NotifyRoleVIPInfoChanged.CreateMsg, GameMsgType.MSG_S2C_NotifyRoleVIPInfoChangedNew);
            MsgFactory.AddProductLine(PrideLor.Client.Network.VIP.GameMsg_S2C_RequestBuyVipRes.CreateMsg, GameMsgType.MSG_S2C_RequestBuyVipRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.VIP.GameMsg_S2C_GetOpenVipFrom.CreateMsg, GameMsgType.MSG_S2C_GetOpenVipFrom);
            // An Activity class sits at the end of the VIP run. Its name and member both mention
            // VipExtraReward.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_RequestVipExtraRewardRes.CreateMsg, GameMsgType.MSG_S2C_RequestVipExtraRewardRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Quest.GameMsg_S2C_SendQuestNewStaticBinData.CreateMsg, GameMsgType.MSG_S2C_SendQuestNewStaticBinData);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Mall.GameMSG_C2S_MALL_BEASKED_SEND.CreateMsg, GameMsgType.MSG_C2S_MALL_BEASKED_SEND);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Mall.GameMSG_S2C_MALL_BEASKED_SENDRESULT.CreateMsg, GameMsgType.MSG_S2C_MALL_BEASKED_SENDRESULT);
            // The class EnterMallRes goes with the member MALL_EnterMallRes; the member mixes the
            // upper-case MALL_ prefix with mixed case.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Mall.GameMsg_S2C_EnterMallRes.CreateMsg, GameMsgType.MSG_S2C_MALL_EnterMallRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_InTimeOnlineReward.CreateMsg, GameMsgType.MSG_S2C_InTimeOnlineReward);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_UpdateExtraExpActivityState.CreateMsg, GameMsgType.MSG_S2C_UpdateExtraExpActivityState);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_GetOnlineRewardSuc.CreateMsg, GameMsgType.MSG_S2C_GetOnlineRewardSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_GetOnlineRewardFail.CreateMsg, GameMsgType.MSG_S2C_GetOnlineRewardFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_UpdateOnlineRewardInfo.CreateMsg, GameMsgType.MSG_S2C_UpdateOnlineRewardInfo);
            // The class LevelUpRewardInfo goes with the member GetLevelUpRewardInfoRes, which adds
            // both Get and Res.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_LevelUpRewardInfo.CreateMsg, GameMsgType.MSG_S2C_GetLevelUpRewardInfoRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_SendGift.CreateMsg, GameMsgType.MSG_S2C_SendGift);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_UpdateGiftInfo.CreateMsg, GameMsgType.MSG_S2C_UpdateGiftInfo);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_GetGiftResult.CreateMsg, GameMsgType.MSG_S2C_GetGiftResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Guide.GameMsg_S2C_CompleteTeachGuideSec.CreateMsg, GameMsgType.MSG_S2C_CompleteTeachGuideSec);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Guide.GameMsg_S2C_CompleteProcGuideSec.CreateMsg, GameMsgType.MSG_S2C_CompleteProcGuideSec);
            // The Player setting lines use the GameMSG_ prefix. OptionSetting is registered as a
            // Suc and Fail pair.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Player.GameMSG_S2C_SendPlayerSetting.CreateMsg, GameMsgType.MSG_S2C_SendPlayerSetting);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Player.GameMSG_S2C_OptionSettingSuc.CreateMsg, GameMsgType.MSG_S2C_OptionSettingSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Player.GameMSG_S2C_OptionSettingFail.CreateMsg, GameMsgType.MSG_S2C_OptionSettingFail);
            // A lone Item class sits between the Player and DanceGroup runs.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Item.GameMsg_S2C_SimulateBoxItem.CreateMsg, GameMsgType.MSG_S2C_SimulateBoxItem);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_CreateDanceGroupResult.CreateMsg, GameMsgType.MSG_S2C_CreateDanceGroupResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_RequestEnterDanceGroupResult.CreateMsg, GameMsgType.MSG_S2C_RequestEnterDanceGroupResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_CancelRequestEnterDanceGroupResult.CreateMsg, GameMsgType.MSG_S2C_CancelRequestEnterDanceGroupResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_EnterDanceGroupSuccess.CreateMsg, GameMsgType.MSG_S2C_EnterDanceGroupSuccess);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_GetDanceGroupInfoResult.CreateMsg, GameMsgType.MSG_S2C_GetDanceGroupInfoResult);
            // SendDanceGroupInfo, SendSimpleDanceGroupInfo and SendDanceGroupInfoList are three
            // separate classes with three members. Each needs its own line to have a creator.
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_SendDanceGroupInfo.CreateMsg, GameMsgType.MSG_S2C_SendDanceGroupInfo);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_SendSimpleDanceGroupInfo.CreateMsg, GameMsgType.MSG_S2C_SendSimpleDanceGroupInfo);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_GetDanceGroupInfoByNameResult.CreateMsg, GameMsgType.MSG_S2C_GetDanceGroupInfoByNameResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_SendDanceGroupInfoList.CreateMsg, GameMsgType.MSG_S2C_SendDanceGroupInfoList);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_ExitDanceGroupResult.CreateMsg, GameMsgType.MSG_S2C_ExitDanceGroupResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_ChangeDanceGroupLeaderResult.CreateMsg, GameMsgType.MSG_S2C_ChangeDanceGroupLeaderResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_DismissDanceGroupResult.CreateMsg, GameMsgType.MSG_S2C_DismissDanceGroupResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_CancelDismissDanceGroupResult.CreateMsg, GameMsgType.MSG_S2C_CancelDismissDanceGroupResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_ChangeDanceGroupTitleResult.CreateMsg, GameMsgType.MSG_S2C_ChangeDanceGroupTitleResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_KickOutDanceGroupMemberResult.CreateMsg, GameMsgType.MSG_S2C_KickOutDanceGroupMemberResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_KickedOutDanceGroup.CreateMsg, GameMsgType.MSG_S2C_KickedOutDanceGroup);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_UpdateDanceGroupColorResult.CreateMsg, GameMsgType.MSG_S2C_UpdateDanceGroupColorResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_UpdateDanceGroupBadgeResult.CreateMsg, GameMsgType.MSG_S2C_UpdateDanceGroupBadgeResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_UpdateDanceGroupTitleNameResult.CreateMsg, GameMsgType.MSG_S2C_UpdateDanceGroupTitleNameResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_UpdateDanceGroupProfileResult.CreateMsg, GameMsgType.MSG_S2C_UpdateDanceGroupProfileResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_UpdateDanceGroupAnnouncementResult.CreateMsg, GameMsgType.MSG_S2C_UpdateDanceGroupAnnouncementResult);
            // DanceGroupRemoved and the lines after it, through 227, carry group and member
            // updates without a Suc or Fail split.
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_DanceGroupRemoved.CreateMsg, GameMsgType.MSG_S2C_DanceGroupRemoved);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_UpdateDanceGroupBaseInfo.CreateMsg, GameMsgType.MSG_S2C_UpdateDanceGroupBaseInfo);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_AddDanceGroupMember.CreateMsg, GameMsgType.MSG_S2C_AddDanceGroupMember);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_UpdateDanceGroupMember.CreateMsg, GameMsgType.MSG_S2C_UpdateDanceGroupMember);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_RemoveDanceGroupMember.CreateMsg, GameMsgType.MSG_S2C_RemoveDanceGroupMember);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_NotifyRequestEnterDanceGroup.CreateMsg, GameMsgType.MSG_S2C_NotifyRequestEnterDanceGroup);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_NotifyRemoveRequestEnter.CreateMsg, GameMsgType.MSG_S2C_NotifyRemoveRequestEnter);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_ChangeDanceGroupName.CreateMsg, GameMsgType.MSG_S2C_UpdateDanceGroupNameNew);
            // The class ChangeDanceGroupMemberInfo goes with UpdateDanceGroupTitleNew; the class
            // wording and the member wording do not overlap.
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_ChangeDanceGroupMemberInfo.CreateMsg, GameMsgType.MSG_S2C_UpdateDanceGroupTitleNew);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_ReplyRequestEnterDanceGroupResult.CreateMsg, GameMsgType.MSG_S2C_ReplyRequestEnterDanceGroupResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_ReplyRequestListEnterDanceGroupResult.CreateMsg, GameMsgType.MSG_S2C_ReplyRequestListEnterDanceGroupResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_RequestContributeResult.CreateMsg, GameMsgType.MSG_S2C_RequestContributeResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_RequestUpgradeGroupResult.CreateMsg, GameMsgType.MSG_S2C_RequestUpgradeGroupResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_RequestChangeDanceGroupNameResult.CreateMsg, GameMsgType.MSG_S2C_RequestChangeDanceGroupNameResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_UpdateDanceGroupAnnounce.CreateMsg, GameMsgType.MSG_S2C_UpdateDanceGroupAnnounce);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_UpdateDanceGroupProfile.CreateMsg, GameMsgType.MSG_S2C_UpdateDanceGroupProfile);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_InviteDanceGroupMemberResult.CreateMsg, GameMsgType.MSG_S2C_InviteDanceGroupMemberResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_BeInvitedAsDanceGroupMember.CreateMsg, GameMsgType.MSG_S2C_BeInvitedAsDanceGroupMember);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_AcceptDanceGroupMemberInvitationResult.CreateMsg, GameMsgType.MSG_S2C_AcceptDanceGroupMemberInvitationResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_OpenDanceGroupActivity.CreateMsg, GameMsgType.MSG_S2C_OpenDanceGroupActivity);
            // A Player class sits inside the DanceGroup run. Its member ChangeConstellationRes
            // keeps the class wording.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Player.GameMsg_S2C_ChangeConstellationRes.CreateMsg, GameMsgType.MSG_S2C_ChangeConstellationRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_SelectDanceGroupTuanhuiResult.CreateMsg, GameMsgType.MSG_S2C_SelectDanceGroupTuanhuiResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_UnlockDanceGroupTuanhuiResult.CreateMsg, GameMsgType.MSG_S2C_UnlockDanceGroupTuanhuiResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_SaveDanceGroupTuanhuiResult.CreateMsg, GameMsgType.MSG_S2C_ChangeDanceGroupBadgeOrEffectResultNew);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_DanceGroupActivityStarGetInfoResult.CreateMsg, GameMsgType.MSG_S2C_DanceGroupActivityStarGetInfoResult);
            // The class prefix is GameMg_, as written. The class says ActivityAddPowerResult while
            // the member says ActivityStarAddPowerResult, adding Star.
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMg_S2C_DanceGroupActivityAddPowerResult.CreateMsg, GameMsgType.MSG_S2C_DanceGroupActivityStarAddPowerResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_DanceGroupActivityStarAddPowerNotify.CreateMsg, GameMsgType.MSG_S2C_DanceGroupActivityStarAddPowerNotify);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_DanceGroupActivityStarOpenPacketResult.CreateMsg, GameMsgType.MSG_S2C_DanceGroupActivityStarOpenPacketResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_DanceGroupActivityReset.CreateMsg, GameMsgType.MSG_S2C_DanceGroupActivityReset);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_DanceGroupShopGetInfoResult.CreateMsg, GameMsgType.MSG_S2C_DanceGroupShopGetInfoResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_DanceGroupShopExchangeResult.CreateMsg, GameMsgType.MSG_S2C_DanceGroupShopExchangeResult);
            // GetRecrodsResult is spelled that way in both the class and the member. On the next
            // line the class keeps Recrods but the member is spelled AddRecordsNotify.
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_DanceGroupGetRecrodsResult.CreateMsg, GameMsgType.MSG_S2C_DanceGroupGetRecrodsResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_DanceGroupAddRecrodsNotify.CreateMsg, GameMsgType.MSG_S2C_DanceGroupAddRecordsNotify);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_DanceGroupChangeDayNotify.CreateMsg, GameMsgType.MSG_S2C_DanceGroupChangeDayNotify);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_DanceGroupBeRefuseRefresh.CreateMsg, GameMsgType.MSG_S2C_DanceGroupBeRefuseRefresh);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_GetAllActivitiesInfoSuc.CreateMsg, GameMsgType.MSG_S2C_GetAllActivitiesInfoSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_GetAllActivitiesInfoFail.CreateMsg, GameMsgType.MSG_S2C_GetAllActivitiesInfoFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_GetCDKeyInfoSuc.CreateMsg, GameMsgType.MSG_S2C_GetCDKeyInfoSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_GetBindInfoSuc.CreateMsg, GameMsgType.MSG_S2C_GetBindInfoSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_UpdateCumulativeActivityState.CreateMsg, GameMsgType.MSG_S2C_UpdateCumulativeActivityState);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_GetCumulativeRechargeRewardSuc.CreateMsg, GameMsgType.MSG_S2C_GetCumulativeRechargeRewardSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_GetCumulativeRechargeRewardFail.CreateMsg, GameMsgType.MSG_S2C_GetCumulativeRechargeRewardFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_UpdateCumulativeRechargeNum.CreateMsg, GameMsgType.MSG_S2C_UpdateCumulativeRechargeNum);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_UpdateCumulativeSpendNum.CreateMsg, GameMsgType.MSG_S2C_UpdateCumulativeSpendNum);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_GetCumulativeSpendRewardSuc.CreateMsg, GameMsgType.MSG_S2C_GetCumulativeSpendRewardSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_GetCumulativeSpendRewardFail.CreateMsg, GameMsgType.MSG_S2C_GetCumulativeSpendRewardFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_GetDailyRechargeSpendRewardResult.CreateMsg, GameMsgType.MSG_S2C_GetDailyRechargeSpendRewardResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_SynDailyRechargeSpendRewardState.CreateMsg, GameMsgType.MSG_S2C_SynDailyRechargeSpendRewardState);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_ExchangeItemSuc.CreateMsg, GameMsgType.MSG_S2C_ExchangeItemSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_ExchangeItemFail.CreateMsg, GameMsgType.MSG_S2C_ExchangeItemFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_GetFestivalFreeGiftInfoSuc.CreateMsg, GameMsgType.MSG_S2C_GetFestivalFreeGiftInfoSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_GetFestivalWishInfoSuc.CreateMsg, GameMsgType.MSG_S2C_GetFestivalWishInfoSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_GetFestivalBlessInfoSuc.CreateMsg, GameMsgType.MSG_S2C_GetFestivalBlessInfoSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_GetFestivalGiftSuc.CreateMsg, GameMsgType.MSG_S2C_GetFestivalGiftSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_GetFestivalGiftFail.CreateMsg, GameMsgType.MSG_S2C_GetFestivalGiftFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_FestivalWishSuc.CreateMsg, GameMsgType.MSG_S2C_FestivalWishSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_FestivalWishFail.CreateMsg, GameMsgType.MSG_S2C_FestivalWishFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_GetExtraActivityInfoSuc.CreateMsg, GameMsgType.MSG_S2C_GetExtraActivityInfoSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_GetFestivalBlessRewardSuc.CreateMsg, GameMsgType.MSG_S2C_GetFestivalBlessRewardSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_GetFestivalBlessRewardFail.CreateMsg, GameMsgType.MSG_S2C_GetFestivalBlessRewardFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_BlessFriendSuc.CreateMsg, GameMsgType.MSG_S2C_BlessFriendSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_BlessFriendFail.CreateMsg, GameMsgType.MSG_S2C_BlessFriendFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_GetBlessFromFriend.CreateMsg, GameMsgType.MSG_S2C_GetBlessFromFriend);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_GetCumulativeSpendForMedalRewardSuc.CreateMsg, GameMsgType.MSG_S2C_GetCumulativeSpendForMedalRewardSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_GetCumulativeSpendForMedalRewardFail.CreateMsg, GameMsgType.MSG_S2C_GetCumulativeSpendForMedalRewardFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_RequestBuyItemGotMedalRewardSuc.CreateMsg, GameMsgType.MSG_S2C_RequestBuyItemGotMedalRewardSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_RequestBuyItemGotMedalRewardFail.CreateMsg, GameMsgType.MSG_S2C_RequestBuyItemGotMedalRewardFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_UpdateBuyItemGotMedalCurrentCount.CreateMsg, GameMsgType.MSG_S2C_UpdateBuyItemGotMedalCurrentCount);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Couple.GameMsg_S2C_SendCoupleApplySuc.CreateMsg, GameMsgType.MSG_S2C_SendCoupleApplySuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Couple.GameMsg_S2C_SendCoupleApplyFail.CreateMsg, GameMsgType.MSG_S2C_SendCoupleApplyFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Couple.GameMsg_S2C_GetCoupleApply.CreateMsg, GameMsgType.MSG_S2C_GetCoupleApply);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Couple.GameMsg_S2C_AcceptCoupleRequestSuc.CreateMsg, GameMsgType.MSG_S2C_AcceptCoupleRequestSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Couple.GameMsg_S2C_AcceptCoupleRequestFail.CreateMsg, GameMsgType.MSG_S2C_AcceptCoupleRequestFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Couple.GameMsg_S2C_GetCoupleReply.CreateMsg, GameMsgType.MSG_S2C_GetCoupleReply);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Couple.GameMsg_S2C_RequestSeparateSuc.CreateMsg, GameMsgType.MSG_S2C_RequestSeparateSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Couple.GameMsg_S2C_RequestSeparateFail.CreateMsg, GameMsgType.MSG_S2C_RequestSeparateFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Couple.GameMsg_S2C_NotifyBeSeparated.CreateMsg, GameMsgType.MSG_S2C_NotifyBeSeparated);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Couple.GameMsg_S2C_RequestDivorceSuc.CreateMsg, GameMsgType.MSG_S2C_RequestDivorceSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Couple.GameMsg_S2C_RequestDivorceFail.CreateMsg, GameMsgType.MSG_S2C_RequestDivorceFail);
            // The class NotifyBeDivorced goes with the member NotifyDivorced, which drops the word
            // Be.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Couple.GameMsg_S2C_NotifyBeDivorced.CreateMsg, GameMsgType.MSG_S2C_NotifyDivorced);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Couple.GameMsg_S2C_UpdateCoupleIntimacy.CreateMsg, GameMsgType.MSG_S2C_UpdateCoupleIntimacy);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Couple.GameMsg_S2C_UpdateCoupleTitle.CreateMsg, GameMsgType.MSG_S2C_UpdateCoupleTitle);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Couple.GameMsg_S2C_UpdateCoupleName.CreateMsg, GameMsgType.MSG_S2C_UpdateCoupleName);
            // The LoveDeclaration lines register a Suc, a Fail and a Notify class under three
            // members.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Couple.GameMsg_S2C_ChangeLoveDeclarationSuc.CreateMsg, GameMsgType.MSG_S2C_ChangeLoveDeclarationSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Couple.GameMsg_S2C_ChangeLoveDeclarationFail.CreateMsg, GameMsgType.MSG_S2C_ChangeLoveDeclarationFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Couple.GameMsg_S2C_NotifyChangeLoveDeclaration.CreateMsg, GameMsgType.MSG_S2C_NotifyChangeLoveDeclaration);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Wedding.GameMsg_S2C_RequestWeddingRoomListRes.CreateMsg, GameMsgType.MSG_S2C_RequestWeddingRoomListRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Wedding.GameMsg_S2C_RequestCreateWeddingRoomFail.CreateMsg, GameMsgType.MSG_S2C_RequestCreateWeddingRoomFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Wedding.GameMsg_S2C_TryEnterWeddingRoomFail.CreateMsg, GameMsgType.MSG_S2C_TryEnterWeddingRoomFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Wedding.GameMsg_S2C_EnterWeddingRoomSuc.CreateMsg, GameMsgType.MSG_S2C_EnterWeddingRoomSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Wedding.GameMsg_S2C_EnterWeddingRoomFail.CreateMsg, GameMsgType.MSG_S2C_EnterWeddingRoomFail);
            // RequestStartWeddingFail and AutoStartWeddingFail are separate Fail classes under
            // separate members. No Suc class for either is registered in these lines.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Wedding.GameMsg_S2C_RequestStartWeddingFail.CreateMsg, GameMsgType.MSG_S2C_RequestStartWeddingFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Wedding.GameMsg_S2C_AutoStartWeddingFail.CreateMsg, GameMsgType.MSG_S2C_AutoStartWeddingFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Wedding.GameMsg_S2C_NotifyWeddingStart.CreateMsg, GameMsgType.MSG_S2C_NotifyWeddingStart);
            // The class and member are both spelled WeddingPerpare, so both sides must be written
            // that way.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Wedding.GameMsg_S2C_NotifyWeddingPerpare.CreateMsg, GameMsgType.MSG_S2C_NotifyWeddingPerpare);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Wedding.GameMsg_S2C_QuitWeddingRoomSuc.CreateMsg, GameMsgType.MSG_S2C_QuitWeddingRoomSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Wedding.GameMsg_S2C_QuitWeddingRoomFail.CreateMsg, GameMsgType.MSG_S2C_QuitWeddingRoomFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Wedding.GameMsg_S2C_EnterWeddingPlayer.CreateMsg, GameMsgType.MSG_S2C_EnterWeddingPlayer);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Wedding.GameMsg_S2C_QuitWeddingPlayer.CreateMsg, GameMsgType.MSG_S2C_QuitWeddingPlayer);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Wedding.GameMsg_S2C_ChangeWeddingRoomPwdSuc.CreateMsg, GameMsgType.MSG_S2C_ChangeWeddingRoomPwdSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Wedding.GameMsg_S2C_ChangeWeddingRoomPwdFail.CreateMsg, GameMsgType.MSG_S2C_ChangeWeddingRoomPwdFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Wedding.GameMsg_S2C_SetWeddingPlayerTypeSuc.CreateMsg, GameMsgType.MSG_S2C_SetWeddingPlayerTypeSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Wedding.GameMsg_S2C_SetWeddingPlayerTypeFail.CreateMsg, GameMsgType.MSG_S2C_SetWeddingPlayerTypeFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Wedding.GameMsg_S2C_NotifyChangeWeddingPlayerType.CreateMsg, GameMsgType.MSG_S2C_NotifyChangeWeddingPlayerType);
            // The class RequestEnterMyOwnWeddingRoomFail goes with EnterMyOwnWeddingRoomFail; the
            // member drops Request.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Wedding.GameMsg_S2C_RequestEnterMyOwnWeddingRoomFail.CreateMsg, GameMsgType.MSG_S2C_EnterMyOwnWeddingRoomFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Wedding.GameMsg_S2C_KickWeddingPlayerSuc.CreateMsg, GameMsgType.MSG_S2C_KickWeddingPlayerSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Wedding.GameMsg_S2C_KickWeddingPlayerFail.CreateMsg, GameMsgType.MSG_S2C_KickWeddingPlayerFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Wedding.GameMsg_S2C_WeddingRoomStateChanged.CreateMsg, GameMsgType.MSG_S2C_WeddingRoomStateChanged);
            // Three Player movement lines follow, each with a member that keeps the class wording.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Player.GameMsg_S2C_PlayerMoveTo.CreateMsg, GameMsgType.MSG_S2C_PlayerMoveTo);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Player.GameMsg_S2C_PlayerMoveType.CreateMsg, GameMsgType.MSG_S2C_PlayerMoveType);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Player.GameMsg_S2C_PlayerMotion.CreateMsg, GameMsgType.MSG_S2C_PlayerMotion);
            // Item lines with the GameMSG_ prefix follow.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Item.GameMSG_S2C_OpenBoxResult.CreateMsg, GameMsgType.MSG_S2C_OpenBoxResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Item.GameMSG_S2C_OpenPackageResult.CreateMsg, GameMsgType.MSG_S2C_OpenPackageResult);
            // The class uses S2C while the member passed is MSG_S2G_EqualizeResult with a G. The
            // member must be written as it stands.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Item.GameMSG_S2C_EqualizeResult.CreateMsg, GameMsgType.MSG_S2G_EqualizeResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Room.GameMsg_S2C_RoomReward.CreateMsg, GameMsgType.MSG_S2C_RoomReward);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Item.GameMSG_S2C_ChangeEquipItemFail.CreateMsg, GameMsgType.MSG_S2C_ChangeEquipItemFail);
            // The Puzzle group has three lines: one sync and a Suc and Fail pair for FillPuzzle.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Puzzle.GameMsg_S2C_SyncPuzzleData.CreateMsg, GameMsgType.MSG_S2C_SyncPuzzleData);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Puzzle.GameMsg_S2C_FillPuzzleSuc.CreateMsg, GameMsgType.MSG_S2C_FillPuzzleSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Puzzle.GameMsg_S2C_FillPuzzleFail.CreateMsg, GameMsgType.MSG_S2C_FillPuzzleFail);
            // SynExtendItemBinData uses Syn in both the class and the member.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Item.GameMsg_S2C_SynExtendItemBinData.CreateMsg, GameMsgType.MSG_S2C_SynExtendItemBinData);
            // Six Room team lines follow. Switch and Join are registered as Suc and Fail pairs,
            // and the two Update lines have no split.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Room.GameMsg_S2C_SwitchRoomTeamModeSuc.CreateMsg, GameMsgType.MSG_S2C_SwitchRoomTeamModeSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Room.GameMsg_S2C_SwitchRoomTeamModeFail.CreateMsg, GameMsgType.MSG_S2C_SwitchRoomTeamModeFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Room.GameMsg_S2C_JoinRoomTeamSuc.CreateMsg, GameMsgType.MSG_S2C_JoinRoomTeamSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Room.GameMsg_S2C_JoinRoomTeamFail.CreateMsg, GameMsgType.MSG_S2C_JoinRoomTeamFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Room.GameMsg_S2C_UpdateRoleRoomTeamInfo.CreateMsg, GameMsgType.MSG_S2C_UpdateRoleRoomTeamInfo);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Room.GameMsg_S2C_UpdateWholeRoomTeamInfo.CreateMsg, GameMsgType.MSG_S2C_UpdateWholeRoomTeamInfo);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Amusement.GameMsg_S2C_RequestAmusementRoomListRes.CreateMsg, GameMsgType.MSG_S2C_GetAmuseRoomListRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Amusement.GameMsg_S2C_RequestCreateAmusementRoomSuc.CreateMsg, GameMsgType.MSG_S2C_CreateAmuseRoomSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Amusement.GameMsg_S2C_RequestCreateAmusementRoomFail.CreateMsg, GameMsgType.MSG_S2C_CreateAmuseRoomFail);
            // The class RequestAmusementRoomPwd goes with AmuseRoomRequirePwd. The words are
            // reordered as well as shortened.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Amusement.GameMsg_S2C_RequestAmusementRoomPwd.CreateMsg, GameMsgType.MSG_S2C_AmuseRoomRequirePwd);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Amusement.GameMsg_S2C_EnterAmusementRoomFail.CreateMsg, GameMsgType.MSG_S2C_EnterAmuseRoomFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Amusement.GameMsg_S2C_QuitAmusementRoomSuc.CreateMsg, GameMsgType.MSG_S2C_QuitAmuseRoomSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Amusement.GameMsg_S2C_QuitAmusementRoomFail.CreateMsg, GameMsgType.MSG_S2C_QuitAmuseRoomFail);
            // The class EnterAmusementPlayer goes with AmuseEnterPlayer, and QuitAmusementPlayer
            // on the next line goes with AmuseQuitPlayer; Amuse moves to the front of the member.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Amusement.GameMsg_S2C_EnterAmusementPlayer.CreateMsg, GameMsgType.MSG_S2C_AmuseEnterPlayer);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Amusement.GameMsg_S2C_QuitAmusementPlayer.CreateMsg, GameMsgType.MSG_S2C_AmuseQuitPlayer);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Amusement.GameMsg_S2C_ChangeAmusementRoomInfoSuc.CreateMsg, GameMsgType.MSG_S2C_ChangeAmuseRoomInfoSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Amusement.GameMsg_S2C_ChangeAmusementRoomInfoFail.CreateMsg, GameMsgType.MSG_S2C_ChangeAmuseRoomInfoFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Amusement.GameMsg_S2C_KickAmusementPlayerFail.CreateMsg, GameMsgType.MSG_S2C_AmuseKickPlayerFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Amusement.GameMsg_S2C_ChangeAmusementRoomHostSuc.CreateMsg, GameMsgType.MSG_S2C_AmusePromoteHostSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Amusement.GameMsg_S2C_ChangeAmusementRoomHostFail.CreateMsg, GameMsgType.MSG_S2C_AmusePromoteHostFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Amusement.GameMsg_S2C_InviteAmusementPlayerSuc.CreateMsg, GameMsgType.MSG_S2C_AmuseInvitePlayerSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Amusement.GameMsg_S2C_InviteAmusementPlayerFail.CreateMsg, GameMsgType.MSG_S2C_AmuseInvitePlayerFail);
            // The class AmusementInviteNotice goes with AmuseInviteeNotice, with an extra e on
            // Invitee. The class AmusementInviteResponseFail on the next line goes with
            // AmuseInviteeFail.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Amusement.GameMsg_S2C_AmusementInviteNotice.CreateMsg, GameMsgType.MSG_S2C_AmuseInviteeNotice);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Amusement.GameMsg_S2C_AmusementInviteResponseFail.CreateMsg, GameMsgType.MSG_S2C_AmuseInviteeFail);
            // Here the Fail line comes before the Suc line, the reverse of most pairs in this
            // method.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Amusement.GameMsg_S2C_DoAmusementActionFail.CreateMsg, GameMsgType.MSG_S2C_DoAmusementActionFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Amusement.GameMsg_S2C_DoAmusementActionSuc.CreateMsg, GameMsgType.MSG_S2C_DoAmusementActionSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.CatWalk.GameMsg_S2C_TShowBackroom_GetListRes.CreateMsg, GameMsgType.MSG_S2C_TShowBackroom_GetListRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.CatWalk.GameMsg_S2C_GroupAmuse_EnterRoomSuc.CreateMsg, GameMsgType.MSG_S2C_GroupAmuse_CreateRoomSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.CatWalk.GameMsg_S2C_TShow_EnterBackroomFail.CreateMsg, GameMsgType.MSG_S2C_TShow_EnterBackroomFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.CatWalk.GameMsg_S2C_GroupAmuse_QuitRoomSuc.CreateMsg, GameMsgType.MSG_S2C_GroupAmuse_QuitRoomSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.CatWalk.GameMsg_S2C_GroupAmuse_QuitRoomFail.CreateMsg, GameMsgType.MSG_S2C_GroupAmuse_QuitRoomFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.CatWalk.GameMsg_S2C_GroupAmuse_EnterPlayer.CreateMsg, GameMsgType.MSG_S2C_GroupAmuse_EnterPlayer);
            MsgFactory.AddProductLine(PrideLor.Client.Network.CatWalk.GameMsg_S2C_GroupAmuse_QuitPlayer.CreateMsg, GameMsgType.MSG_S2C_GroupAmuse_QuitPlayer);
            MsgFactory.AddProductLine(PrideLor.Client.Network.CatWalk.GameMsg_S2C_GroupAmuse_KickPlayerFail.CreateMsg, GameMsgType.MSG_S2C_GroupAmuse_KickPlayerFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.CatWalk.GameMsg_S2C_GroupAmuse_DoDeviceSuc.CreateMsg, GameMsgType.MSG_S2C_GroupAmuse_DoDeviceSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.CatWalk.GameMsg_S2C_GroupAmuse_DoDeviceFail.CreateMsg, GameMsgType.MSG_S2C_GroupAmuse_DoDeviceFail);
            // An Amusement line sits after the CatWalk run. AmusementEventNotic is spelled that
            // way in both the class and the member.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Amusement.GameMsg_S2C_AmusementEventNotic.CreateMsg, GameMsgType.MSG_S2C_AmusementEventNotic);
            // The TimeEgg namespace has two lines.
            MsgFactory.AddProductLine(PrideLor.Client.Network.TimeEgg.GameMsg_S2C_QueryTimeEggReward.CreateMsg, GameMsgType.MSG_S2C_QueryTimeEggReward);
            MsgFactory.AddProductLine(PrideLor.Client.Network.TimeEgg.GameMsg_S2C_SyncRoleTimeEggInfo.CreateMsg, GameMsgType.MSG_S2C_SyncRoleTimeEggInfo);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_BindInvitationCodeSuc.CreateMsg, GameMsgType.MSG_S2C_BindInvitationCodeSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_BindInvitationCodeFail.CreateMsg, GameMsgType.MSG_S2C_BindInvitationCodeFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_GetInvitationInviterInfoSuc.CreateMsg, GameMsgType.MSG_S2C_GetInvitationInviterInfoSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_GetInvitationInviterInfoFail.CreateMsg, GameMsgType.MSG_S2C_GetInvitationInviterInfoFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_GetInvitationInviterRewardSuc.CreateMsg, GameMsgType.MSG_S2C_GetInvitationInviterRewardSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_GetInvitationInviterRewardFail.CreateMsg, GameMsgType.MSG_S2C_GetInvitationInviterRewardFail);
            // UpgradeInstanller is spelled that way in both the class and the member.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_UpgradeInstanller.CreateMsg, GameMsgType.MSG_S2C_UpgradeInstanller);
            // A lone Friend line and a lone DanceGroup line sit between the Activity runs.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Friend.GameMsg_S2C_BlackList.CreateMsg, GameMsgType.MSG_S2C_BlackList);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_DanceGroupInfo.CreateMsg, GameMsgType.MSG_S2C_DanceGroupInfo);
            // The fresher reward lines are Activity classes. The fresher quest lines at 406 to 409
            // belong to the Quest namespace.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_GetFresherRewardSuc.CreateMsg, GameMsgType.MSG_S2C_GetFresherRewardSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_GetFresherRewardFail.CreateMsg, GameMsgType.MSG_S2C_GetFresherRewardFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_GetFresherAllSignReward.CreateMsg, GameMsgType.MSG_S2C_GetFresherAllSignReward);
            // Single lines from the PlayMakerExtend and AntiAddictionTip namespaces follow, each
            // with a member of the same wording.
            MsgFactory.AddProductLine(PrideLor.Client.Network.PlayMakerExtend.GameMsg_S2C_PlayMakerBroadcast.CreateMsg, GameMsgType.MSG_S2C_PlayMakerBroadcast);
            MsgFactory.AddProductLine(PrideLor.Client.Network.AntiAddictionTip.GameMsg_S2C_AntiAddictionTip.CreateMsg, GameMsgType.MSG_S2C_AntiAddictionTip);
            // Five Room partner lines follow, covering the start, end, selection and selection
            // failure.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Room.GameMsg_S2C_BeginToSelectPartner.CreateMsg, GameMsgType.MSG_S2C_BeginToSelectPartner);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Room.GameMsg_S2C_EndToSelectPartner.CreateMsg, GameMsgType.MSG_S2C_EndToSelectPartner);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Room.GameMsg_S2C_SelectPartner.CreateMsg, GameMsgType.MSG_S2C_SelectPartner);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Room.GameMsg_S2C_SelectPartnerFail.CreateMsg, GameMsgType.MSG_S2C_SelectPartnerFail);
            // The class UpdateHeartBeatMark goes with the member UpdateSweetValue. Nothing in this
            // method links it to the HeartBeat namespace line at 64.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Room.GameMsg_S2C_UpdateHeartBeatMark.CreateMsg, GameMsgType.MSG_S2C_UpdateSweetValue);
            // A Friend class registered among the Room and VIP lines.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Friend.GameMsg_S2C_HeartBeatMakeFriend.CreateMsg, GameMsgType.MSG_S2C_HeartBeatMakeFriend);
            MsgFactory.AddProductLine(PrideLor.Client.Network.VIP.GameMsg_S2C_UCVIPStateSuc.CreateMsg, GameMsgType.MSG_S2C_GetUCVIPRewardStatueSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.VIP.GameMsg_S2C_UCVIPStateFail.CreateMsg, GameMsgType.MSG_S2C_GetUCVIPRewardStatueFail);
            // The classes say GetUCVIPReward while the members say GainUCVIPReward. The Detail
            // lines after them keep Get on both sides.
            MsgFactory.AddProductLine(PrideLor.Client.Network.VIP.GameMsg_S2C_GetUCVIPRewardSuc.CreateMsg, GameMsgType.MSG_S2C_GainUCVIPRewardSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.VIP.GameMsg_S2C_GetUCVIPRewardFail.CreateMsg, GameMsgType.MSG_S2C_GainUCVIPRewardFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.VIP.GameMsg_S2C_GetUCVIPRewardDetailSuc.CreateMsg, GameMsgType.MSG_S2C_GetUCVIPRewardDetailSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.VIP.GameMsg_S2C_GetUCVIPRewardDetailFail.CreateMsg, GameMsgType.MSG_S2C_GetUCVIPRewardDetailFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Quest.GameMsg_S2C_SendFresherQuest.CreateMsg, GameMsgType.MSG_S2C_SendFresherQuest);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Quest.GameMsg_S2C_GetFresherQuestRewardSuc.CreateMsg, GameMsgType.MSG_S2C_GetFresherQuestRewardSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Quest.GameMsg_S2C_GetFresherQuestRewardFail.CreateMsg, GameMsgType.MSG_S2C_GetFresherQuestRewardFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Quest.GameMsg_S2C_UnRewardFresherQuest.CreateMsg, GameMsgType.MSG_S2C_UnRewardFresherQuest);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_SyncRecompenstateData.CreateMsg, GameMsgType.MSG_S2C_SyncRecompenstateData);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_GetRecompenstateSuc.CreateMsg, GameMsgType.MSG_S2C_GetRecompenstateSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_GetRecompenstateFail.CreateMsg, GameMsgType.MSG_S2C_GetRecompenstateFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Room.GameMsg_S2C_ChangeRoomColor.CreateMsg, GameMsgType.MSG_S2C_ChangeRoomColor);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Friend.GameMsg_S2C_FindPlayer.CreateMsg, GameMsgType.MSG_S2C_FindPlayerSetting);
            // Four Item cloth group lines. Each Res class has a member of the same wording.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Item.GameMsg_S2C_GetClothGroups.CreateMsg, GameMsgType.MSG_S2C_GetClothGroups);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Item.GameMsg_S2C_SelectClothGroupRes.CreateMsg, GameMsgType.MSG_S2C_SelectClothGroupRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Item.GameMsg_S2C_UpdateClothGroupRes.CreateMsg, GameMsgType.MSG_S2C_UpdateClothGroupRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Item.GameMsg_S2C_UpdateClothGroupNameRes.CreateMsg, GameMsgType.MSG_S2C_UpdateClothGroupNameRes);
            // The member begins MsG_ with mixed case, unlike the MSG_ and Msg_ forms elsewhere,
            // and must be written exactly that way.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Guide.GameMsg_S2C_SelectFaceRes.CreateMsg, GameMsgType.MsG_S2C_SelectFaceRes);
            // The Charge namespace returns for two recharge reward lines.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Charge.GameMsg_S2C_GetRechargeRewardsRulesSuc.CreateMsg, GameMsgType.MSG_S2C_GetRechargeRewardsRulesSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Charge.GameMsg_S2C_RechargeRewardsEnableSuc.CreateMsg, GameMsgType.MSG_S2C_RechargeRewardsEnableSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Guide.GameMsg_S2C_CompleteDanceAniSuc.CreateMsg, GameMsgType.MSG_S2C_CompleteDanceAniSuc);
            // A lone Friend line is followed by three Item buff and transform lines.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Friend.GameMsg_S2C_NearbyPlayers.CreateMsg, GameMsgType.MSG_S2C_NearbyPlayers);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Item.GameMsg_S2C_RefreshTransformID.CreateMsg, GameMsgType.MSG_S2C_RefreshTransformID);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Item.GameMsg_S2C_UnApplyBuff.CreateMsg, GameMsgType.MSG_S2C_UnApplyBuff);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Item.GameMsg_S2C_GetAllBuff.CreateMsg, GameMsgType.MSG_S2C_GetAllBuff);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_GetLanternBaseInfoResult.CreateMsg, GameMsgType.MSG_S2C_GetLanternBaseInfoResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_RequestLanternStoryRes.CreateMsg, GameMsgType.MSG_S2C_RequestLanternStoryRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_RequestLanternStoryFail.CreateMsg, GameMsgType.MSG_S2C_RequestLanternStoryFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_SendInstanceZoneInfo.CreateMsg, GameMsgType.MSG_S2C_SendInstanceZoneInfo);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_SendInstanceZoneInfoFail.CreateMsg, GameMsgType.MSG_S2C_SendInstanceZoneInfoFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_SendZoneStageInfo.CreateMsg, GameMsgType.MSG_S2C_SendZoneStageInfo);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_SendZoneStageInfoFail.CreateMsg, GameMsgType.MSG_S2C_SendZoneStageInfoFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_GetStarRewardSuc.CreateMsg, GameMsgType.MSG_S2C_GetStarRewardSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_GetStarRewardFail.CreateMsg, GameMsgType.MSF_S2C_GetStarRewardFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_RubLanternSuc.CreateMsg, GameMsgType.MSG_S2C_RubLanternSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_RubLanternFail.CreateMsg, GameMsgType.MSF_S2C_RubLanternFail);
            // GetLanternRequest and AnswerLanternRequestFail are separate registrations; no Suc
            // class for the answer is registered in these lines.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_GetLanternRequest.CreateMsg, GameMsgType.MSG_S2C_GetLanternRequest);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_AnswerLanternRequestFail.CreateMsg, GameMsgType.MSG_S2C_AnswerLanternRequestFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_RequestLanternRankListRes.CreateMsg, GameMsgType.MSG_S2C_RequestLanternRankListRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_RefreshMyLanternRank.CreateMsg, GameMsgType.MSG_S2C_RefreshMyLanternRank);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_GetVipBuyCrystalInfoResult.CreateMsg, GameMsgType.MSG_S2C_GetVipBuyCrystalInfoResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_BuyCrystalSuc.CreateMsg, GameMsgType.MSG_S2C_BuyCrystalSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_BuyCrystalFail.CreateMsg, GameMsgType.MSG_S2C_BuyCrystalFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_CrystalRecover.CreateMsg, GameMsgType.MSG_S2C_CrystalRecover);
            // The classes say SkipStage while the members say BuyStage. Trace by the member
            // between the two.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_SkipStageSuc.CreateMsg, GameMsgType.MSG_S2C_BuyStageSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_SkipStageFail.CreateMsg, GameMsgType.MSG_S2C_BuyStageFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_EnterStageSuc.CreateMsg, GameMsgType.MSG_S2C_EnterStageSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_EnterStageFail.CreateMsg, GameMsgType.MSG_S2C_EnterStageFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_LanternStageEnd.CreateMsg, GameMsgType.MSG_S2C_LanternStageEnd);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_RequestMainStageListRes.CreateMsg, GameMsgType.MSG_S2C_RequestMainStageListRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_RequestThemedStageListRes.CreateMsg, GameMsgType.MSG_S2C_RequestThemedStageListRes);
            // The ExchangePieceReward lines are a Suc and Fail pair in the Lantern namespace,
            // separate from the other exchange lines in this method.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_ExchangePieceRewardSuc.CreateMsg, GameMsgType.MSG_S2C_ExchangePieceRewardSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_ExchangePieceRewardFail.CreateMsg, GameMsgType.MSG_S2C_ExchangePieceRewardFail);
            // Friend invite, contact and vitality lines in the Lantern namespace follow.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_RefreshFriendInviteInfo.CreateMsg, GameMsgType.MSG_S2C_RefreshFriendInviteInfo);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_GetFriendContactInfoResult.CreateMsg, GameMsgType.MSG_S2C_GetFriendContactInfoResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_GiveVitToFriendResult.CreateMsg, GameMsgType.MSG_S2C_GiveVitToFriendResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_GiveVitToFriendNotice.CreateMsg, GameMsgType.MSG_S2C_GiveVitToFriendNotice);
            // The class is GetVitFromFrined, and the member is spelled GetVitFromFrinedResult,
            // adding Result.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_GetVitFromFrined.CreateMsg, GameMsgType.MSG_S2C_GetVitFromFrinedResult);
            // QuickFinishParclose is spelled that way in the classes and members of this pair.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_QuickFinishParcloseSuc.CreateMsg, GameMsgType.MSG_S2C_QuickFinishParcloseSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_QuickFinishParcloseFail.CreateMsg, GameMsgType.MSG_S2C_QuickFinishParcloseFail);
            // Two Item cool-down lines, one get and one update, each under its own member.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Item.GameMsg_S2C_GetCoolDown.CreateMsg, GameMsgType.MSG_S2C_GetCoolDown);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Item.GameMsg_S2C_UpdateCoolDown.CreateMsg, GameMsgType.MSG_S2C_UpdateCoolDown);
            // The Share namespace has three lines.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Share.GameMsg_S2C_SocialShare.CreateMsg, GameMsgType.MSG_S2C_SocialShare);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Share.GameMsg_S2C_ActivitySocialShare.CreateMsg, GameMsgType.MSG_S2C_ActivitySocialShare);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Share.GameMsg_S2C_CanSocialShareFirst.CreateMsg, GameMsgType.MSG_S2C_CanSocialShareFirst);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Wedding.GameMsg_S2C_BlessingNotify.CreateMsg, GameMsgType.MSG_S2C_BlessingNotify);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Wedding.GameMsg_S2C_GetBlessingRankListResult.CreateMsg, GameMsgType.MSG_S2C_GetBlessingRankListResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Wedding.GameMsg_S2C_GetWeddingRecordListResult.CreateMsg, GameMsgType.MSG_S2C_GetWeddingRecordListResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Wedding.GameMsg_S2C_GetCoupleInfoResult.CreateMsg, GameMsgType.MSG_S2C_GetCoupleInfoResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Wedding.GameMsg_S2C_GetBlessingValueResult.CreateMsg, GameMsgType.MSG_S2C_GetBlessingValueResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Wedding.GameMsg_S2C_GetPersonInfoResult.CreateMsg, GameMsgType.MSG_S2C_GetPersonInfoResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Wedding.GameMsg_S2C_BlessingPairSuc.CreateMsg, GameMsgType.MSG_S2C_BlessingPairSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Wedding.GameMsg_S2C_MoneyBlessingPairSuc.CreateMsg, GameMsgType.MSG_S2C_MoneyBlessingPairSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Wedding.GameMsg_S2C_BlessingError.CreateMsg, GameMsgType.MSG_S2C_BlessingError);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Wedding.GameMsg_S2C_GetCoupleRedEnvelopeGiftInfoResult.CreateMsg, GameMsgType.MSG_S2C_GetCoupleRedEnvelopeGiftInfoResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.MonthCard.GameMsg_S2C_RequestMonthCardRes.CreateMsg, GameMsgType.MSG_S2C_RequestMonthCardRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.MonthCard.GameMsg_S2C_DredgeMonthCardSuc.CreateMsg, GameMsgType.MSG_S2C_DredgeMonthCardSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.MonthCard.GameMsg_S2C_DredgeMonthCardFail.CreateMsg, GameMsgType.MSG_S2C_DredgeMonthCardFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.MonthCard.GameMsg_S2C_RenewMonthCardSuc.CreateMsg, GameMsgType.MSG_S2C_RenewMonthCardSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.MonthCard.GameMsg_S2C_RenewMonthCardFail.CreateMsg, GameMsgType.MSG_S2C_RenewMonthCardFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.MonthCard.GameMsg_S2C_GetMonthCardRewardsSuc.CreateMsg, GameMsgType.MSG_S2C_GetMonthCardRewardsSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.MonthCard.GameMsg_S2C_GetMonthCardRewardsFail.CreateMsg, GameMsgType.MSG_S2C_GetMonthCardRewardsFail);
            // UseMutipleItemSuc is spelled that way in both the class and the member.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Item.GameMsg_S2C_UseMutipleItemSuc.CreateMsg, GameMsgType.MSG_S2C_UseMutipleItemSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Mall.GameMsg_S2C_RequestGroupBuyingListRes.CreateMsg, GameMsgType.MSG_S2C_RequestGroupBuyingListRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Mall.GameMsg_S2C_RequestGroupBuyingBuyItemRes.CreateMsg, GameMsgType.MSG_S2C_RequestGroupBuyingBuyItemRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Mall.GameMsg_S2C_RequestLimitedEditionListRes.CreateMsg, GameMsgType.MSG_S2C_RequestLimitedEditionListRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Mall.GameMsg_S2C_RequestLimitedEditionBuyItemRes.CreateMsg, GameMsgType.MSG_S2C_RequestLimitedEditionBuyItemRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Mall.GameMsg_S2C_RequestAuctionListRes.CreateMsg, GameMsgType.MSG_S2C_RequestAuctionListRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Mall.GameMsg_S2C_RequestAuctionBidRes.CreateMsg, GameMsgType.MSG_S2C_RequestAuctionBidRes);
            // The two auction Notice lines carry bid outcomes as separate creators from the bid
            // request result on the line above.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Mall.GameMsg_S2C_NoticeAuctionBidSurpassed.CreateMsg, GameMsgType.MSG_S2C_NoticeAuctionBidSurpassed);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Mall.GameMsg_S2C_NoticeAuctionBidSuccess.CreateMsg, GameMsgType.MSG_S2C_NoticeAuctionBidSuccess);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Mall.GameMsg_S2C_RequestSpecialMallStateRes.CreateMsg, GameMsgType.MSG_S2C_RequestSpecialMallStateRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Divorce.GameMsg_S2C_RequestCancelDivorceSuc.CreateMsg, GameMsgType.MSG_S2C_RequestCancelDivorceSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Divorce.GameMsg_S2C_RequestCancelDivorceFail.CreateMsg, GameMsgType.MSG_S2C_RequestCancelDivorceFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Divorce.GameMsg_S2C_RequestCompulsoryDivorceSuc.CreateMsg, GameMsgType.MSG_S2C_RequestCompulsoryDivorceSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Divorce.GameMsg_S2C_RequestCompulsoryDivorceFail.CreateMsg, GameMsgType.MSG_S2C_RequestCompulsoryDivorceFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Divorce.GameMsg_S2C_AgreeDivorceSuc.CreateMsg, GameMsgType.MSG_S2C_AgreeDivorceSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Divorce.GameMsg_S2C_AgreeDivorceFail.CreateMsg, GameMsgType.MSG_S2C_AgreeDivorceFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Divorce.GameMsg_S2C_DivorceChatSuc.CreateMsg, GameMsgType.MSG_S2C_DivorceChatSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Divorce.GameMsg_S2C_DivorceChatFail.CreateMsg, GameMsgType.MSG_S2C_DivorceChatFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Divorce.GameMsg_S2C_DivorceSendGiftSuc.CreateMsg, GameMsgType.MSG_S2C_DivorceSendGiftSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Divorce.GameMsg_S2C_DivorceSendGiftFail.CreateMsg, GameMsgType.MSG_S2C_DivorceSendGiftFail);
            // ReciveDivorceAction is spelled that way in both the class and the member.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Divorce.GameMsg_S2C_ReciveDivorceAction.CreateMsg, GameMsgType.MSG_S2C_ReciveDivorceAction);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Divorce.GameMsg_S2C_RequestCoupleWishRes.CreateMsg, GameMsgType.MSG_S2C_RequestCoupleWishRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Divorce.GameMsg_S2C_EnterDivorceAnimationSuc.CreateMsg, GameMsgType.MSG_S2C_EnterDivorceAnimationSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Divorce.GameMsg_S2C_EnterDivorceAnimationFail.CreateMsg, GameMsgType.MSG_S2C_EnterDivorceAnimationFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Divorce.GameMsg_S2C_DivorceHaveNewCouple.CreateMsg, GameMsgType.MSG_S2C_DivorceHaveNewCouple);
            // The Ranking namespace has three Suc lines and no Fail lines here.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Ranking.GameMsg_S2C_GetRankingTypesSuc.CreateMsg, GameMsgType.MSG_S2C_GetRankingTypesSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Ranking.GameMsg_S2C_GetRankingDatasSuc.CreateMsg, GameMsgType.MSG_S2C_GetRankingDatasSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Ranking.GameMsg_S2C_GetRankingRewardInfoSuc.CreateMsg, GameMsgType.MSG_S2C_GetRankingRewardInfoSuc);
            // A Friend line and a SignIn line sit between the Ranking and Activity lines.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Friend.GameMsg_S2C_GetRecommendFriendsResult.CreateMsg, GameMsgType.MSG_S2C_GetRecommendFriendsResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.SignIn.GameMsg_S2C_GetCheckInVipReissue.CreateMsg, GameMsgType.MSG_S2C_GetCheckInVipReissue);
            // Two Activity activeness lines, each with a member ending Res.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_GetActivenessDataRes.CreateMsg, GameMsgType.MSG_S2C_GetActivenessDataRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_GetActivenessRewardRes.CreateMsg, GameMsgType.MSG_S2C_GetActivenessRewardRes);
            // Three Guide experience card lines follow.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Guide.GameMsg_S2C_ReceiveGuideExperienceCard.CreateMsg, GameMsgType.MSG_S2C_ReceiveGuideExperienceCard);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Guide.GameMsg_S2C_ExperienceCardInfoRes.CreateMsg, GameMsgType.MSG_S2C_ExperienceCardInfoRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Guide.GameMsg_S2C_ExperienceCardInfoNotify.CreateMsg, GameMsgType.MSG_S2C_ExperienceCardInfoNotify);
            // The class InfoCenterChange goes with the member Msg_S2C_InfoCenterNotification. Both
            // MsgBox members use the Msg_ prefix in mixed case.
            MsgFactory.AddProductLine(PrideLor.Client.Network.MsgBox.GameMsg_S2C_InfoCenterChange.CreateMsg, GameMsgType.Msg_S2C_InfoCenterNotification);
            MsgFactory.AddProductLine(PrideLor.Client.Network.MsgBox.GameMsg_S2C_InfoCenterGetIDRes.CreateMsg, GameMsgType.Msg_S2C_InfoCenterGetIDRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_RequestApplyCeremonyRes.CreateMsg, GameMsgType.MSG_S2C_RequestApplyCeremonyRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_SyncCeremonyState.CreateMsg, GameMsgType.MSG_S2C_SyncCeremonyState);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_EnterCeremonyRes.CreateMsg, GameMsgType.MSG_S2C_EnterCeremonyRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_QuitCeremonyRes.CreateMsg, GameMsgType.MSG_S2C_QuitCeremonyRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_RefreshCeremonyRes.CreateMsg, GameMsgType.MSG_S2C_RefreshCeremonyRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_StartCeremonyRes.CreateMsg, GameMsgType.MSG_S2C_StartCeremonyRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_StartCeremonyFail.CreateMsg, GameMsgType.MSG_S2C_StartCeremonyFail);
            // OtherPlayerEnterCeremony and OtherPlayerQuitCeremony are separate from the
            // EnterCeremonyRes and QuitCeremonyRes lines above them, each under its own member.
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_OtherPlayerEnterCeremony.CreateMsg, GameMsgType.MSG_S2C_OtherPlayerEnterCeremony);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_OtherPlayerQuitCeremony.CreateMsg, GameMsgType.MSG_S2C_OtherPlayerQuitCeremony);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_SetCeremonyRookieRes.CreateMsg, GameMsgType.MSG_S2C_SetCeremonyRookieRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_CancelCeremonyRookieRes.CreateMsg, GameMsgType.MSG_S2C_CancelCeremonyRookieRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_SyncCeremonyRookie.CreateMsg, GameMsgType.MSG_S2C_SyncCeremonyRookie);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_KickCeremonyPlayerRes.CreateMsg, GameMsgType.MSG_S2C_KickCeremonyPlayerRes);
            // SaveCeremonyIntruductionRes is spelled that way in both the class and the member.
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_SaveCeremonyIntruductionRes.CreateMsg, GameMsgType.MSG_S2C_SaveCeremonyIntruductionRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_RequestCeremonyRecordRes.CreateMsg, GameMsgType.MSG_S2C_RequestCeremonyRecordRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_RequestCeremonyPraiseRes.CreateMsg, GameMsgType.MSG_S2C_RequestCeremonyPraiseRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_RequestPraiseRookieRes.CreateMsg, GameMsgType.MSG_S2C_RequestPraiseRookieRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_SyncPraiseInfo.CreateMsg, GameMsgType.MSG_S2C_SyncPraiseInfo);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_SyncCeremonyConfig.CreateMsg, GameMsgType.MSG_S2C_SyncCeremonyConfig);
            // SyncCermonyApplyTimes is spelled Cermony in both the class and the member, while the
            // lines around it spell Ceremony.
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_SyncCermonyApplyTimes.CreateMsg, GameMsgType.MSG_S2C_SyncCermonyApplyTimes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_SyncChallengeConfig.CreateMsg, GameMsgType.MSG_S2C_SyncChallengeConfig);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_RequestEnterChallengeRes.CreateMsg, GameMsgType.MSG_S2C_RequestEnterChallengeRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_RequestChallengeStoreyListRes.CreateMsg, GameMsgType.MSG_S2C_RequestChallengeStoreyListRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_RequestChallengeStoreyInfoRes.CreateMsg, GameMsgType.MSG_S2C_RequestChallengeStoreyInfoRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_RequestChallengeRankListRes.CreateMsg, GameMsgType.MSG_S2C_RequestChallengeRankListRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_RequestGetChallengeRewardRes.CreateMsg, GameMsgType.MSG_S2C_RequestGetChallengeRewardRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_ChallengeRewardNotice.CreateMsg, GameMsgType.MSG_S2C_ChallengeRewardNotice);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_RequestChallengeInspireRes.CreateMsg, GameMsgType.MSG_S2C_RequestChallengeInspireRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_RequestAddChallengeChanceRes.CreateMsg, GameMsgType.MSG_S2C_RequestAddChallengeChanceRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_RefreshChallengeChanceNotice.CreateMsg, GameMsgType.MSG_S2C_RefreshChallengeChanceNotice);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_RequestOpenChallengeStoreyRes.CreateMsg, GameMsgType.MSG_S2C_RequestOpenChallengeStoreyRes);
            // RequestPerpareChallengeRes is spelled that way in both the class and the member.
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_RequestPerpareChallengeRes.CreateMsg, GameMsgType.MSG_S2C_RequestPerpareChallengeRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_RequestStartChallengeRes.CreateMsg, GameMsgType.MSG_S2C_RequestStartChallengeRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_ChallengeStageEnd.CreateMsg, GameMsgType.MSG_S2C_ChallengeStageEnd);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_ChallengeStoreyFinishedNotice.CreateMsg, GameMsgType.MSG_S2C_ChallengeStoreyFinishedNotice);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_ChallengeClosedNotice.CreateMsg, GameMsgType.MSG_S2C_ChallengeClosedNotice);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Player.GameMsg_S2C_ReplaceClothEffectFail.CreateMsg, GameMsgType.MSG_S2C_ReplaceClothEffectFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Player.GameMsg_S2C_ReplaceClothEffectResult.CreateMsg, GameMsgType.MSG_S2C_ReplaceClothEffectResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Player.GameMsg_S2C_LevelUpEffectResult.CreateMsg, GameMsgType.MSG_S2C_LevelUpEffectResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Player.GameMsg_S2C_LevelUpEffectFail.CreateMsg, GameMsgType.MSG_S2C_LevelUpEffectFail);
            // The class RefreshEffectChangeToOther goes with RefreshEffectChangeToOthersNew, which
            // adds both s and New.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Player.GameMsg_S2C_RefreshEffectChangeToOther.CreateMsg, GameMsgType.MSG_S2C_RefreshEffectChangeToOthersNew);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Player.GameMsg_S2C_RefreshClothEffectHandbookProgress.CreateMsg, GameMsgType.MSG_S2C_RefreshClothEffectHandbookProgress);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Player.GameMsg_S2C_RefreshSevenColorProgress.CreateMsg, GameMsgType.MSG_S2C_RefreshSevenColorProgress);
            // The class RefreshSevenColorProgressForOther goes with
            // RefreshColorProgressToOthersNew, which drops Seven and changes ForOther to ToOthers.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Player.GameMsg_S2C_RefreshSevenColorProgressForOther.CreateMsg, GameMsgType.MSG_S2C_RefreshColorProgressToOthersNew);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Medal.GameMsg_S2C_GetMedalInfo.CreateMsg, GameMsgType.MSG_S2C_GET_MEDALINFO);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Medal.GameMSg_S2C_GetMedalConditionInfo.CreateMsg, GameMsgType.MSG_S2C_MEDAL_CONDITIONINFO);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Medal.GameMsg_S2C_MedalHandBook.CreateMsg, GameMsgType.MSG_S2C_MEDAL_HANDBOOK);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Medal.GameMsg_S2C_MedalExchangeInfo.CreateMsg, GameMsgType.MSG_S2C_MEDAL_EXCHANGE_INFO);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Medal.GameMSg_S2C_SetMedalShow.CreateMsg, GameMsgType.MSG_S2C_MEDAL_SHOW);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Medal.GameMsg_S2C_Medal_Exchange.CreateMsg, GameMsgType.MSG_S2C_MEDAL_EXCHANGE);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Medal.GameMsg_S2C_Medal_ActivityInfo.CreateMsg, GameMsgType.MSG_S2C_MEDAL_ACT_INFO);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Medal.GameMsg_S2C_Medal_GetConditionReward.CreateMsg, GameMsgType.MSG_S2C_GET_MEDAL);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Medal.GameMsg_S2C_Medal_Init.CreateMsg, GameMsgType.MSG_S2C_MEDAL_INIT);
            // SyncMedalInfoToOthers goes with a member ending New, following the same suffix
            // pattern as the other ToOthers lines.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Medal.GameMsg_S2C_SyncMedalInfoToOthers.CreateMsg, GameMsgType.MSG_S2C_SyncMedalInfoToOthersNew);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Medal.GameMsg_S2C_GetCompleteMedal.CreateMsg, GameMsgType.MSG_S2C_GetCompleteMedal);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Medal.GameMsg_S2C_GetMedalScore.CreateMsg, GameMsgType.MSG_S2C_GetMedalScore);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Medal.GameMsg_S2C_MedalScoreDescribe.CreateMsg, GameMsgType.MSG_S2C_MEDALSCORE_DESCRIBE);
            // The Currency and SystemSetting namespaces each contribute single lines here.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Currency.GameMsg_S2C_AllowCurrencyList.CreateMsg, GameMsgType.MSG_S2C_AllowCurrencyList);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Currency.GameMsg_S2C_ValidChargeDevice.CreateMsg, GameMsgType.MSG_S2C_ValidChargeDevice);
            MsgFactory.AddProductLine(PrideLor.Client.Network.SystemSetting.GameMsg_S2C_PushRatingNotification.CreateMsg, GameMsgType.MSG_S2C_PushRatingNotification);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Activity.GameMsg_S2C_GetProprietaryRewardResult.CreateMsg, GameMsgType.MSG_S2C_GetProprietaryRewardResult);
            // The Handbook group has six lines. Costume and cloth effect each have a personal info
            // line and a set state line.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Handbook.GameMsg_S2C_RequestHandbookCostumeInfo.CreateMsg, GameMsgType.MSG_S2C_RequestHandbookCostumeInfo);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Handbook.GameMsg_S2C_RequestMyCollectHandbook.CreateMsg, GameMsgType.MSG_S2C_RequestMyCollectHandbook);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Handbook.GameMsg_S2C_RequestCostumePersonalInfo.CreateMsg, GameMsgType.MSG_S2C_RequestCostumePersonalInfo);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Handbook.GameMsg_S2C_RequestSetCostumeState.CreateMsg, GameMsgType.MSG_S2C_RequestSetCostumeState);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Handbook.GameMsg_S2C_RequestClothEffectPersonalInfo.CreateMsg, GameMsgType.MSG_S2C_RequestClothEffectPersonalInfo);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Handbook.GameMsg_S2C_RequestSetClothEffectState.CreateMsg, GameMsgType.MSG_S2C_RequestSetClothEffectState);
            MsgFactory.AddProductLine(PrideLor.Client.Network.RedEnvelope.GameMsg_S2C_GetRedEnvelopeListResult.CreateMsg, GameMsgType.MSG_S2C_GetRedEnvelopeListResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.RedEnvelope.GameMsg_S2C_UpdateAnonymity.CreateMsg, GameMsgType.MSG_S2C_UpdateAnonymity);
            MsgFactory.AddProductLine(PrideLor.Client.Network.RedEnvelope.GameMsg_S2C_NewRedEnvelopeNotice.CreateMsg, GameMsgType.MSG_S2C_NewRedEnvelopeNotice);
            MsgFactory.AddProductLine(PrideLor.Client.Network.RedEnvelope.GameMsg_S2C_GetRedEnvelopeDetailFail.CreateMsg, GameMsgType.MSG_S2C_GetRedEnvelopeDetailFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.RedEnvelope.GameMsg_S2C_GetRedEnvelopeDetailResult.CreateMsg, GameMsgType.MSG_S2C_GetRedEnvelopeDetailResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.RedEnvelope.GameMsg_S2C_OpenRedEnvelopeResult.CreateMsg, GameMsgType.MSG_S2C_OpenRedEnvelopeResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.RedEnvelope.GameMsg_S2C_UpdateCanGetRedEnevlopeNum.CreateMsg, GameMsgType.MSG_S2C_UpdateCanGetRedEnevlopeNum);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Vehicle.GameMsg_S2C_RequestUseVehicleRes.CreateMsg, GameMsgType.MSG_S2C_RequestUseVehicleRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Vehicle.GameMsg_S2C_RequestCancelVehicleRes.CreateMsg, GameMsgType.MSG_S2C_RequestCancelVehicleRes);
            // The class SyncPlayerVehicleState goes with the member MSG_S2C_SYNC_HorseDataNew; the
            // two names share no words, so this line is the only link.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Vehicle.GameMsg_S2C_SyncPlayerVehicleState.CreateMsg, GameMsgType.MSG_S2C_SYNC_HorseDataNew);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Vehicle.GameMsg_S2C_InviteCarpoolVehicleRes.CreateMsg, GameMsgType.MSG_S2C_InviteCarpoolVehicleRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Vehicle.GameMsg_S2C_ReceiveCarpoolVehicle.CreateMsg, GameMsgType.MSG_S2C_ReceiveCarpoolVehicle);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Vehicle.GameMsg_S2C_ReplyCarpoolVehicleRes.CreateMsg, GameMsgType.MSG_S2C_ReplyCarpoolVehicleRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.MagicArray.GameMsg_S2C_SyncMagicArrayConfig.CreateMsg, GameMsgType.MSG_S2C_SyncMagicArrayConfig);
            MsgFactory.AddProductLine(PrideLor.Client.Network.MagicArray.GameMsg_S2C_RequestPreviewRewardRes.CreateMsg, GameMsgType.MSG_S2C_RequestPreviewRewardRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.MagicArray.GameMsg_S2C_RequestExchangeListRes.CreateMsg, GameMsgType.MSG_S2C_RequestExchangeListRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.MagicArray.GameMsg_S2C_RequestRefreshExchangeListFail.CreateMsg, GameMsgType.MSG_S2C_RequestRefreshExchangeListFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.MagicArray.GameMsg_S2C_RequestDoExchangeItemRes.CreateMsg, GameMsgType.MSG_S2C_RequestDoExchangeItemRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.MagicArray.GameMsg_S2C_RequestCallMagicArrayRes.CreateMsg, GameMsgType.MSG_S2C_RequestCallMagicArrayRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.MagicArray.GameMsg_S2C_NoticeFreeCallMagicArray.CreateMsg, GameMsgType.MSG_S2C_NoticeFreeCallMagicArray);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Item.GameMsg_S2C_MoveItemFail.CreateMsg, GameMsgType.MSG_S2C_MoveItemFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Item.GameMsg_S2C_MoveItemSuccess.CreateMsg, GameMsgType.MSG_S2C_MoveItemSuccess);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Item.GameMsg_S2C_AddStorageFail.CreateMsg, GameMsgType.MSG_S2C_AddStorageFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Item.GameMsg_S2C_AddStorageSuccess.CreateMsg, GameMsgType.MSG_S2C_AddStorageSuccess);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Item.GameMsg_S2C_SyncBagConfig.CreateMsg, GameMsgType.MSG_S2C_SyncBagConfig);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Item.GameMsg_S2C_NoticeStorageItemUsed.CreateMsg, GameMsgType.MSG_S2C_NoticeStorageItemUsed);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Item.GameMsg_S2C_NoticeMergeToStorage.CreateMsg, GameMsgType.MSG_S2C_NoticeMergeToStorage);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Mall.GameMsg_S2C_GetDesireListSuc.CreateMsg, GameMsgType.MSG_S2C_GetDesireListSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Mall.GameMsg_S2C_RemoveDesireSuc.CreateMsg, GameMsgType.MSG_S2C_RemoveDesireSuc);
            // An Item line whose name mentions guide finishing sits apart from the Guide
            // namespace.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Item.GameMsg_S2C_RequestGuideFinishResult.CreateMsg, GameMsgType.MSG_S2C_RequestGuideFinishResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_SyncBigMamaConfig.CreateMsg, GameMsgType.MSG_S2C_SyncBigMamaConfig);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_SyncBigMamaStageInfo.CreateMsg, GameMsgType.MSG_S2C_SyncBigMamaStageInfo);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_RequestFightBigMamaRes.CreateMsg, GameMsgType.MSG_S2C_RequestFightBigMamaRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_RequestGetBigMamaRewardRes.CreateMsg, GameMsgType.MSG_S2C_RequestGetBigMamaRewardRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_NoticeBigMamaState.CreateMsg, GameMsgType.MSG_S2C_NoticeBigMamaState);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_BigMamaIntroduce.CreateMsg, GameMsgType.MSG_S2C_BigMamaIntroduce);
            // A lone Room line sits between the BigMama and CatWalk runs.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Room.GameMsg_S2C_PlayerDownloading.CreateMsg, GameMsgType.MSG_S2C_PlayerDownloading);
            MsgFactory.AddProductLine(PrideLor.Client.Network.CatWalk.GameMsg_S2C_TShow_EnterRes.CreateMsg, GameMsgType.MSG_S2C_TShow_EnterRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.CatWalk.GameMsg_S2C_TShow_GetStageInfoRes.CreateMsg, GameMsgType.MSG_S2C_TShow_GetStageInfoRes);
            // The class TShow_GetFightingTime goes with TShow_GetFightingTimeRes, which adds Res.
            MsgFactory.AddProductLine(PrideLor.Client.Network.CatWalk.GameMsg_S2C_TShow_GetFightingTime.CreateMsg, GameMsgType.MSG_S2C_TShow_GetFightingTimeRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.CatWalk.GameMsg_S2C_TShow_RequestPeriodRewardRes.CreateMsg, GameMsgType.MSG_S2C_TShow_RequestPeriodRewardRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.CatWalk.GameMsg_S2C_TShow_RequestSeasonRewardRes.CreateMsg, GameMsgType.MSG_S2C_TShow_RequestSeasonRewardRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.CatWalk.GameMsg_S2C_TShow_GetRewardRes.CreateMsg, GameMsgType.MSG_S2C_TShow_GetRewardRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.CatWalk.GameMsg_S2C_TShow_SignUpRes.CreateMsg, GameMsgType.MSG_S2C_TShow_SignUpRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.CatWalk.GameMsg_S2C_TShow_SignedUp.CreateMsg, GameMsgType.MSG_S2C_TShow_SignedUp);
            MsgFactory.AddProductLine(PrideLor.Client.Network.CatWalk.GameMsg_S2C_TShow_SignUpReminder.CreateMsg, GameMsgType.MSG_S2C_TShow_SignUpReminder);
            MsgFactory.AddProductLine(PrideLor.Client.Network.CatWalk.GameMsg_S2C_TShow_GetRankListRes.CreateMsg, GameMsgType.MSG_S2C_TShow_GetRankListRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.CatWalk.GameMsg_S2C_TShow_NotifyLike.CreateMsg, GameMsgType.MSG_S2C_TShow_NotifyLike);
            MsgFactory.AddProductLine(PrideLor.Client.Network.CatWalk.GameMsg_S2C_TShow_NotifyCalled.CreateMsg, GameMsgType.MSG_S2C_TShow_NotifyCalled);
            // The class prefix here is GameMSG_ inside a run of GameMsg_ classes.
            MsgFactory.AddProductLine(PrideLor.Client.Network.CatWalk.GameMSG_S2C_TShow_GetTopListRes.CreateMsg, GameMsgType.MSG_S2C_TShow_GetTopListRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.CatWalk.GameMsg_S2C_TShow_NotifyEnterBackroom.CreateMsg, GameMsgType.MSG_S2C_TShow_NotifyEnterBackroom);
            MsgFactory.AddProductLine(PrideLor.Client.Network.CatWalk.GameMsg_S2C_TShow_StartFighting.CreateMsg, GameMsgType.MSG_S2C_TShow_StartFighting);
            MsgFactory.AddProductLine(PrideLor.Client.Network.CatWalk.GameMsg_S2C_TShow_EndFighting.CreateMsg, GameMsgType.MSG_S2C_TShow_EndFighting);
            MsgFactory.AddProductLine(PrideLor.Client.Network.CatWalk.GameMsg_S2C_TShow_RequestFightDataRes.CreateMsg, GameMsgType.MSG_S2C_TShow_RequestFightDataRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.CatWalk.GameMsg_S2C_TShow_NotifyLoading.CreateMsg, GameMsgType.MSG_S2C_TShow_NotifyLoading);
            // The class TShow_NotifyFightEndResult goes with TShow_NotifyFightEnd, which drops
            // Result.
            MsgFactory.AddProductLine(PrideLor.Client.Network.CatWalk.GameMsg_S2C_TShow_NotifyFightEndResult.CreateMsg, GameMsgType.MSG_S2C_TShow_NotifyFightEnd);
            MsgFactory.AddProductLine(PrideLor.Client.Network.CatWalk.GameMsg_S2C_TShow_NotifyRoundScore.CreateMsg, GameMsgType.MSG_S2C_TShow_NotifyRoundScore);
            MsgFactory.AddProductLine(PrideLor.Client.Network.CatWalk.GameMsg_S2C_TShow_LoadingTimeout.CreateMsg, GameMsgType.MSG_S2C_TShow_LoadingTimeout);
            MsgFactory.AddProductLine(PrideLor.Client.Network.CatWalk.GameMsg_S2C_TShow_NotifyRoleScore.CreateMsg, GameMsgType.MSG_S2C_TShow_NotifyRoleScore);
            // Two GroupAmuse pose lines sit inside the TShow run, registered as a Suc and Fail
            // pair.
            MsgFactory.AddProductLine(PrideLor.Client.Network.CatWalk.GameMsg_S2C_GroupAmuse_PosedSuc.CreateMsg, GameMsgType.MSG_S2C_GroupAmuse_PosedSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.CatWalk.GameMsg_S2C_GroupAmuse_PosedFail.CreateMsg, GameMsgType.MSG_S2C_GroupAmuse_PosedFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.CatWalk.GameMsg_S2C_TShow_GetPhotoInfoRes.CreateMsg, GameMsgType.MSG_S2C_TShow_GetPhotoInfoRes);
            // The class TShow_RequestEnemyName goes with TShow_RequestEnemyNameRes, which adds
            // Res.
            MsgFactory.AddProductLine(PrideLor.Client.Network.CatWalk.GameMsg_S2C_TShow_RequestEnemyName.CreateMsg, GameMsgType.MSG_S2C_TShow_RequestEnemyNameRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.CatWalk.GameMsg_S2C_TShow_RequestClothCountRes.CreateMsg, GameMsgType.MSG_S2C_TShow_RequestClothCountRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.CatWalk.GameMsg_S2C_TShow_RequestTeamListRes.CreateMsg, GameMsgType.MSG_S2C_TShow_RequestTeamListRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.CatWalk.GameMsg_S2C_TShow_CreateTeamRes.CreateMsg, GameMsgType.MSG_S2C_TShow_CreateTeamRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.CatWalk.GameMsg_S2C_TShow_RequestTeamClothGroupRes.CreateMsg, GameMsgType.MSG_S2C_TShow_RequestTeamClothGroupRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.CatWalk.GameMsg_S2C_TShow_EnterTeamRes.CreateMsg, GameMsgType.MSG_S2C_TShow_EnterTeamRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.CatWalk.GameMsg_S2C_TShow_ExitTeamRes.CreateMsg, GameMsgType.MSG_S2C_TShow_ExitTeamRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.CatWalk.GameMsg_S2C_TShow_KickTeamMemberRes.CreateMsg, GameMsgType.MSG_S2C_TShow_KickTeamMemberRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.CatWalk.GameMsg_S2C_TShow_DeleteClothGroupRes.CreateMsg, GameMsgType.MSG_S2C_TShow_DeleteClothGroupRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.CatWalk.GameMsg_S2C_TShow_GetHistoryRes.CreateMsg, GameMsgType.MSG_S2C_TShow_GetHistoryRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.CatWalk.GameMsg_S2C_TShow_GetRecordListRes.CreateMsg, GameMsgType.MSG_S2C_TShow_GetRecordListRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.CatWalk.GameMsg_S2C_GroupAmuse_EnterRoomFail.CreateMsg, GameMsgType.MSG_S2C_GroupAmuse_EnterRoomFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_FairyCheckReward.CreateMsg, GameMsgType.MSG_S2C_FAIRYLAND_CHECKISINRANK);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_FairyStorageCount.CreateMsg, GameMsgType.MSG_S2C_FAIRYLAND_STORAGEBOX_INFO);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_FairyRankRule.CreateMsg, GameMsgType.MSG_S2C_FAIRYLAND_RANK_CONFIG);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_FairyRank.CreateMsg, GameMsgType.MSG_S2C_FAIRYLAND_RANK);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_FairyConfig.CreateMsg, GameMsgType.MSG_S2C_FAIRYLAND_CONFIG);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_FairyLevelInfo.CreateMsg, GameMsgType.MSG_S2C_FAIRYLAND_CHAPTER_INFO);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_FairyDanceFinish.CreateMsg, GameMsgType.MSG_S2C_FAIRYLAND_END_DANCE_INFO);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_FairyReward.CreateMsg, GameMsgType.MSG_S2C_FAIRYLAND_REWARD);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_FairyRandomReward.CreateMsg, GameMsgType.MSG_S2C_FAIRYLAND_END_RANDOMREWARD);
            // The class and member both spell Chanllege, while the member says
            // ChanllegeTimesNotify and the class says ChanllegeNotify.
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_FairyChanllegeNotify.CreateMsg, GameMsgType.MSG_S2C_FAIRYLandChanllegeTimesNotify);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_FairyCurLevelNotify.CreateMsg, GameMsgType.MSG_S2C_FAIRYLandCurrentChapterNotify);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_FairyCurScoreNotify.CreateMsg, GameMsgType.MSG_S2C_FAIRYLandChapterScoreNotify);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_FairyStateNotify.CreateMsg, GameMsgType.MSG_S2C_FAIRYLandStateNotify);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_GetFairyRoomListRes.CreateMsg, GameMsgType.MSG_S2C_GetFairyLandRoomListResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_FairyResetZero.CreateMsg, GameMsgType.MSG_S2C_FairyLandResetZero);
            // The class FairyBugChallenge goes with FairyLandBuyChanllengeTimes; the class says
            // Bug where the member says Buy.
            MsgFactory.AddProductLine(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_FairyBugChallenge.CreateMsg, GameMsgType.MSG_S2C_FairyLandBuyChanllengeTimes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Room.GameMsg_S2C_NewCreateRoomSuc.CreateMsg, GameMsgType.MSG_S2C_NewCreateRoomSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Player.GameMsg_S2C_SyncClothEffectTransformInfo.CreateMsg, GameMsgType.MSG_S2C_SyncClothEffectTransformInfo);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Player.GameMsg_S2C_TransformResult.CreateMsg, GameMsgType.MSG_S2C_TransformResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Player.GameMsg_S2C_TransformToOther.CreateMsg, GameMsgType.MSG_S2C_TransformToOther);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Player.GameMsg_S2C_CancelTransformResult.CreateMsg, GameMsgType.MSG_S2C_CancelTransformResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Player.GameMsg_S2C_SelectTransformTitleResult.CreateMsg, GameMsgType.MSG_S2C_SelectTransformTitleResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Player.GameMsg_S2C_CancelTransformTitleResult.CreateMsg, GameMsgType.MSG_S2C_CancelTransformTitleResult);
            // The CatTreasure namespace has four lines.
            MsgFactory.AddProductLine(PrideLor.Client.Network.CatTreasure.GameMsg_S2C_GetCatTreasureInfoSuc.CreateMsg, GameMsgType.MSG_S2C_GetCatTreasureInfoSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.CatTreasure.GameMsg_S2C_RequestTreasureTimesSuc.CreateMsg, GameMsgType.MSG_S2C_RequestTreasureTimesSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.CatTreasure.GameMsg_S2C_BindMBTreasureStart.CreateMsg, GameMsgType.MSG_S2C_BindMBTreasureStart);
            MsgFactory.AddProductLine(PrideLor.Client.Network.CatTreasure.GameMsg_S2C_FreeCallRefresh.CreateMsg, GameMsgType.MSG_S2C_FreeCallRefresh);
            // The SwitchToOtherRoom lines in Room, the SwitchToRoom lines in Amusement, and the
            // SwitchToNormalRoom lines in Lantern at 715 to 716 are six separate classes under six
            // members.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Room.GameMsg_S2C_SwitchToOtherRoomResult.CreateMsg, GameMsgType.MSG_S2C_SwitchToOtherRoomResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Room.GameMsg_S2C_SwitchToOtherRoomTimeBegin.CreateMsg, GameMsgType.MSG_S2C_SwitchToOtherRoomTimeBegin);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Amusement.GameMsg_S2C_SwitchToRoomResult.CreateMsg, GameMsgType.MSG_S2C_SwitchToRoomResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Amusement.GameMsg_S2C_SwitchToRoomTimeBegin.CreateMsg, GameMsgType.MSG_S2C_SwitchToRoomTimeBegin);
            // A lone Room event notice line sits just before the third Lantern run.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Room.GameMsg_S2C_RoomEventNotice.CreateMsg, GameMsgType.MSG_S2C_RoomEventNotice);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_GetLanternRoomListRes.CreateMsg, GameMsgType.MSG_S2C_GetLanternRoomListRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_CreateLanternRoomSuc.CreateMsg, GameMsgType.MSG_S2C_CreateLanternRoomSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_CreateLanternRoomFail.CreateMsg, GameMsgType.MSG_S2C_CreateLanternRoomFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_LanternRoomRequriePwd.CreateMsg, GameMsgType.MSG_S2C_LanternRoomRequirePwd);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_EnterLanternRoomFail.CreateMsg, GameMsgType.MSG_S2C_EnterLanternRoomFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_PrepareLanternMatch.CreateMsg, GameMsgType.MSG_S2C_PrepareLanternMatch);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_QuitLanternRoomSuc.CreateMsg, GameMsgType.MSG_S2C_QuitLanternRoomSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_QuitLanternRoomFail.CreateMsg, GameMsgType.MSG_S2C_QuitLanternRoomFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_EnterLanternPlayer.CreateMsg, GameMsgType.MSG_S2C_EnterLanternPlayer);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_QuitLanternPlayer.CreateMsg, GameMsgType.MSG_S2C_QuitLanternPlayer);
            // QuitLanternMany parallels the Room QuitMany line at 143, with its own member.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_QuitLanternMany.CreateMsg, GameMsgType.MSG_S2C_QuitLanternMany);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_ChangeLanternStageInfoSuc.CreateMsg, GameMsgType.MSG_S2C_ChangeLanternStageInfoSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_ChangeLanternStageInfoFail.CreateMsg, GameMsgType.MSG_S2C_ChangeLanternStageInfoFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_ChangeLanternTenTimesStateSuc.CreateMsg, GameMsgType.MSG_S2C_ChangeLanternTenTimesStateSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_ChangeLanternTenTimesStateFail.CreateMsg, GameMsgType.MSG_S2C_ChangeLanternTenTimesStateFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_RequestBuyTenTimesSuc.CreateMsg, GameMsgType.MSG_S2C_RequestBuyTenTimesSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_RequestBuyTenTimesFail.CreateMsg, GameMsgType.MSG_S2C_RequestBuyTenTimesFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_NoticeTenTimesFreeChance.CreateMsg, GameMsgType.MSG_S2C_NoticeTenTimesFreeChance);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_UpdateLanternTargetScore.CreateMsg, GameMsgType.MSG_S2C_UpdateLanternTargetScore);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_GetLanternSimpleInfo.CreateMsg, GameMsgType.MSG_S2C_GetLanternSimpleInfo);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_GetLanternRoomPlayerInfoRes.CreateMsg, GameMsgType.MSG_S2C_GetLanternRoomPlayerInfoRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_SwitchToNormalRoomResult.CreateMsg, GameMsgType.MSG_S2C_SwitchToNormalRoomResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_SwitchToNormalRoomTimeBegin.CreateMsg, GameMsgType.MSG_S2C_SwitchToNormalRoomTimeBegin);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_RefreshFashionValue.CreateMsg, GameMsgType.MSG_S2C_RefreshFashionValue);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_OldPlayerFashionTips.CreateMsg, GameMsgType.MSG_S2C_OldPlayerFashionTips);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_RequestPlayerFashionResult.CreateMsg, GameMsgType.MSG_S2C_RequestPlayerFashionResult);
            // The class GetLanternInfoResult goes with GetLanternShopInfoResult, which adds Shop.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_GetLanternInfoResult.CreateMsg, GameMsgType.MSG_S2C_GetLanternShopInfoResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_ExchangeLanternResult.CreateMsg, GameMsgType.MSG_S2C_ExchangeLanternResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Lantern.GameMsg_S2C_LanternStageMultiEnd.CreateMsg, GameMsgType.MSG_S2C_LanternStageMultiEnd);
            // Three Friend lines for follow and friend count follow.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Friend.GameMsg_S2C_FriendFollowRequirePwd.CreateMsg, GameMsgType.MSG_S2C_FriendFollowRequirePwd);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Friend.GameMsg_S2C_FriendFollowFail.CreateMsg, GameMsgType.MSG_S2C_FriendFollowFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Friend.GameMsg_S2C_ResultFriendNum.CreateMsg, GameMsgType.MSG_S2C_ResultFriendNum);
            MsgFactory.AddProductLine(PrideLor.Client.Network.StarShow.GameMsg_S2C_StarShow_SyncShopData.CreateMsg, GameMsgType.MSG_S2C_StarShow_SyncShopData);
            MsgFactory.AddProductLine(PrideLor.Client.Network.StarShow.GameMsg_S2C_StarShow_GetHeadlineInfoRes.CreateMsg, GameMsgType.MSG_S2C_StarShow_GetHeadlineInfoRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.StarShow.GameMsg_S2C_StarShow_GetSignUpInfoRes.CreateMsg, GameMsgType.MSG_S2C_StarShow_GetSignUpInfoRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.StarShow.GameMsg_S2C_StarShow_SaveClothRes.CreateMsg, GameMsgType.MSG_S2C_StarShow_SaveClothRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.StarShow.GameMsg_S2C_StarShow_GetAgentInfoRes.CreateMsg, GameMsgType.MSG_S2C_StarShow_GetAgentInfoRes);
            // The class StarShow_LevelUpRes goes with StarShow_ModelUpgradeRes; LevelUp and
            // ModelUpgrade do not share wording.
            MsgFactory.AddProductLine(PrideLor.Client.Network.StarShow.GameMsg_S2C_StarShow_LevelUpRes.CreateMsg, GameMsgType.MSG_S2C_StarShow_ModelUpgradeRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.StarShow.GameMsg_S2C_StarShow_SendGiftRes.CreateMsg, GameMsgType.MSG_S2C_StarShow_SendGiftRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.StarShow.GameMsg_S2C_StarShow_GetAnnounceList.CreateMsg, GameMsgType.MSG_S2C_StarShow_AnnouncementsList);
            MsgFactory.AddProductLine(PrideLor.Client.Network.StarShow.GameMsg_S2C_StarShow_RefreshFailed.CreateMsg, GameMsgType.MSG_S2C_StarShow_RefreshFailed);
            MsgFactory.AddProductLine(PrideLor.Client.Network.StarShow.GameMsg_S2C_StarShow_ExecuteRes.CreateMsg, GameMsgType.MSG_S2C_StarShow_ExecuteRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.StarShow.GameMsg_S2C_StarShow_GetMyAnnounceRes.CreateMsg, GameMsgType.MSG_S2C_StarShow_GetMyAnnouncementRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.StarShow.GameMsg_S2C_StarShow_QuickFinishRes.CreateMsg, GameMsgType.MSG_S2C_StarShow_QuickFinishRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.StarShow.GameMsg_S2C_StarShow_GetAnnRewardsRes.CreateMsg, GameMsgType.MSG_S2C_StarShow_GetAnnRewardsRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.StarShow.GameMsg_S2C_StarShow_UpdateFriendData.CreateMsg, GameMsgType.MSG_S2C_StarShow_UpdateFriendData);
            MsgFactory.AddProductLine(PrideLor.Client.Network.StarShow.GameMsg_S2C_StarShow_GuestRes.CreateMsg, GameMsgType.MSG_S2C_StarShow_GuestRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.StarShow.GameMsg_S2C_StarShow_GuestAllRes.CreateMsg, GameMsgType.MSG_S2C_StarShow_GuestAllRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.StarShow.GameMsg_S2C_StarShow_ReceiveRes.CreateMsg, GameMsgType.MSG_S2C_StarShow_ReceiveRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.StarShow.GameMsg_S2C_StarShow_ReceiveAllRes.CreateMsg, GameMsgType.MSG_S2C_StarShow_ReceiveAllRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.StarShow.GameMsg_S2C_StarShow_InviteRes.CreateMsg, GameMsgType.MSG_S2C_StarShow_InviteRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.StarShow.GameMsg_S2C_StarShow_InviteRefusedRes.CreateMsg, GameMsgType.MSG_S2C_StarShow_InviteRefusedRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.StarShow.GameMsg_S2C_StarShow_InviteAcceptedRes.CreateMsg, GameMsgType.MSG_S2C_StarShow_InviteAcceptedRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.StarShow.GameMsg_S2C_StarShow_NotifyAccepted.CreateMsg, GameMsgType.MSG_S2C_StarShow_NotifyAccepted);
            MsgFactory.AddProductLine(PrideLor.Client.Network.StarShow.GameMsg_S2C_StarShow_TerminateRes.CreateMsg, GameMsgType.MSG_S2C_StarShow_TerminateRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.StarShow.GameMsg_S2C_StarShow_ExchangeItemRes.CreateMsg, GameMsgType.MSG_S2C_StarShow_ExchangeItemRes);
            MsgFactory.AddProductLine(PrideLor.Client.Network.StarShow.GameMsg_S2C_StarShow_SyncAllFriendsData.CreateMsg, GameMsgType.MSG_S2C_StarShow_SyncAllFriendsData);
            MsgFactory.AddProductLine(PrideLor.Client.Network.StarShow.GameMsg_S2C_StarShow_SyncRefresh.CreateMsg, GameMsgType.MSG_S2C_StarShow_SyncRefresh);
            MsgFactory.AddProductLine(PrideLor.Client.Network.StarShow.GameMsg_S2C_StarShow_SyncStaticData.CreateMsg, GameMsgType.MSG_S2C_StarShow_SyncStaticData);
            MsgFactory.AddProductLine(PrideLor.Client.Network.StarShow.GameMsg_S2C_StarShow_SyncRoleData.CreateMsg, GameMsgType.MSG_S2C_StarShow_SyncRoleData);
            // The Pose namespace has two lines for unlocked poses.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Pose.GameMsg_S2C_UpdateUnlockedPose.CreateMsg, GameMsgType.MSG_S2C_UpdateUnlockedPose);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Pose.GameMsg_S2C_UnlockPoseRes.CreateMsg, GameMsgType.MSG_S2C_UnlockPoseRes);
            // The class TouristRewardInfo goes with TouristRewardInfoSuc, which adds Suc, under
            // the Visitor namespace.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Visitor.GameMsg_S2C_TouristRewardInfo.CreateMsg, GameMsgType.MSG_S2C_TouristRewardInfoSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Visitor.GameMsg_S2C_GetTouristRewardSuc.CreateMsg, GameMsgType.MSG_S2C_GetTouristRewardSuc);
            // Three Player title lines follow, covering a change result, a sync and a sync to
            // others.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Player.GameMsg_S2C_ChangeTitleResult.CreateMsg, GameMsgType.MSG_S2C_ChangeTitleResult);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Player.GameMsg_S2C_SyncTitleInfo.CreateMsg, GameMsgType.MSG_S2C_SyncTitleInfo);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Player.GameMsg_S2C_SyncTitleToOthers.CreateMsg, GameMsgType.MSG_S2C_SyncTitleToOthers);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Studio.GameMsg_S2C_GetMyStudioInfoSuc.CreateMsg, GameMsgType.MSG_S2C_GetMyStudioInfoSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Studio.GameMsg_S2C_GetMyStudioInfoFail.CreateMsg, GameMsgType.MSG_S2C_GetMyStudioInfoFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Studio.GameMsg_S2C_CreateStudioFail.CreateMsg, GameMsgType.MSG_S2C_CreateStudioFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Studio.GameMsg_S2C_TryEnterMyStudioFail.CreateMsg, GameMsgType.MSG_S2C_TryEnterMyStudioFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Studio.GameMsg_S2C_EnterStudioSuc.CreateMsg, GameMsgType.MSG_S2C_EnterStudioSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Studio.GameMsg_S2C_CloseStudioFail.CreateMsg, GameMsgType.MSG_S2C_CloseStudioFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Studio.GameMsg_S2C_EnterStudioPlayer.CreateMsg, GameMsgType.MSG_S2C_EnterStudioPlayer);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Studio.GameMsg_S2C_QuitStudioSuc.CreateMsg, GameMsgType.MSG_S2C_QuitStudioSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Studio.GameMsg_S2C_QuitStudioFail.CreateMsg, GameMsgType.MSG_S2C_QuitStudioFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Studio.GameMsg_S2C_QuitStudioPlayer.CreateMsg, GameMsgType.MSG_S2C_QuitStudioPlayer);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Studio.GameMsg_S2C_InviteStudioPlayerSuc.CreateMsg, GameMsgType.MSG_S2C_InviteStudioPlayerSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Studio.GameMsg_S2C_InviteStudioPlayerFail.CreateMsg, GameMsgType.MSG_S2C_InviteStudioPlayerFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Studio.GameMsg_S2C_InviteeStudioNotice.CreateMsg, GameMsgType.MSG_S2C_InviteeStudioNotice);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Studio.GameMsg_S2C_InviteeStudioResponseFail.CreateMsg, GameMsgType.MSG_S2C_InviteeStudioResponseFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Studio.GameMsg_S2C_StudioKickOutPlayerSuc.CreateMsg, GameMsgType.MSG_S2C_StudioKickOutPlayerSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Studio.GameMsg_S2C_StudioKickOutPlayerFail.CreateMsg, GameMsgType.MSG_S2C_StudioKickOutPlayerFail);
            // Each Studio change runs as Suc, Fail and then a Notify line under three members,
            // here for player state and repeated below for studio state, movement and curtain.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Studio.GameMsg_S2C_StudioChangePlayerStateSuc.CreateMsg, GameMsgType.MSG_S2C_StudioChangePlayerStateSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Studio.GameMsg_S2C_StudioChangePlayerStateFail.CreateMsg, GameMsgType.MSG_S2C_StudioChangePlayerStateFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Studio.GameMsg_S2C_NotifyStudioPlayerState.CreateMsg, GameMsgType.MSG_S2C_NotifyStudioPlayerState);
            // The classes say StudioChangeState while the members say ChangeStudioState, with the
            // words swapped.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Studio.GameMsg_S2C_StudioChangeStateSuc.CreateMsg, GameMsgType.MSG_S2C_ChangeStudioStateSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Studio.GameMsg_S2C_StudioChangeStateFail.CreateMsg, GameMsgType.MSG_S2C_ChangeStudioStateFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Studio.GameMsg_S2C_NotifyChangeStudioState.CreateMsg, GameMsgType.MSG_S2C_NotifyChangeStudioState);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Studio.GameMsg_S2C_ChangeMovementSuc.CreateMsg, GameMsgType.MSG_S2C_ChangeMovementSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Studio.GameMsg_S2C_ChangeMovementFail.CreateMsg, GameMsgType.MSG_S2C_ChangeMovementFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Studio.GameMsg_S2C_NotifyChangeMovement.CreateMsg, GameMsgType.MSG_S2C_NotifyChangeMovement);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Studio.GameMsg_S2C_ChangeCurtainSuc.CreateMsg, GameMsgType.MSG_S2C_ChangeCurtainSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Studio.GameMsg_S2C_ChangeCurtainFail.CreateMsg, GameMsgType.MSG_S2C_ChangeCurtainFail);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Studio.GameMsg_S2C_NotifyChangeCurtain.CreateMsg, GameMsgType.MSG_S2C_NotifyChangeCurtain);
            // The studio closing lines register a soon-close notice and a closed notification as
            // two separate creators.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Studio.GameMsg_S2C_NotifyStudioSoonClose.CreateMsg, GameMsgType.MSG_S2C_NotifyStudioSoonClose);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Studio.GameMsg_S2C_StudioClosedNotification.CreateMsg, GameMsgType.MSG_S2C_StudioClosedNotification);
            // These are the last two registrations. A new message class is added as another line
            // of the same shape, and whether its position among these lines matters is decided by
            // MsgFactory, not by anything in this method.
            MsgFactory.AddProductLine(PrideLor.Client.Network.Studio.GameMsg_S2C_StudioRenewSuc.CreateMsg, GameMsgType.MSG_S2C_StudioRenewSuc);
            MsgFactory.AddProductLine(PrideLor.Client.Network.Studio.GameMsg_S2C_StudioRenewFail.CreateMsg, GameMsgType.MSG_S2C_StudioRenewFail);

        }
    }
}
