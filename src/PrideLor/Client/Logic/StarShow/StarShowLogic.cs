/*
 * Turns server StarShow replies into updates of the static StarShowData and StarShowMallData
 * stores. RegistNetMessage binds each server-to-client StarShow message type to one private
 * handler, and the observer then calls that handler with the base message. Every handler casts the
 * message with as and does nothing when the cast gives null. Handlers whose reply carries a result
 * code pass data on only when that code is Success, while the sync and list messages are applied
 * without a check. The class keeps no state of its own, so a handler's effect is seen by whatever
 * reads those static stores next.
 */
using UnityEngine;

using PrideLor.Client;
using PrideLor.Client.Network;

using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Common;
using PrideLor.Client.Network.StarShow;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Data.Item;

namespace PrideLor.Client.Logic.StarShow {
	/// <summary>
	/// Instances hold nothing beyond what the base constructor keeps; the handlers reach data only
	/// through static classes.
	/// </summary>
	public class StarShowLogic : BaseLogic{
        public StarShowLogic(NetMsgObserver netObserver) : base(netObserver) {

        }

        /// <summary>
        /// Builds a logic bound to the given observer; handlers are not attached until
        /// RegistNetMessage is called.
        /// </summary>
        static public StarShowLogic CreateLogic(NetMsgObserver NetObserver) {
            return new StarShowLogic(NetObserver);
        }

