/*
 * Handles server messages for heartbeats, friends and the blacklist, recharge totals, the mall,
 * quests, tutorial completion, room invitations and timed or first-recharge rewards. Almost every
 * handler first casts the incoming GameMsgBase with `as` to its concrete type and does nothing
 * when the cast gives null. Results go into static stores such as FriendData, QuestData,
 * MallGoodsData and ReChargeCumulationData. Users see them as a chat hint, an OK tips box or a
 * queued message-box entry. Two handlers send a reply to the server: the heartbeat, and the
 * invitation that is declined automatically.
 */
using System;
using UnityEngine;
using System.Text;
using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Data.Quest;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Player;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Network.HeartBeat;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network.Charge;
using PrideLor.Client.Logic.Charge;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Network.Quest;
using PrideLor.Client.Logic.Quest;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Logic.Invitee;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Chat;

//主逻辑
public partial class MainLogic : NetMonoBehaviour
{
    /// <summary>
    /// 心跳请求处理
    /// </summary>
    void OnHeartBeatRequest(GameMsgBase msg)
    {
        // Each heartbeat request gets a new, empty response. The contents of the incoming message
        // are not read.
        GameMsg_HeartBeatResponse res = new GameMsg_HeartBeatResponse();
        NetworkMgr.SendMsg(res);
    }

    void OnGetOtherPlayerInfo(GameMsgBase msg)
    {
        // The raw message is passed on unchanged, so GlobalFunc.GetOtherPlayerInfo does its own
        // casting and parsing.
        GlobalFunc.GetOtherPlayerInfo(msg);
    }

    /// <summary>
    /// 接受申请的好友操作成功
    /// </summary>
    void OnAcceptFriendSuc(GameMsgBase pMsg)
    {
        // For a message of some other type, `as` yields null, so this handler skips it instead of
        // throwing.
        GameMsg_S2C_AcceptApplicationSuc msg = pMsg as GameMsg_S2C_AcceptApplicationSuc;
        if (null != msg)
        {
            FriendMsgInfo friendInfo = msg.m_FriendInfo;
            // A role ID of zero or less is rejected: nothing is added to any list and only an
            // error is logged.
            if (friendInfo.m_nRoleID > 0)
            {
                FriendInfo newFriend = new FriendInfo();
                newFriend.SetFriendMsgInfo(friendInfo);
                FriendData.AddFriendList(newFriend);
                // After the role joins the friend list it is also taken off the blacklist, so an
                // accepted friend does not stay blacklisted.
                FriendData.RemoveFromBlackList(friendInfo.m_nRoleID);

                //在聊天频道显示操作是否成功
                string showtip = SystemTips.GetTipsContent("Fri_AddFriendSuc", new string[] { string.Empty, FriendData.GetFriendDisplayName(friendInfo.m_nRoleID, friendInfo.m_strName) });
                ChatData.AddChatHint(ChatChannel.Current, showtip);

                // The friend count is read after AddFriendList, so listeners on "QuestFriend" get
                // the list size as that call left it. It is cast to uint for the Messenger<uint>
                // channel.
                Messenger<uint>.Broadcast("QuestFriend", (uint)PrideLor.Client.Logic.Friend.FriendData.m_FriendList.Count);
            }
            else
            {
                Debug.LogError("Friend Role id can not be negative number.");
            }           
        }
    }

