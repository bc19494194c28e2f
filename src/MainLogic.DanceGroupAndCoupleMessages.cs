/*
 * Handles server messages on the client for level-up rewards, dance group membership and couple
 * and wedding notices, as part of MainLogic. Each handler casts the incoming GameMsgBase to its
 * concrete message type, and most do nothing when that cast gives null. The handlers then update
 * static client stores such as MyDanceGroupData, CoupleData and LevelUpRewardData, and post chat
 * hints, tip boxes or queued message-box entries. Some notices are queued through
 * MsgBoxData.AddTipMsg with this component's gameObject and a method name, so that
 * ShowBeInvitedNotice, ShowSeparateNotic or ShowWeddingRemind later receive the TipInfo and
 * display it. Where a chat line needs a name from a store, the handler reads it before the entry
 * is removed or after it is added, so the order of calls matters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Network;
using UnityEngine;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Logic.LevelUp;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Logic.Chat;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Network.Couple;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Network.Wedding;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Couple;

public partial class MainLogic : NetMonoBehaviour 
{
    /// <summary>
    /// 角色升级获得奖励
    /// </summary>
    void OnGetLevelUpReward(GameMsgBase msg)
    {
        // The reward popup is suppressed in three cases: there is no current scene, the current
        // scene's object carries a StageScene component, or RoomData.HasInMatch is set. Each of
        // these returns before PUserLogic.OnLevelUp is reached, so the level-up hook is skipped as
        // well, not just the UI.
        StageScene _loading = null;
        if (CSceneBehaviour.Current != null)
        {
            _loading = CSceneBehaviour.Current.gameObject.GetComponent<StageScene>();

            if (_loading != null)
            {
                UnityEngine.Debug.Log("In Dance Scene ,Dont Show UI_RewardLevelUp - 1");
                return;
            }
        }
        else
        {
            UnityEngine.Debug.Log("In Dance Scene ,Dont Show UI_RewardLevelUp - 2");
            return;
        }

        if (PrideLor.Client.Logic.Room.RoomData.HasInMatch)
        {
            UnityEngine.Debug.Log("In Dance Scene ,Dont Show UI_RewardLevelUp - 3");
            return;
        }

        // A null main player is logged as an error and nothing further runs, including the
        // level-up hook.
        PlayerBase _newPlayer = CommonLogicData.MainPlayer;
        if (null == _newPlayer)
        {
            UnityEngine.Debug.LogError("MainLogic OnGetLevelUpReward, NewPlayer can not be null.");
            return;
        }
        
        // Messages of any other type are ignored silently after the scene and player checks have
        // passed.
        if (msg is GameMsg_S2C_LevelUpRewardInfo)
        {
            GameMsg_S2C_LevelUpRewardInfo _rsp = msg as GameMsg_S2C_LevelUpRewardInfo;

            // The popup is skipped only when every reward field is zero or empty and no function
            // unlock is pending. For example, a level with no money, coins or items but
            // FunUnLockID 5 still shows the popup.
            if (0 == _rsp.m_nCurMoney
                && 0 == _rsp.m_nCurBindMCoin
                && 0 == _rsp.m_CurRewardList.Count
                && 0 == _rsp.m_nCurVIPMoney
                && 0 == _rsp.m_nCurVIPBindMCoin
                && 0 == _rsp.m_CurVIPRewardList.Count
                && 0 == _newPlayer.RoleAttr.FunUnLockID)
            {
                // 没有奖励,不弹升级界面
            }
            else
            {
                // A fresh LevUpRewardParam replaces any earlier one on each reward message. The
                // reward lists are stored by reference, so the UI reads the same List objects the
                // message holds.
                LevelUpRewardData.m_RewardData = new LevUpRewardParam();
                LevelUpRewardData.m_RewardData.m_ThisLev = _rsp.m_nCurLevel;
                LevelUpRewardData.m_RewardData.m_ThisLevMoney = _rsp.m_nCurMoney;
                LevelUpRewardData.m_RewardData.m_ThisLevBindMCoin = _rsp.m_nCurBindMCoin;
                LevelUpRewardData.m_RewardData.m_ThisLevReward = _rsp.m_CurRewardList;

                LevelUpRewardData.m_RewardData.m_ThisLevVIPMoney = _rsp.m_nCurVIPMoney;
                LevelUpRewardData.m_RewardData.m_ThisLevVIPBindMCoin = _rsp.m_nCurVIPBindMCoin;
                LevelUpRewardData.m_RewardData.m_ThisLevVIPReward = _rsp.m_CurVIPRewardList;

                if (!LevelUpRewardData.m_IsLevUpEffectPlaying)
                {
                    // 如果升级特效正在播放,不现实升级界面
                    UIMgr.ShowUISync(UIFlag.ui_rewardlevup, null);
                }
            }

            // Runs for every LevelUpRewardInfo message that gets this far, whether or not the
            // popup was shown.
            PUserLogic.OnLevelUp(_rsp.m_nCurLevel);
        }
    }

        
    void CompleteProcGuideSuc(GameMsgBase msg)
    {
    }

    /// <summary>
    /// Only sets the main player's CompleteDanceAni flag; the message content is not read, and
    /// nothing happens when there is no main player.
    /// </summary>
    void CompleteDanceAni(GameMsgBase msg)
    {
        PlayerBase playerbase = CommonLogicData.MainPlayer;

        if (playerbase != null)
        {
            playerbase.RoleAttr.CompleteDanceAni = true;
        }
    }
    
    /// <summary>
    /// Builds a single OK box listing each simulated item as "(id,count,matune)*times". For
    /// example, item 1001 with count 2, matune 0 and an m_ItemCount entry of 3 gives "(1001,2,0)*3
    /// ". An empty list shows an empty box.
    /// </summary>
    void OnSimulateBoxItem(GameMsgBase msg)
    {
        GameMsg_S2C_SimulateBoxItem rsp = msg as GameMsg_S2C_SimulateBoxItem;
        if (null != rsp)
        {
            string strCotent = string.Empty;
            int nCount = rsp.m_ItemList.Count;
            for (int nIndex = 0; nIndex < nCount; ++nIndex)
            {
                RewardItemElem item = rsp.m_ItemList[nIndex];
                // m_ItemCount is indexed in parallel with m_ItemList, so it must have at least as
                // many entries as the item list.
                string strTips = "(" + item.m_nItemID.ToString() + "," + item.m_nCount.ToString() + "," + item.m_nMatune.ToString() + ")*"
                    + rsp.m_ItemCount[nIndex].ToString() + "  ";

                strCotent += strTips;
            }

            TipsBoxMgr.ShowOKTipsBox(strCotent, null);
        }
    }

    /// <summary>
    /// Loads the full group snapshot in this order: base info, then every member, then every
    /// pending applicant. The chat hint and the title that follow read the group name and the
    /// player's position from MyDanceGroupData, so they must come after these updates.
    /// </summary>
    void GetMyDanceGroup(GameMsgBase msg)
    {
        GameMsg_S2C_SendDanceGroupInfo rsp = msg as GameMsg_S2C_SendDanceGroupInfo;
        if (null != rsp)
        {
            MyDanceGroupData.UpdateGroupAllInfo(rsp.m_GroupInfo);

            List<DanceGroupMember> memberList = rsp.m_DanceGroupMemberList;
            int nMemberCount = memberList.Count;
            for (int nIndex = 0; nIndex < nMemberCount; ++nIndex)
            {
                MyDanceGroupData.UpdateMemberInfo(memberList[nIndex]);
            }

            List<ApplyMemberInfo> applyMemberList = rsp.m_ApplyMemberList;
            int nApplyCount = applyMemberList.Count;
            for (int nIndex = 0; nIndex < nApplyCount; ++nIndex)
            {
                MyDanceGroupData.UpdateApplyInfo(applyMemberList[nIndex]);
            }

            // Every position except Leader gets a chat line announcing entry into the group.
            if (MyDanceGroupData.m_MyPosition != (byte)PositionLev.Leader)
            {
                // Slot 0 of the tip parameters is left null and the group name goes in slot 1, the
                // same layout the other group tips in this file use.
                string[] param1 = { null, MyDanceGroupData.m_MyGroupInfo.m_strGroupName };
                string strContent =SystemTips.GetTipsContent("DanceGroup_EnterGroup", param1);

                ChatData.AddChatHint(ChatChannel.Guild, strContent);
            }

            // This is a direct cast, so MainPlayer must be a NewPlayer or null. Any other
            // PlayerBase subtype would throw here before the null check is reached.
            NewPlayer playerbase = (NewPlayer)CommonLogicData.MainPlayer;
            if (playerbase != null)
            {
                PlayerTitle _com = playerbase.RoleTitle;
                if (_com != null)
                {
                    // Badge and effect are narrowed to byte for the title display.
                    _com.SetDanceGroup(MyDanceGroupData.m_MyGroupInfo.m_strGroupName, MyDanceGroupData.m_MyPosition, (byte)MyDanceGroupData.m_MyGroupInfo.m_nBadge, (byte)MyDanceGroupData.m_MyGroupInfo.m_nEffect);
                }
                else
                {
                    Debug.LogError("MainLogic GetMyDanceGroup, RoleTitle can not be null.");
                }
            }
            else
            {
                Debug.LogError("MainLogic GetMyDanceGroup, NewPlayer can not be null.");
            }
        }
    }
   
    /// <summary>
    /// Stores only the group id; the full group data comes from GetMyDanceGroup.
    /// </summary>
    void EnterDanceGroup(GameMsgBase msg)
    {
        GameMsg_S2C_EnterDanceGroupSuccess rsp = msg as GameMsg_S2C_EnterDanceGroupSuccess;
        if (null != rsp)
        {
            MyDanceGroupData.m_MyGroupId = rsp.m_nGroupID;

            //招入成功,给任务系统广播个加帮消息
            Messenger<uint>.Broadcast("QuestAddDanceGroup", 0, MessengerMode.DONT_REQUIRE_LISTENER);
        }
    }

    void QuitDanceGroupRes(GameMsgBase msg)
    {
        GameMsg_S2C_ExitDanceGroupResult rsp = msg as GameMsg_S2C_ExitDanceGroupResult;
        if (null != rsp)
        {
            // Group data is cleared only on success; any other result leaves membership in place
            // and shows nothing.
            if (rsp.m_nResult == (byte)eExitDanceGroupRes.Succ)
            {
                // The group store and the BigMama store are cleared together, the same pair of
                // calls used when the player is kicked out or the group is dismissed.
                MyDanceGroupData.RemoveGroupInfo();
                DanceGroupBigMamaData.ClearBigMamaInfo();

                string strContent = SystemTips.GetTipsContent("DanceGroup_QuitAlready");
                ChatData.AddChatHint(ChatChannel.Guild, strContent);
            }
        }
    }

    /// <summary>
    /// The message fields are not read. The kick-out tip is built before RemoveGroupInfo because it
    /// reads the group name from m_MyGroupInfo, and reversing the order would read it after the
    /// group data is cleared.
    /// </summary>
    void DanceGroupKickOut(GameMsgBase msg)
    {
        string[] param1 = { null, MyDanceGroupData.m_MyGroupInfo.m_strGroupName };
        string strContent = SystemTips.GetTipsContent("DanceGroup_BeKickOut", param1);
        ChatData.AddChatHint(ChatChannel.Guild, strContent);

        MyDanceGroupData.RemoveGroupInfo();
        DanceGroupBigMamaData.ClearBigMamaInfo();
    }

    void DanceGroupRemoved(GameMsgBase msg)
    {
        // No stored name is needed for this tip, so the group data can be cleared first.
        MyDanceGroupData.RemoveGroupInfo();
        DanceGroupBigMamaData.ClearBigMamaInfo();

        string strContent = SystemTips.GetTipsContent("DanceGroup_BeDismissed");
        ChatData.AddChatHint(ChatChannel.Guild, strContent);
    }

    void UpdateMyDanceGroupInfo(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateDanceGroupBaseInfo rsp = msg as GameMsg_S2C_UpdateDanceGroupBaseInfo;
        if (null != rsp)
        {
            MyDanceGroupData.UpdateGroupDataInfo(rsp.m_MyGroupInfo);
        }
    }

    void UpdateDanceGroupAnnounce(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateDanceGroupAnnounce rsp = msg as GameMsg_S2C_UpdateDanceGroupAnnounce;
        if (null != rsp)
        {
            MyDanceGroupData.UpdateGroupAnnouncement(rsp.m_NewAnnounce);
        }
    }

    void UpdateDanceGroupProfile(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateDanceGroupProfile rsp = msg as GameMsg_S2C_UpdateDanceGroupProfile;
        if (null != rsp)
        {
            MyDanceGroupData.UpdateGroupProfile(rsp.m_NewProfile);
        }
    }

    /// <summary>
    /// The member is stored before the chat line is built, so GetMemberNameById can find the new
    /// member's name. Nothing happens at all while there is no main player.
    /// </summary>
    void AddMyDanceGroupMember(GameMsgBase msg)
    {
        GameMsg_S2C_AddDanceGroupMember rsp = msg as GameMsg_S2C_AddDanceGroupMember;
        if (null != rsp)
        {
            PlayerBase playerbase = CommonLogicData.MainPlayer;
            if (playerbase != null)
            {
                MyDanceGroupData.UpdateMemberInfo(rsp.m_MemberInfo);

                // The main player's own entry is stored but not announced. This announcement goes
                // to ChatChannel.Group, while joining, leaving and dismissal messages go to
                // ChatChannel.Guild.
                if (!CommonLogicData.IsMainPlayer(rsp.m_MemberInfo.m_nRoleId))
                {
                    string[] param1 = { null, MyDanceGroupData.GetMemberNameById(rsp.m_MemberInfo.m_nRoleId) };
                    string strContent = SystemTips.GetTipsContent("DanceGroup_MemberEnter", param1);

                    ChatData.AddChatHint(ChatChannel.Group, strContent);
                }
            }
        }
    }

    void UpdateMyDanceGroupMember(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateDanceGroupMember rsp = msg as GameMsg_S2C_UpdateDanceGroupMember;
        if (null != rsp)
        {
            PlayerBase playerbase = CommonLogicData.MainPlayer;
            if (playerbase != null)
            {
                // The member is updated only while a main player exists; otherwise the update is
                // dropped.
                MyDanceGroupData.UpdateMemberInfo(rsp.m_MemberInfo);
            }
            
        }
    }

    void RemoveMyDanceGroupMember(GameMsgBase msg)
    {
        GameMsg_S2C_RemoveDanceGroupMember rsp = msg as GameMsg_S2C_RemoveDanceGroupMember;
        if (null != rsp)
        {
            // A null list is skipped. Each listed role is announced unless it is the main player,
            // and every listed role, the main player included, is then removed.
            List<uint> list = rsp.m_nListRoleIDs;
            if (null != list)
            {
                for (int nIndex = 0; nIndex < list.Count; ++nIndex)
                {
                    if (!CommonLogicData.IsMainPlayer(list[nIndex]))
                    {
                        // The name is looked up before RemoveMemberInfo on the same id, because
                        // after removal the lookup would no longer find this member.
                        string[] param1 = { null, MyDanceGroupData.GetMemberNameById(list[nIndex]) };
                        string strContent = SystemTips.GetTipsContent("DanceGroup_MemberQuit", param1);

                        ChatData.AddChatHint(ChatChannel.Group, strContent);
                    }

                    MyDanceGroupData.RemoveMemberInfo(list[nIndex]);
                }
            }
        }
    }

    void UpdateApplyMember(GameMsgBase msg)
    {
        GameMsg_S2C_NotifyRequestEnterDanceGroup rsp = msg as GameMsg_S2C_NotifyRequestEnterDanceGroup;
        if (null != rsp)
        {
            MyDanceGroupData.UpdateApplyInfo(rsp.m_ApplyInfo);
        }
    }

    void RemoveApplyMember(GameMsgBase msg)
    {
        GameMsg_S2C_NotifyRemoveRequestEnter rsp = msg as GameMsg_S2C_NotifyRemoveRequestEnter;
        if (null != rsp)
        {
            MyDanceGroupData.RemoveApplyInfo(rsp.m_nRoleID);
        }
    }

    void DanceGroupUpgrade(GameMsgBase msg)
    {
        GameMsg_S2C_RequestUpgradeGroupResult rsp = msg as GameMsg_S2C_RequestUpgradeGroupResult;
        if (null != rsp)
        {
            // A result of 0 applies the new level and resource caps; any other result is ignored
            // without feedback.
            if (rsp.m_nResult == 0)
            {
                MyDanceGroupData.UpgradeGroupLevel(rsp.m_nCurLevel, rsp.m_nNewMaxResA, rsp.m_nNewMaxResB, rsp.m_nNewMaxResC);
            }
        }
    }

    void OnChangeNameRes(GameMsgBase msg)
    {
        GameMsg_S2C_RequestChangeDanceGroupNameResult rsp = msg as GameMsg_S2C_RequestChangeDanceGroupNameResult;
        if ( null != rsp )
        {
            // The new name is applied only when the result is 0; other results are ignored.
            if (rsp.m_nResult == 0)
            {
                MyDanceGroupData.ChangeGroupName(rsp.m_strNewName);
            }
        }
    }

    /// <summary>
    /// The error code is mapped to the enum. Only three failure values show an OK box; every other
    /// value, success included, shows nothing. A null message is logged as an error, unlike most
    /// handlers here, which ignore it silently.
    /// </summary>
    void OnInviteDanceGroupMemberResult(GameMsgBase msg)
    {
        GameMsg_S2C_InviteDanceGroupMemberResult rsp = msg as GameMsg_S2C_InviteDanceGroupMemberResult;
        if (rsp != null)
        {
            EInviteDanceGroupMemberResult result = (EInviteDanceGroupMemberResult)rsp.m_nError;
            switch (result)
            {
                case EInviteDanceGroupMemberResult.EInviteDanceGroupMemberResult_InviteeHasGroup:
                    {
                        string content = SystemTips.GetTipsContent("DanceGroup_InviteMemberResult_InviteeHasGroup");
                        TipsBoxMgr.ShowOKTipsBox(content);
                    }
                    break;
                case EInviteDanceGroupMemberResult.EInviteDanceGroupMemberResult_MaxCount:
                    {
                        string content = SystemTips.GetTipsContent("DanceGroup_InviteMemberResult_MaxCount");
                        TipsBoxMgr.ShowOKTipsBox(content);
                    }
                    break;
                case EInviteDanceGroupMemberResult.EInviteDanceGroupMemberResult_InCD:
                    {
                        string content = SystemTips.GetTipsContent("DanceGroup_InviteMemberResult_InCD");
                        TipsBoxMgr.ShowOKTipsBox(content);
                    }
                    break;
                default:
                    break;
            }
        }
        else
        {
            Debug.LogError("GameMsg_S2C_InviteDanceGroupMemberResult can't be null !");
        }
    }

    void OnBeInvitedAsDanceGroupMember(GameMsgBase msg)
    {
        GameMsg_S2C_BeInvitedAsDanceGroupMember rsp = msg as GameMsg_S2C_BeInvitedAsDanceGroupMember;
        if (rsp != null)
        {
            // paramYes carries the inviter name, group name and group id as three strings.
            // ShowBeInvitedNotice checks for exactly three entries and parses index 2 back to a
            // uint.
            TipInfo tip = new TipInfo();
            tip.tips = string.Empty;
            tip.type = TipMsgType.DanceGroupInvitationAlert;
            string[] param = { rsp.m_InviterName, rsp.m_DanceGroupName, rsp.m_DanceGroupId.ToString() };
            tip.paramYes = param;
            // The same tip text is built again when the notice is opened; here it serves as the
            // message-box entry's label.
            string[] param1 = { string.Empty, param[0], param[1] };
            string content = SystemTips.GetTipsContent("DanceGroup_BeInvitedContent", param1);

            // ShowBeInvitedNotice is passed by name along with this component's gameObject, so
            // renaming that method without updating this string would break the link.
            MsgBoxData.AddTipMsg(MsgBoxInfoType.Message, content, tip, gameObject, "ShowBeInvitedNotice");
        }
        else
        {
            Debug.LogError("GameMsg_S2C_BeInvitedAsDanceGroupMember can't be null !");
        }
    }

    void ShowBeInvitedNotice(object wndData)
    {
        // A direct cast, so wndData must be a TipInfo or null. Null is skipped, but any other type
        // would throw.
        TipInfo tip = (TipInfo)wndData;
        if (tip != null)
        {
            string[] param = (string[])((TipInfo)wndData).paramYes;
            // Any array length other than 3 shows no box at all.
            if (param.Length == 3)
            {
                string[] param1 = { string.Empty, param[0], param[1] };
                string content = SystemTips.GetTipsContent("DanceGroup_BeInvitedContent", param1);

                TipsBoxMgr.ShowYesNoTipsBox(content, SystemTips.GetTipsContent("DanceGroup_AcceptInvitationText"),
                    delegate
                    {
                        // Parsing happens inside the accept callback. A malformed id is logged as
                        // an exception and no accept message is sent.
                        try
                        {
                            NetworkMgr.SendMsg(new GameMsg_C2S_AcceptDanceGroupMemberInvitation()
                                {
                                    m_DanceGroupId = uint.Parse(param[2]),
                                    m_InviterName = param[0]
                                });
                        }
                        catch (System.Exception ex)
                        {
                            UnityEngine.Debug.LogException(ex);
                        }

                        return;
                    }, delegate
                    {
                        return; ;
                    });
            }
        }
    }

        
    /// <summary>
    /// Follows the same pattern as the invite result: three failure codes show an OK box, other
    /// codes show nothing, and a null message is logged.
    /// </summary>
    void OnAcceptDanceGroupMemberInvitationResult(GameMsgBase msg)
    {
        GameMsg_S2C_AcceptDanceGroupMemberInvitationResult rsp = msg as GameMsg_S2C_AcceptDanceGroupMemberInvitationResult;
        if (rsp != null)
        {
            EAcceptDanceGroupMemberResult result = (EAcceptDanceGroupMemberResult)rsp.m_nError;
            switch (result)
            {
                case EAcceptDanceGroupMemberResult.EAcceptDanceGroupMemberResult_GroupNotExist:
                    {
                        string content = SystemTips.GetTipsContent("DanceGruop_AcceptInvitationResult_GroupNotExist");
                        TipsBoxMgr.ShowOKTipsBox(content);
                    }
                    break;
                case EAcceptDanceGroupMemberResult.EAcceptDanceGroupMemberResult_MaxCount:
                    {
                        string content = SystemTips.GetTipsContent("DanceGroup_AcceptInvitationResult_MaxCount");
                        TipsBoxMgr.ShowOKTipsBox(content);
                    }
                    break;
                case EAcceptDanceGroupMemberResult.EAcceptDanceGroupMemberResult_HasGroup:
                    {
                        string content = SystemTips.GetTipsContent("DanceGroup_AcceptInvitationResult_HasGroup");
                        TipsBoxMgr.ShowOKTipsBox(content);
                    }
                    break;
                default:
                    break;
            }
        }
        else
        {
            Debug.LogError("GameMsg_S2C_AcceptDanceGroupMemberInvitationResult can't be null !");
        }
    }
    
    /// <summary>
    /// Applications from blacklisted roles never reach the UI and are refused automatically. Other
    /// applications are queued as a couple_accept message with m_IsResult false, marking them as an
    /// incoming request rather than a reply.
    /// </summary>
    void OnGetCoupleApply(GameMsgBase msg)
    {
        GameMsg_S2C_GetCoupleApply rsp = msg as GameMsg_S2C_GetCoupleApply;
        if (null != rsp)
        {
            bool isInBlackList = FriendData.IsInBlackList(rsp.m_RoleId);
            if (!isInBlackList)
            {
                CoupleApplyResData resData = new CoupleApplyResData();
                resData.m_IsResult = false;
                resData.m_RoleId = rsp.m_RoleId;
                resData.m_RoleName = rsp.m_RoleName;
                MsgBoxData.AddMsg(MsgBoxInfoType.Message, UIFlag.ui_couple_accept, resData, resData.m_RoleName);
            }
            else
            {
                StartCoroutine(RefuseCoupleApply(rsp));
            }
        }
    }

    /// <summary>
    /// Waits three seconds before sending the refusal, using the reason returned by
    /// GetRefuseReason(1). The coroutine keeps the apply message alive until it runs.
    /// </summary>
    IEnumerator RefuseCoupleApply(GameMsg_S2C_GetCoupleApply applyInfo)
    {
        yield return new WaitForSeconds(3);
        NetworkMgr.SendMsg(new GameMsg_C2S_RefuseCoupleApply()
            {
                m_RoleId = applyInfo.m_RoleId,
                m_Reason = CoupleData.GetRefuseReason(1)
            });
    }

    void OnGetCoupleReply(GameMsgBase msg)
    {
        GameMsg_S2C_GetCoupleReply rsp = msg as GameMsg_S2C_GetCoupleReply;
        if (null != rsp)
        {
            // Couple data is recorded only on agreement; a refusal leaves the existing couple
            // state untouched.
            if (rsp.m_Agree)
            {
                CoupleInfo _info = new CoupleInfo();
                _info.m_CoupleRoleId = rsp.m_RoleId;
                _info.m_CoupleName = rsp.m_RoleName;
                _info.m_CoupleDate = rsp.m_CoupleDate;
                _info.m_nSmallRoleId = rsp.m_nSmallRoleId;
                CoupleData.BeCouple(_info, rsp.m_PairId);
            }

            // The reply box is queued for both outcomes, with m_IsResult true so the same
            // couple_accept UI shows it as an answer carrying the agree flag and reason.
            CoupleApplyResData resData = new CoupleApplyResData();
            resData.m_IsResult = true;
            resData.m_RoleId = rsp.m_RoleId;
            resData.m_RoleName = rsp.m_RoleName;
            resData.m_IsAgree = rsp.m_Agree;
            resData.m_Reason = rsp.m_Reason;
            MsgBoxData.AddMsg(MsgBoxInfoType.Message, UIFlag.ui_couple_accept, resData, resData.m_RoleName);
        }
    }

    /// <summary>
    /// The married flag and the partner's name are read before BeSeparate runs, so the divorce or
    /// separation text still contains the old partner.
    /// </summary>
    void NotifyBeSeparated(GameMsgBase msg)
    {
        string content = string.Empty;
        string title = string.Empty;
        if (CoupleData.m_MyCoupleInfo.m_HasMarried)
        {
            title = SystemTips.GetTipsContent("Couple_DivorceNoticTitle");
            content = SystemTips.GetTipsContent("Couple_DivorceNotic", new string[] { string.Empty, CoupleData.m_MyCoupleInfo.m_CoupleName });
        }
        else
        {
            title = SystemTips.GetTipsContent("Couple_SeparateNoticTitle");
            content = SystemTips.GetTipsContent("Couple_SeparateNotic", new string[] { string.Empty, CoupleData.m_MyCoupleInfo.m_CoupleName });
        }

        TipInfo _tip = new TipInfo();
        _tip.tips = content;
        _tip.type = TipMsgType.SelfWeddingAlert;
        MsgBoxData.AddTipMsg(MsgBoxInfoType.Message, title, _tip, gameObject, "ShowSeparateNotic");

        // The separation is applied as soon as the notice is queued, not when the player opens it.
        CoupleData.BeSeparate();
    }

    /// <summary>
    /// Shows the text stored in the TipInfo in an OK box; wndData must be a TipInfo.
    /// </summary>
    void ShowSeparateNotic(object wndData)
    {
        string content = ((TipInfo)wndData).tips;
        TipsBoxMgr.ShowOKTipsBox(content);
    }

    void RefreshCoupleIntimacy(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateCoupleIntimacy rsp = msg as GameMsg_S2C_UpdateCoupleIntimacy;
        if (null != rsp)
        {
            CoupleData.UpdateIntimacy(rsp.m_NewIntimacy);
        }
    }

    void RefreshCoupleTitle(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateCoupleTitle rsp = msg as GameMsg_S2C_UpdateCoupleTitle;
        if (null != rsp)
        {
            CoupleData.UpdateCoupleTitle(rsp.m_NewTitle, rsp.m_NewIntimacy);
        }
    }

    void RefreshCoupleName(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateCoupleName rsp = msg as GameMsg_S2C_UpdateCoupleName;
        if (null != rsp)
        {
            CoupleData.UpdateCoupleName(rsp.m_NewName);
        }
    }

    void UpdateCoupleLoveDeclaration(GameMsgBase msg)
    {

    }

    void PerpareWeddingRemind(GameMsgBase msg)
    {
        GameMsg_S2C_NotifyWeddingPerpare rsp = msg as GameMsg_S2C_NotifyWeddingPerpare;
        if (null != rsp)
        {
            string content = string.Empty;
            string title = string.Empty;
            // A time of 0 selects the wedding-end reminder. Any other value is treated as seconds
            // since 1970 and printed as a date. For example, a room id of 7 is formatted with D3
            // as "007".
            if (rsp.m_Time == 0)
            {
                content = SystemTips.GetTipsContent("Couple_WeddingEndRemind");
                title = SystemTips.GetTipsContent("Couple_WeddingPerpareRemind");
            }
            else
            {
                string date = CommonFunc.GetDateTimeByInt32From1970((int)rsp.m_Time).ToString("yyyy-MM-dd");
                content = SystemTips.GetTipsContent("Couple_Perare", 
                    new string[] { string.Empty, date, rsp.m_strLineName, rsp.m_RoomId.ToString("D3") });
                // The title is the same in both branches; only the content differs.
                title = SystemTips.GetTipsContent("Couple_WeddingPerpareRemind");
            }

            TipInfo _tip = new TipInfo();
            _tip.tips = content;
            _tip.type = TipMsgType.SelfWeddingAlert;
            MsgBoxData.AddTipMsg(MsgBoxInfoType.Message, title, _tip, gameObject, "ShowWeddingRemind");
        }
    }

    /// <summary>
    /// Works the same way as ShowSeparateNotic: it shows the queued TipInfo text in an OK box.
    /// </summary>
    void ShowWeddingRemind(object wndData)
    {
        string content = ((TipInfo)wndData).tips;
        TipsBoxMgr.ShowOKTipsBox(content);
    }
}