        /// <summary>
        /// The base registration runs first, then each StarShow message type is bound to its
        /// handler. Two pairings differ in name: ModelUpgradeRes goes to OnLevelUpRes and
        /// SyncRoleData goes to OnSyncBaseData.
        /// </summary>
        public override void RegistNetMessage() {
            base.RegistNetMessage();
            this.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_GetAgentInfoRes, OnGetAgentInfoRes);
            this.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_AnnouncementsList, OnGetAnnouncementsList);
            this.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_UpdateFriendData, OnUpdateFriendData);
            this.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_ModelUpgradeRes, OnLevelUpRes);
            this.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_SyncAllFriendsData, OnSyncAllFriendsData);
            this.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_ExecuteRes, OnExecuteRes);
            this.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_GetAnnRewardsRes, OnGetAnnRewardsRes);
            this.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_GetMyAnnouncementRes, OnGetMyAnnouncementRes);
            this.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_SyncStaticData, OnSyncStaticData);
            this.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_QuickFinishRes, OnQuickFinishRes);
            this.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_GetHeadlineInfoRes, OnGetHeadlineInfoRes);
            this.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_SyncShopData, OnSyncShopData);
            this.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_GuestRes, OnGuestRes);
            this.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_ReceiveRes, OnReceiveRes);
            this.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_ReceiveAllRes, OnReceiveAllRes);
            this.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_InviteRes, OnInviteRes);
            this.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_InviteAcceptedRes, OnInviteAcceptedRes);
            this.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_GuestAllRes, OnGuestAllRes);
            this.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_InviteRefusedRes, OnInviteRefusedRes);
            this.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_SyncRefresh, OnSyncRefresh);
            this.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_ExchangeItemRes, OnExchangeItemRes);
            this.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_SyncRoleData, OnSyncBaseData);
        }

        /// <summary>
        /// Applies the role snapshot: server Unix time, model level and can-award time are written
        /// in that order, using the same level setter that a successful upgrade uses.
        /// </summary>
        private void OnSyncBaseData(GameMsgBase Msg)
        {
            GameMsg_S2C_StarShow_SyncRoleData res = Msg as GameMsg_S2C_StarShow_SyncRoleData;
            if (res != null)
            {
                StarShowData.SerializeServerTime(res.m_ServerUnixTime);
                StarShowData.SerializeLevel(res.m_MyModelLevel);
                StarShowData.SerializeCanAwardTime(res.m_nCanAwardTime);
            }
        }

        /// <summary>
        /// The reply's payload is not read. The call re-runs the owned-item check over the
        /// displayed mall list, so an item just gained moves to the end of that list with its owned
        /// flag set.
        /// </summary>
        private void OnExchangeItemRes(GameMsgBase Msg)
        {
            StarShowMallData.RefreshSortList();
         }

        /// <summary>
        /// The message carries nothing this handler reads; it only triggers the refresh in
        /// StarShowData.
        /// </summary>
        private void OnSyncRefresh(GameMsgBase Msg)
        {
            StarShowData.SerializeSyncRefresh();
        }

        /// <summary>
        /// A refusal is recorded by friend ID alone, with no result code to check.
        /// </summary>
        private void OnInviteRefusedRes(GameMsgBase Msg)
        {
            GameMsg_S2C_StarShow_InviteRefusedRes refuse = Msg as GameMsg_S2C_StarShow_InviteRefusedRes;
            if (refuse != null)
            {
                StarShowData.SerializeInviteRefused(refuse.m_nFriendID);
            }
        }

        /// <summary>
        /// Unlike the single-guest reply, no result code is checked; the friend ID list is handed
        /// over as received.
        /// </summary>
        private void OnGuestAllRes(GameMsgBase Msg)
        {
            GameMsg_S2C_StarShow_GuestAllRes guestAllRes = Msg as GameMsg_S2C_StarShow_GuestAllRes;
            if (guestAllRes != null)
            {
                StarShowData.SerializeGuestAll(guestAllRes.m_FriendIdList);
            }
        }

        /// <summary>
        /// Only an accepted invitation with result Success reaches StarShowData; any other result
        /// is dropped without telling the player.
        /// </summary>
        private void OnInviteAcceptedRes(GameMsgBase Msg)
        {
            GameMsg_S2C_StarShow_InviteAcceptedRes acceptRes = Msg as GameMsg_S2C_StarShow_InviteAcceptedRes;
            if (acceptRes != null)
            {
                if (acceptRes.m_nAcceptedRes == StarShowInviteAcceptedRes.Success)
                {
                    StarShowData.SerializeInviteAccepted(acceptRes.m_nFriendID);
                }
            }
        }

        /// <summary>
        /// A successful invite stores the friend ID with the server's invite time; failures leave
        /// the data unchanged.
        /// </summary>
        private void OnInviteRes(GameMsgBase Msg)
        {
            GameMsg_S2C_StarShow_InviteRes inviteRes = Msg as GameMsg_S2C_StarShow_InviteRes;
            if (inviteRes != null)
            {
                if (inviteRes.m_InviteRes == StarShowInviteRes.Success)
                {
                    StarShowData.SerializeInvite(inviteRes.m_nFriendID, inviteRes.m_nInviteTime);
                }
            }
        }

        /// <summary>
        /// The whole info array is applied without a result check, in contrast to OnReceiveRes.
        /// </summary>
        private void OnReceiveAllRes(GameMsgBase Msg)
        {
            GameMsg_S2C_StarShow_ReceiveAllRes receiveAllRes = Msg as GameMsg_S2C_StarShow_ReceiveAllRes;
            if (receiveAllRes != null)
            {
                StarShowData.SerializeReceiveAll(receiveAllRes.m_InfoArr);
            }
        }

        /// <summary>
        /// Only a Success result passes the single received info on.
        /// </summary>
        private void OnReceiveRes(GameMsgBase Msg)
        {
            GameMsg_S2C_StarShow_ReceiveRes receiveRes = Msg as GameMsg_S2C_StarShow_ReceiveRes;
            if (receiveRes != null)
            {
                if (receiveRes.m_ReceiveRes == StarShowReceiveRes.Success)
                {
                    StarShowData.SerializeReceive(receiveRes.m_Info);
                }
            }
        }

        /// <summary>
        /// Guest results other than Success leave StarShowData unchanged.
        /// </summary>
        private void OnGuestRes(GameMsgBase Msg)
        {
            GameMsg_S2C_StarShow_GuestRes guestRes = Msg as GameMsg_S2C_StarShow_GuestRes;
            if (guestRes != null)
            {
                if (guestRes.m_nGuestRes == StarShowGuestRes.Success)
                {
                    StarShowData.SerializeGuest(guestRes.m_FriendId);
                }
            }
        }

        /// <summary>
        /// The medal ID is stored, then the mall list is replaced: SerializeMallInfo clears the old
        /// list, sorts the new one and rebuilds the index lookup, so a null list leaves the shop
        /// empty.
        /// </summary>
        private void OnSyncShopData(GameMsgBase Msg)
        {
            GameMsg_S2C_StarShow_SyncShopData shopData = Msg as GameMsg_S2C_StarShow_SyncShopData;
            if (shopData != null)
            {
                StarShowData.SerializeMedalId(shopData.m_nMedalId);
                StarShowMallData.SerializeMallInfo(shopData.m_InfoList);
            }
        }

        /// <summary>
        /// Headline info is stored before ShowAllStarShow runs, so the view it opens reads the new
        /// data; when InScene is true only the data is updated.
        /// </summary>
        private void OnGetHeadlineInfoRes(GameMsgBase Msg)
        {
            GameMsg_S2C_StarShow_GetHeadlineInfoRes headLineInfo = Msg as GameMsg_S2C_StarShow_GetHeadlineInfoRes;
            if (headLineInfo != null)
            {
                StarShowData.SerializeHeadlineInfo(headLineInfo.m_HeadlineInfo);
                if (!StarShowData.InScene)
                {
                    StarShowData.ShowAllStarShow();
                }
            }
        }


        /// <summary>
        /// A Success reply finishes the announcement named by m_StrId; other results are ignored.
        /// </summary>
        private void OnQuickFinishRes(GameMsgBase Msg)
        {
            GameMsg_S2C_StarShow_QuickFinishRes quickFini = Msg as GameMsg_S2C_StarShow_QuickFinishRes;
            if (quickFini != null)
            {
                if (quickFini.m_QuickFinishRes == StarShowQuickFinishRes.Success)
                {
                    StarShowData.QuickFinishAnnounce(quickFini.m_StrId);
                }
            }
        }

        /// <summary>
        /// The message goes on uncast; StarShowData does its own type handling.
        /// </summary>
        private void OnSyncStaticData(GameMsgBase Msg)
        {
            StarShowData.SerializeStaticData(Msg);
        }

        /// <summary>
        /// This reply has no result field, so the announcement is stored whenever the cast
        /// succeeds.
        /// </summary>
        private void OnGetMyAnnouncementRes(GameMsgBase Msg)
        {
            GameMsg_S2C_StarShow_GetMyAnnounceRes myAnnounceRes = Msg as GameMsg_S2C_StarShow_GetMyAnnounceRes;
            if (myAnnounceRes != null)
            {
                StarShowData.SerializeMyAnnouncement(myAnnounceRes.m_Announce);
            }
        }

        /// <summary>
        /// On Success, the rewards for announcement m_StrId are applied together with the friend
        /// array sent back.
        /// </summary>
        private void OnGetAnnRewardsRes(GameMsgBase Msg)
        {
            GameMsg_S2C_StarShow_GetAnnRewardsRes rewardsRes = Msg as GameMsg_S2C_StarShow_GetAnnRewardsRes;
            if (rewardsRes != null)
            {
                if (rewardsRes.m_AnnRewardsRes == StarShowGetAnnRewardsRes.Success)
                {
                    StarShowData.SerializeAnnRewards(rewardsRes.m_StrId, rewardsRes.m_FriendArr);
                }
            }
        }
        
        /// <summary>
        /// On Success, the executed index and the server's per-friend count dictionary are handed
        /// on together.
        /// </summary>
        private void OnExecuteRes(GameMsgBase Msg)
        {
            GameMsg_S2C_StarShow_ExecuteRes executeRes = Msg as GameMsg_S2C_StarShow_ExecuteRes;
            if (executeRes != null)
            {
                if (executeRes.m_ExecuteRes == StarShowExecuteRes.Success)
                {
                    StarShowData.SerializeExecute(executeRes.m_nIndex, executeRes.m_FriendsHasCountDic);
                }
            }
        }

        /// <summary>
        /// Hands over the full friend list, whereas OnUpdateFriendData passes one friend's info.
        /// </summary>
        private void OnSyncAllFriendsData(GameMsgBase Msg)
        {
            GameMsg_S2C_StarShow_SyncAllFriendsData allFriendData = Msg as GameMsg_S2C_StarShow_SyncAllFriendsData;
            if (allFriendData != null)
            {
                StarShowData.SerializeAllFriendInfo(allFriendData.m_InfoList);
            }
        }

        /// <summary>
        /// Handles the model upgrade reply, cast to the level-up message type. Success stores the
        /// new current level. Any other result looks up a tip whose key is the prefix plus the
        /// result; concatenating an enum yields its member name, or its number when the value has
        /// no name, so each failure reason needs its own tip entry.
        /// </summary>
        private void OnLevelUpRes(GameMsgBase Msg)
        {
            GameMsg_S2C_StarShow_LevelUpRes levelUp = Msg as GameMsg_S2C_StarShow_LevelUpRes;
			if(levelUp != null)
			{
				StarShowLevelUpRes levelUpRes = levelUp.m_nResult;
				if(levelUpRes == StarShowLevelUpRes.Success)
				{
                    StarShowData.SerializeLevel(levelUp.m_nCurLevel);
				}
				else
				{
					string tipsDesc = SystemTips.GetTipsContent("StarShow_LevelUpFail_" + levelUpRes);
					TipsBoxMgr.ShowOKTipsBox(tipsDesc, null);
				}
			}
        }

        /// <summary>
        /// Passes one friend's updated info, with no result check.
        /// </summary>
        private void OnUpdateFriendData(GameMsgBase Msg)
        {
            GameMsg_S2C_StarShow_UpdateFriendData update = Msg as GameMsg_S2C_StarShow_UpdateFriendData;
            if (update != null)
            {
                StarShowData.UpdateFriendInfo(update.m_FriendInfo);
            }
        }

        /// <summary>
        /// The announcement list reply contributes only its office info.
        /// </summary>
        private void OnGetAnnouncementsList(GameMsgBase Msg)
        {
            GameMsg_S2C_StarShow_GetAnnounceList list = Msg as GameMsg_S2C_StarShow_GetAnnounceList;
            if (list != null)
            {
                StarShowData.SerializeOfficeInfo(list.m_OfficeInfo);
            }
        }

        /// <summary>
        /// The agent info reply contributes only its finished-announcement array.
        /// </summary>
        private void OnGetAgentInfoRes(GameMsgBase Msg)
        {
            GameMsg_S2C_StarShow_GetAgentInfoRes info = Msg as GameMsg_S2C_StarShow_GetAgentInfoRes;
            if (info != null)
            {
                StarShowData.SerializeFinishAnnounce(info.m_FinAnnounceArr);
            }
        }
    }
}