    /// <summary>
    /// 同意添加好友是失败	
    /// </summary>
    void OnAcceptFriendFail(GameMsgBase pMsg)
    {
        GameMsg_S2C_AcceptApplicationFail msg = pMsg as GameMsg_S2C_AcceptApplicationFail;
        if (null != msg)
        {
            // The server's error string is used as a key for SystemTips, and the text it resolves
            // to is shown in an OK box.
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(msg.m_strError)); //在tipbox显示操作是否成功
        }
    }


    /// <summary>
    /// 当前玩家同意添加好友是成功， 对方收到的消息
    /// </summary>
    void OnNotityHasBeenAcceptedMsg(GameMsgBase pMsg)
    {
        GameMsg_S2C_NotifyHasBeenAccepted msg = pMsg as GameMsg_S2C_NotifyHasBeenAccepted;
        if (null != msg)
        {
            // This follows the accept-success path on the other player's side: the same add,
            // blacklist removal, chat hint and friend-count broadcast. Unlike that path, a
            // non-positive role ID is skipped here without logging.
            FriendMsgInfo friendInfo = msg.m_FriendInfo;
            if (friendInfo.m_nRoleID > 0)
            {
                FriendInfo newFriend = new FriendInfo();
                newFriend.SetFriendMsgInfo(friendInfo);
                FriendData.AddFriendList(newFriend);
                FriendData.RemoveFromBlackList(friendInfo.m_nRoleID);

                //在聊天频道显示操作是否成功
                string showtip = SystemTips.GetTipsContent("Fri_AddFriendSuc", new string[] { string.Empty, FriendData.GetFriendDisplayName(friendInfo.m_nRoleID, friendInfo.m_strName) });
                ChatData.AddChatHint(ChatChannel.Current, showtip);

				Messenger<uint>.Broadcast("QuestFriend", (uint)PrideLor.Client.Logic.Friend.FriendData.m_FriendList.Count);
            }
        }
    }


    /// <summary>
    /// 添加黑名单请求返回
    /// </summary>
    void OnBlackListAddSucc(GameMsgBase pMsg)
    {
        GameMsg_S2C_AddBlackListSuc msg = pMsg as GameMsg_S2C_AddBlackListSuc;
        if (null != msg)
        {
            FriendMsgInfo friendInfo = msg.m_FriendInfo;
            FriendInfo blackFriend = new FriendInfo();
            blackFriend.SetFriendMsgInfo(friendInfo);

            // Both branches add the role to the blacklist. Friend-list membership only decides
            // whether the role is also removed from the friend list, and that removal happens
            // after the add.
            if(FriendData.IsInFriendList(friendInfo.m_nRoleID))
            {
                FriendData.AddBlackList(blackFriend);
                FriendData.RemoveFromFriendList(friendInfo.m_nRoleID);
            }
            else
            {
                FriendData.AddBlackList(blackFriend);
            }


            //在聊天频道显示操作是否成功
            string showtip = SystemTips.GetTipsContent("Fri_AddBlakListSuc", new string[] { string.Empty, FriendData.GetFriendDisplayName(blackFriend) });
            ChatData.AddChatHint(ChatChannel.Current, showtip);
        }
    }


	/// <summary>
	/// 添加黑名单失败
	/// </summary>,
    void OnBlackListAddFail(GameMsgBase pMsg)
    {
		// This failure handler only shows the server's error key, resolved through SystemTips, in
		// an OK box.
		GameMsg_S2C_AddBlackListFail msg = pMsg as GameMsg_S2C_AddBlackListFail;
        if (null != msg)
        {
			TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(msg.m_strError)); 
        }
    }


    /// <summary>
    ///移除黑名单成功
    /// </summary>,
    void OnBlackFriendRemoveSuc(GameMsgBase pMsg)
    {
        GameMsg_S2C_RemoveBlackListSuc msg = pMsg as GameMsg_S2C_RemoveBlackListSuc;
        if (null != msg)
        {
            // RemoveFromBlackList returns the entry it removed. A null return means nothing was
            // removed, so no chat hint is posted.
            FriendInfo removeFriend = FriendData.RemoveFromBlackList(msg.m_nRoleId);
            if (null != removeFriend)
            {
                //在聊天频道显示操作是否成功
                string showtip = SystemTips.GetTipsContent("Fri_RemoveBlackSuc", new string[] { string.Empty, removeFriend.m_strRoleName});
                ChatData.AddChatHint(ChatChannel.Current, showtip);
            }
        }
    }

    /// <summary>
    /// 移除黑名单失败
    /// </summary>,
    void OnBlackFriendRemoveFail(GameMsgBase pMsg)
    {
        // The failure is shown only as an OK tips box. The local blacklist is not changed.
        GameMsg_S2C_RemoveBlackListFail msg = pMsg as GameMsg_S2C_RemoveBlackListFail;
        if (null != msg)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(msg.m_strError));
        }
    }


    /// <summary>
    /// 更新好友在线状态
    /// </summary>
    void OnUpdateFriendInfo(GameMsgBase pMsg)
    {
        GameMsg_S2C_UpdateFriendInfo msg = pMsg as GameMsg_S2C_UpdateFriendInfo;
        if (null != msg)
        {
            FriendMsgOnlineInfo friendOnlineInfo = msg.m_FriendInfo;
            FriendInfo newOnlineFriend = new FriendInfo();
            // Online-status data is wrapped in a new FriendInfo and handed to UpdateFriendList.
            // The handler does not check here whether the role is already listed.
            newOnlineFriend.SetFriendMsgInfo(friendOnlineInfo);
            FriendData.UpdateFriendList(newOnlineFriend);
        }
    }

    /// <summary>
    /// 删除好友
    /// </summary>
    void OnFriendRemoveSuc(GameMsgBase pMsg)
    {
        GameMsg_S2C_RemoveFriendSuc msg = pMsg as GameMsg_S2C_RemoveFriendSuc;
        if (null != msg)
        {
           // The entry comes back from RemoveFromFriendList, so the chat hint uses the stored role
           // name, and nothing is shown when no entry was removed.
           FriendInfo removeFriend = FriendData.RemoveFromFriendList(msg.m_nRoleId);
            if (null != removeFriend)
            {
                //在聊天频道显示操作是否成功
                string showtip = SystemTips.GetTipsContent("Fri_RemoveBlackSuc", new string[] { string.Empty, removeFriend.m_strRoleName });
                ChatData.AddChatHint(ChatChannel.Current, showtip);
            }
        }
    }

    /// <summary>
    /// 删除好友
    /// </summary>
    void OnFriendRemoveFail(GameMsgBase pMsg)
    {
        // A failed removal leaves the local friend list as it is and only shows the resolved error
        // text.
        GameMsg_S2C_RemoveFriendFail msg = pMsg as GameMsg_S2C_RemoveFriendFail;
        if (null != msg)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(msg.m_strError));
        }
    }



    /// <summary>
    /// 收到添加好友返回消息
    /// </summary>
    void OnFriendApplicationResult(GameMsgBase pMsg)
    {
        GameMsg_S2C_FriendApplication msg = pMsg as GameMsg_S2C_FriendApplication;
        if (null != msg)
        {
            // The applicant's fields are copied into the data object for the accept UI.
            // m_bInsertMsgBox comes from the outer message and not from m_FriendInfo.
            FriendUIAcceptData applyAcceptData = new FriendUIAcceptData();
			applyAcceptData.m_nRoleId = msg.m_FriendInfo.m_nRoleID;
			applyAcceptData.m_strRoleName = msg.m_FriendInfo.m_strName;
			applyAcceptData.m_CallBy = msg.m_FriendInfo.m_bCallBy;
			applyAcceptData.m_CallTo = msg.m_FriendInfo.m_bCallTo;
			applyAcceptData.m_bIsVIP = msg.m_FriendInfo.m_bIsVIP;
			applyAcceptData.m_nVIPLevel = msg.m_FriendInfo.m_nVIPLevel;
			applyAcceptData.m_bInsertMsgBox = msg.m_bInsertMsgBox;
			
			// The application is queued as a Message-type entry for the friend-accept UI, labelled
			// with the applicant's display name.
			MsgBoxData.AddMsg(MsgBoxInfoType.Message, UIFlag.ui_friend_accept, applyAcceptData, FriendData.GetFriendDisplayName(msg.m_FriendInfo.m_nRoleID, msg.m_FriendInfo.m_strName));
        }
    }


    /// <summary>
    /// 收到拒绝好友返回消息
    /// </summary>
    void OnFriendRefuseSucc(GameMsgBase pMsgBase)
    {
       
    }

    /// <summary>
    /// 拒绝加好友失败  
    /// </summary>
    void OnFriendRefuseFail(GameMsgBase pMsg)
    {
        // A failed refusal is reported only through an OK tips box.
        GameMsg_S2C_RefuseApplicaionFail msg = pMsg as GameMsg_S2C_RefuseApplicaionFail;
        if (null != msg)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(msg.m_strError));  
        }
    }

    /// <summary>
    /// 好友的在线状态
    /// </summary>,
    void GetFriendOnLineInfoResult(GameMsgBase msg)
    {
        GameMsg_S2C_GetFrindInfoListResult res = msg as GameMsg_S2C_GetFrindInfoListResult;
        if (null != res)
        {
            // Each entry in the server list is turned into a FriendInfo and added in order. An
            // empty list adds nothing, and the handler clears no existing entries first.
            List<FriendMsgOnlineInfo> friends = res.m_FriendList;
            int count = friends.Count;
            for (int i = 0; i < count; i++)
            {
                FriendInfo newFriend = new FriendInfo();
                newFriend.SetFriendMsgInfo(friends[i]);
                FriendData.AddFriendList(newFriend);
            }
        }
    }

    /// <summary>
    /// 添加好友任务交互已经完成
    /// </summary>
    void OnSendFriendApplySuc(GameMsgBase msg)
    {
        GameMsg_S2C_SendFriendApplySuc recMsg = msg as GameMsg_S2C_SendFriendApplySuc;
        if (recMsg != null)
        {
            //在聊天频道显示操作是否成功
            string showtip = SystemTips.GetTipsContent("Fri_ApplySuc", new string[] { string.Empty, recMsg.m_strName });
            ChatData.AddChatHint(ChatChannel.Current, showtip);
        }
    }

    /// <summary>
    /// 发送添加好友消息失败
    /// </summary>,
    void OnSendFriendApplyFail(GameMsgBase msg)
    {
        GameMsg_S2C_SendFriendApplyFail recMsg = msg as GameMsg_S2C_SendFriendApplyFail;
        if (null != recMsg)
        {
            StringBuilder showTip = new StringBuilder();
            showTip.Append(SystemTips.GetTipsContent(recMsg.m_strError));
            // A negative m_Line skips the second tip. Otherwise the value plus one is passed as
            // the second argument, so an m_Line of 2 shows 3.
            if(recMsg.m_Line>=0)
            {
                // The newline and the bracketed tag are placed between the two tips, so the second
                // tip starts on its own line.
                showTip.Append("\n");
                showTip.Append("[E9FB44]");
                showTip.Append(SystemTips.GetTipsContent("Friend_ApplyFai_Line", new string[] { string.Empty, (recMsg.m_Line + 1).ToString() }));
            }
            TipsBoxMgr.ShowOKTipsBox(showTip.ToString()); 
        }
    }

    /// <summary>
    /// 失败
    /// </summary>,
    void OnBlackFriendAddFail(GameMsgBase pMsg)
    {
        // This handler has the same shape as the other failure handlers: it resolves the error key
        // and shows an OK box.
        GameMsg_S2C_AddBlackFriendFail msg = pMsg as GameMsg_S2C_AddBlackFriendFail;

        if (null != msg)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(msg.m_strError)); 
        }
    }


    /// <summary>
    /// 被删除好友
    /// </summary>
    void OnOtherFriendRemove(GameMsgBase pMsg)
    {
        GameMsg_S2C_HasBeenRemovedFriend msg = pMsg as GameMsg_S2C_HasBeenRemovedFriend;

        if (null != msg)
        {
            // The friend list is checked first. If the role is there, its entry is removed. Only
            // when the role is missing from the friend list but present in the blacklist is the
            // blacklist entry kept, with its m_bRelationType reset to 0.
            if (FriendData.IsInFriendList(msg.m_nRoleId))
            {
                FriendData.RemoveFromFriendList(msg.m_nRoleId);
            }
            else if (FriendData.IsInBlackList(msg.m_nRoleId))
            {
                // The returned entry is used without a null check, because IsInBlackList has just
                // confirmed the role is on the blacklist.
                FriendInfo friend = FriendData.GetBlackFriend(msg.m_nRoleId);
                friend.m_bRelationType = 0;
            }
        }
    }

    /// <summary>
    /// 黑名单的玩家被其他玩家移除
    /// </summary>
    void OnOtherBlackRemove(GameMsgBase pMsg)
    {
        GameMsg_S2C_HasBeenRemovedBlackList msg = pMsg as GameMsg_S2C_HasBeenRemovedBlackList;

        if (null != msg)
        {
            // This uses the same logic as OnOtherFriendRemove: a friend-list entry is removed,
            // otherwise a blacklist entry has its relation type reset to 0.
            if (FriendData.IsInFriendList(msg.m_nRoleId))
            {
                FriendData.RemoveFromFriendList(msg.m_nRoleId);
            }
            else if (FriendData.IsInBlackList(msg.m_nRoleId))
            {
                FriendInfo friend = FriendData.GetBlackFriend(msg.m_nRoleId);
                friend.m_bRelationType = 0;
            }
        }
    }

    /// <summary>
    /// temp player result
    /// </summary>,
    void OnTempPlayerSuc(GameMsgBase pMsg)
    {
        GameMsg_S2C_GetTempListPlayerOnlineInfoSuc msg = pMsg as GameMsg_S2C_GetTempListPlayerOnlineInfoSuc;

        if (null != msg)
        {
            // The loop bound is m_Count and not the length of msg.list, so m_Count must not exceed
            // the number of list entries.
            for (int i = 0; i < msg.m_Count; i++)
            {
                FriendMsgOnlineInfo player = msg.list[i];
                FriendInfo temp = new FriendInfo();
                temp.SetFriendMsgInfo(player);

               // Whether the entry is the main player is worked out for each entry and passed to
               // the chosen update call.
               bool isMainPlayer = CommonLogicData.IsMainPlayer(temp.m_nRoleID);
                // m_nListType chooses the target list. Values other than ChatMate and PlayMate
                // fall through the switch, so those entries are built and then discarded.
                switch ((FriendTempType)msg.m_nListType)
                {
                    case FriendTempType.ChatMate:
                        FriendData.UpdatChatMate(temp, isMainPlayer);
                        break;

                    case FriendTempType.PlayMate:
                        FriendData.UpdatePlayMate(temp, isMainPlayer);
                        break;
                }
            }
        }
    }

    void OnTempPlayerFail(GameMsgBase pMsg)
    {
        
    }

    void OnGetBlackListOnLineSuc(GameMsgBase pMsg)
    {
        GameMsg_S2C_GetBlackListOnlineInfoSuc msg = pMsg as GameMsg_S2C_GetBlackListOnlineInfoSuc;

        if (null != msg)
        {
            // As in the temporary-player handler, the loop runs m_Count times over msg.list, and
            // each entry is passed to UpdateBlackList.
            for (int i = 0; i < msg.m_Count; i++)
            {
                FriendMsgOnlineInfo info = msg.list[i];
                FriendInfo black = new FriendInfo();
                black.SetFriendMsgInfo(info);
                FriendData.UpdateBlackList(black);
            }
        }
    }

    void OnGetBlackListOnLineFail(GameMsgBase pMsg)
    {
         
    }

    void OnResultFriendNum(GameMsgBase msg)
    {
        GameMsg_S2C_ResultFriendNum res = msg as GameMsg_S2C_ResultFriendNum;
        if (null != res)
        {
            
            // The server's maximum replaces the stored friend cap outright, whatever its earlier
            // value.
            FriendData.m_nMaxFriendCount = res.m_nMaxNum;
        }
    }

    /// <summary>
    /// 获取补签金额结果
    /// </summary>
    void OnGetSignInVipReissue(GameMsgBase msg)
    {
        // The message contents are ignored. Receiving it only queues a Function-type mail entry
        // with the MailVipReissue constant.
        MsgBoxData.AddMsg(MsgBoxInfoType.Function, UIFlag.ui_mail, null, MsgBoxConst.Function_MailVipReissue);
    }

    /// <summary>
    /// 返回厄会人信息
    /// </summary>
    void OnGetReChargeInfo(GameMsgBase msg)
    {
        GameMsg_S2C_GetLongActingRechargeInfo recMsg = msg as GameMsg_S2C_GetLongActingRechargeInfo;

        if(null != recMsg)
        {
            // The whole message goes to ReChargeCumulationData, which reads the fields it needs.
            ReChargeCumulationData.SetReChargeInfo(recMsg);
        }
    }

    /// <summary>
    /// 广播厄会人信息
    /// </summary>,
    void OnGetReChargeUser(GameMsgBase msg)
    {
        GameMsg_S2C_GetLongActingRechargeBroadcast recMsg = msg as GameMsg_S2C_GetLongActingRechargeBroadcast;

        if(null != recMsg)
        {
            // As with the info message, the broadcast is handed over whole.
            ReChargeCumulationData.SetReChargeUsers(recMsg);
        }
    }

    /// <summary>
    /// 领取成功
    /// </summary>
    void OnGetReChargeAwardSuc(GameMsgBase msg)
    {
        // The message is not read. Each success message calls AddLevel exactly once.
        ReChargeCumulationData.AddLevel();
    }

    /// <summary>
    /// 某类型商品信息
    /// </summary>
    void OnGetGoodsResult(GameMsgBase msg)
    {
        GameMsg_S2C_MallGoodsInfo recMsg = msg as GameMsg_S2C_MallGoodsInfo;
        if (null != recMsg)
        {
			// Only goods of the recommend type are loaded here. Any other type, and any value at
			// or above cnt, is ignored.
			if (recMsg.nGoodType < (byte)MallGoodsType.cnt && recMsg.nGoodType == (byte)MallGoodsType.recommend)
            {
                MallGoodsData.Load(recMsg.aGoodMap);
            }
        }
    }

    /// <summary>
    /// 所有商品信息
    /// </summary>
    void OnGetAllGoodsResult(GameMsgBase msg)
    {
        GameMsg_S2C_AllMallGoodsInfo recMsg = msg as GameMsg_S2C_AllMallGoodsInfo;
        if(null != recMsg)
        {
            // LoadPart receives one part of the full goods data. hasRecMallData is reset after
            // every part, so it always matches IsGoodsLoaded as of the latest part.
            MallGoodsData.LoadPart(recMsg);
            hasRecMallData = MallGoodsData.IsGoodsLoaded;
        }
    }

    void OnMsgGetQuestList(GameMsgBase msg)
    {
        GameMsg_S2C_GetQuestList recMsg = msg as GameMsg_S2C_GetQuestList;
        if(recMsg != null)
        {
            // The level stays 0 when there is no main player or no role attributes, so the quest
            // list is still added, just with level 0.
            ushort playerLevel = 0;
            PlayerBase player = CommonLogicData.MainPlayer;
            if(null != player && null!=player.RoleAttr)
            {
                playerLevel = player.RoleAttr.Level;
            }
            QuestData.AddQuest(recMsg,playerLevel);
        }
    }

    void OnMsgGetQuestState(GameMsgBase msg)
    {
        GameMsg_S2C_GetQuestStateRes recMsg = msg as GameMsg_S2C_GetQuestStateRes;
        if (null != recMsg)
        {
            // Each state value is narrowed from ushort to byte. In C#'s default unchecked context
            // only the low 8 bits remain, so 256 would become 0.
            foreach (KeyValuePair<ushort, ushort> kvp in recMsg.m_QuestState)
            {
                QuestData.SetQuestState(kvp.Key, (byte)kvp.Value);
            }
        }
    }

    void OnAcceptQuestResult(GameMsgBase msg)
    {
        GameMsg_S2C_AcceptQuestResult recMsg = msg as GameMsg_S2C_AcceptQuestResult;
        if(null != recMsg)
        {
            ushort playerLevel = 0;
            PlayerBase player = CommonLogicData.MainPlayer;
            if (null != player && null != player.RoleAttr)
            {
                playerLevel = player.RoleAttr.Level;
            }
            QuestData.AddQuest(recMsg, playerLevel);
        }
    }

    void OnGetQuestRewardResult(GameMsgBase pmsgbase)
    {
        GameMsg_S2C_GetQuestRewardResult msg = pmsgbase as GameMsg_S2C_GetQuestRewardResult;
        if(null != msg)
        {
            // Only a result of 0 marks the quest FINISHED. Any other result leaves its state
            // unchanged.
            if(msg.m_nResult == 0)
            {
                QuestData.SetQuestState(msg.m_nQuestID, (byte)QuestState.FINISHED);
            }
        }


    }

    void OnFinishFirstRecharge(GameMsgBase msg)
    {
        GameMsg_S2C_FinishedFirstPayment recMsg = msg as GameMsg_S2C_FinishedFirstPayment;
        if(null != recMsg)
        {
            // The reward window gets the first-recharge type, gold coins from m_Money, the item
            // list and MBbind money from m_Mcoin. Its m_str is not set here and is used as the
            // entry label.
            RewardWndParam param = new RewardWndParam();
            param.m_type = RewardWndType.FirstRecharge;
            param.AddMoney(Money_Type.GoldCoin, (uint)recMsg.m_Money);
            param.SetReward<RewardItemElem>(recMsg.m_listRewards);
            param.AddMoney(Money_Type.MBbind, (uint)recMsg.m_Mcoin);
            MsgBoxData.AddMsg(MsgBoxInfoType.Message,UIFlag.ui_reward,param,param.m_str);
            // The reward entry is queued before the player flag is set. With no main player, only
            // an error is logged. RoleAttr itself is not null-checked.
            PlayerBase player = CommonLogicData.MainPlayer;
            if (null != player)
            {
                player.RoleAttr.HasFirstReCharge = true;
            }
            else
            {
                Debug.LogError("MainLogic OnFinishFirstRecharge, NewPlayer can not be null.");
            }
        }
    }

    void OnEnterMallRemaind(GameMsgBase msg)
    {
        GameMsg_S2C_EnterMallRes recMsg = msg as GameMsg_S2C_EnterMallRes;
        if(null != recMsg)
        {
            // The mall help text and title are kept in MallGoodsData, where each new message
            // replaces the previous values.
            MallGoodsData.m_strMallHelpContent = recMsg.m_strMallTip;
            MallGoodsData.m_strMallHelpTitle = recMsg.m_strMallTipTitle;
        }
    }

    void CompleteTeachGuideSuc(GameMsgBase msg)
    {
        // The message contents are ignored. The main player's CompleteTeachGuide flag is set, and
        // if there is no main player only an error is logged.
        PlayerBase player = CommonLogicData.MainPlayer;
        if (null != player)
        {
            player.RoleAttr.CompleteTeachGuide = true;
        }
        else
        {
            Debug.LogError("MainLogic CompleteTeachGuideSuc, NewPlayer can not be null.");
        }
    }

	/// <summary>
	/// 邀请者邀请当前玩家
	/// </summary>
	void OnInviteeNotice(GameMsgBase msg)
	{
		GameMsg_S2C_InviteeNotice recMsg = msg as GameMsg_S2C_InviteeNotice;
		if(null != recMsg)
		{
			// An invitation from a blacklisted inviter is never shown. Instead a decline is sent
			// back straight away.
			bool isInBlackList = FriendData.IsInBlackList(recMsg.m_nInviterId);
			if(!isInBlackList)
			{
				InviteeData data = new InviteeData();
				data.RoomType = recMsg.m_nRoomType;
                data.RoomID = recMsg.m_nRoomID;
                data.SongMode = (SongMode)recMsg.m_nSongMode;
				data.InviterName = recMsg.m_strInviterName;
				data.RoleId = recMsg.m_nInviterId;
				data.m_bIsVIP = recMsg.m_bIsVIP;
				data.m_nVIPLevel = recMsg.m_nVIPLevel;
                MsgBoxData.AddMsg(MsgBoxInfoType.Message, UIFlag.ui_invitee, data, recMsg.m_strInviterName);
			}
			else
			{
				// The automatic decline echoes the room type and room ID from the invitation, sets
				// m_bAccept to false and adds the phone OS value from CommonValue.
				GameMsg_C2S_InviteeResponse response = new GameMsg_C2S_InviteeResponse();
				response.m_nRoomType = recMsg.m_nRoomType;
				response.m_bAccept = false;
				response.m_nPhoneOS = (byte)CommonValue.PhoneOS;
				response.m_nRoomID = recMsg.m_nRoomID;
				NetworkMgr.SendMsg(response);
			}
		}
	}

	/// <summary>
	/// 邀请玩家失败
	/// </summary>
	void OnInviteeFail(GameMsgBase msg)
	{
		GameMsg_S2C_InviteeFail recMsg = msg as GameMsg_S2C_InviteeFail;
		if(null != recMsg)
		{
			// A failed invitation is shown only as an OK tips box with the resolved error text.
			TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(recMsg.m_strError));
		}
	}

    void OnGetHourlyBasisReward(GameMsgBase msg)
    {
        GameMsg_S2C_InTimeOnlineReward recMsg = msg as GameMsg_S2C_InTimeOnlineReward;
        if (null != recMsg)
        {
			RewardWndParam data = new RewardWndParam();
			data.m_type = RewardWndType.HourlyBasis;
			// The label is the reward time as two zero-padded fields joined by a colon, so hour 9
			// and minute 5 give "09:05". The same string names the queued entry.
			data.m_str = recMsg.m_nRewardHour.ToString("D2") + ":" + recMsg.m_nRewardMinute.ToString("D2");
			// The reward money is cast to uint before it is added as gold coins, alongside the
			// item list from the message.
			data.AddMoney(Money_Type.GoldCoin, (uint)recMsg.m_nRewardMoney);
			data.SetReward<RewardItemElem>(recMsg.m_RewardItemList);
			MsgBoxData.AddMsg(MsgBoxInfoType.Message, UIFlag.ui_reward, data, data.m_str);
        }
    }

}
