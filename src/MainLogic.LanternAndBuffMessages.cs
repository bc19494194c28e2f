/*
 * Handles incoming server messages for friend search, renaming, recharge rewards, map location,
 * buffs, the lantern mode and item cool-downs. Each handler casts the incoming GameMsgBase to the
 * type it expects with `as` and does nothing when the cast fails. Most handlers copy fields into
 * static holders such as FriendData, ChargeData, LanternData, RoomData, PlayerBuffData and
 * CoolDownData, or queue a window through MsgBoxData. Some start a chain: enabling recharge
 * rewards may send a rules request whose reply OnRechargeRewardsRulesSuc handles, and entering a
 * lantern stage runs the LanternToMatch coroutine on the shared MainCoroutine.
 * LanternData.m_TempParam is shared state that the story handlers pass to a window and then set to
 * null.
 */
using System;

using System.Collections;

using System.Collections.Generic;


using UnityEngine;

using PrideLor.Client.Common;

using PrideLor.Client.Network;


using PrideLor.Client.Network.Player;

using PrideLor.Client.Logic.Loading;

using PrideLor.Client.Logic.MsgBox;



using PrideLor.Client.Logic.Scene;

using PrideLor.Client.Logic;

using PrideLor.Client.Logic.MediaPlayer;

using PrideLor.Client.Logic.Chat;

using PrideLor.Client.Logic.Room;

using PrideLor.Client.Data.Tips;


using PrideLor.Client.Loader;

using PrideLor.Client.Data;

using PrideLor.Client.Logic.Tips;

using PrideLor.Client.Logic.Friend;

using PrideLor.Client.Network.Friend;

using PrideLor.Client.Network.Room;

using PrideLor.Client.Network.Charge;


using PrideLor.Client.Network.Activity;



using PrideLor.Client.Logic.Reward;








using PrideLor.Client.Logic.Lantern;

using PrideLor.Client.Network.Lantern;

using PrideLor.Client.Network.Item;

using PrideLor.Client.Logic.Charge;

using PrideLor.Client.Logic.PlayerBuff;

using PrideLor.Client.Logic.CoolDownData;



public partial class MainLogic : NetMonoBehaviour

{

    #region	Friend



    /// <summary>
    /// Replaces the first-level search result and the second-level dictionary in FriendData with
    /// the message's references; nothing is merged with earlier search results.
    /// </summary>
    void OnGetFindPlayer(GameMsgBase msg)

    {

        GameMsg_S2C_FindPlayer _msg = msg as GameMsg_S2C_FindPlayer;

        if(null != _msg)

        {

            FriendData.m_SearchFirst = _msg.m_SearchFirst;

            FriendData.m_DicSearchSecondLevel = _msg.m_DicSearchSecondLevel;

        }

    }



    void OnChangeName(GameMsgBase msg)

    {

        GameMsg_S2C_ChangeRoleName _msg = msg as GameMsg_S2C_ChangeRoleName;

        // Only a Success result propagates the new name to the amusement and wedding data.
        if(null != _msg && _msg.m_nRes == (int)ChangeRoleNameResault.Success)

        {

            PrideLor.Client.Logic.Amusement.AmusementData.OnChangeName(_msg);

            PrideLor.Client.Logic.Wedding.MyWeddingRoomData.OnChangeName(_msg);

        }

    }



    #endregion



    #region Reward



    /// <summary>
    /// Chooses between three recharge paths. With rewards open and no rules held yet
    /// (ChargeData.InitRewardRuleFlag false), it sends a rules request. With rewards open and rules
    /// held, it opens ui_recharge directly with the stored list. With rewards closed, it falls back
    /// to RequestRecharge.
    /// </summary>
    void OnRechargeRewardEnableSuc(GameMsgBase bMsg)

    {

        GameMsg_S2C_RechargeRewardsEnableSuc _msg = bMsg as GameMsg_S2C_RechargeRewardsEnableSuc;

        if (_msg != null)

        {

            if (_msg.m_bRewardOpenFlag)

            {

                if (!ChargeData.InitRewardRuleFlag)

                {

                    var msgSend = new GameMsg_C2S_GetRechargeRewardsRules();

                    NetworkMgr.SendMsg(msgSend);

                    // The wait is keyed on the same reply type that OnRechargeRewardsRulesSuc
                    // handles; that handler stores the rules and opens the window.
                    MsgWaitMgr.StartWaiting(GameMsgType.S2C_GetRechargeRewardsRulesSuc);

                }

                else

                {

                    UIMgr.ShowUISync(UIFlag.ui_recharge, ChargeData.ChargeRewardRuleList);

                }

            }

            else

            {

                RequestRecharge();

            }

        }

    }



    /// <summary>
    /// Stores the rule list through ChargeData, then opens the same recharge window as the cached
    /// branch of OnRechargeRewardEnableSuc, passing the list just stored.
    /// </summary>
    void OnRechargeRewardsRulesSuc(GameMsgBase bMsg)

    {

        GameMsg_S2C_GetRechargeRewardsRulesSuc _msg = bMsg as GameMsg_S2C_GetRechargeRewardsRulesSuc;

        if(null != _msg)

        {

            ChargeData.SerializeChargeRewardRules(_msg.m_RuleList);

            UIMgr.ShowUISync(PrideLor.Client.Common.UIFlag.ui_recharge, ChargeData.ChargeRewardRuleList);

        }

    }



    /// <summary>
    /// Parses a location string of the form "x#y" and reports it to the server. For example,
    /// "12.5#-3.25" splits into two parts, giving X 12.5 and Y -3.25. A null or empty string
    /// returns silently. A string with any other number of parts, such as "1#2#3", logs an error
    /// and sends nothing. The method is static, so it needs no MainLogic instance.
    /// </summary>
    public static void OnUpdateLocation(string location)

    {

        if (string.IsNullOrEmpty(location))

        {

            return;

        }



        var _msg = new GameMsg_C2S_UpdateLBSPositon();

        string split = "#";

        // split[0] is the '#' character, so the char overload of Split is used and empty parts are
        // kept; "#5" still yields two parts.
        var sVal = location.Split(split[0]);

        

        if (sVal.Length != 2)

        {

            Debug.LogError("LBS get ownPlayer map position error");

            return;

        }



        // Both values are initialised so they are definitely assigned after the try block. Every
        // failure path returns first, so these zeros are never sent.
        float newX = 0.0f;

        float newY = 0.0f;

        try

        {

            // float.Parse uses the invariant culture, so a dot is the decimal separator whatever
            // the device locale.
            newX = float.Parse(sVal[0], System.Globalization.CultureInfo.InvariantCulture);

            newY = float.Parse(sVal[1], System.Globalization.CultureInfo.InvariantCulture);

        }

        catch(Exception)

        {

            Debug.LogError("LBS get ownPlayer map position error");

            return;

        }



        // The same values go into the outgoing message and into FriendData's own-position record.
        // The local copy is updated before the send.
        _msg.m_fX = newX;

        _msg.m_fY = newY;

        FriendData.m_OwnPlayerPostion.x = _msg.m_fX;

        FriendData.m_OwnPlayerPostion.y = _msg.m_fY;

        NetworkMgr.SendMsg(_msg);

    }



    /// <summary>
    /// Uses Unity's Android bridge to get the current activity from com.unity3d.player.UnityPlayer
    /// and call its Java method getJingwei. The string it returns is passed back unparsed. The
    /// using blocks dispose both Java references once the call returns.
    /// </summary>
    public static string GetMainPlayerPosition()

    {

        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))

        {

            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))

            {

                var loc = jo.Call<string>("getJingwei");

                return loc;

            }

        }

    }



    /// <summary>
    /// Replaces the nearby-player list reference with the one from the message.
    /// </summary>
    void OnGetNearbyPlayers(GameMsgBase msg)

    {

        GameMsg_S2C_NearbyPlayers _msg = msg as GameMsg_S2C_NearbyPlayers;

        if(null != _msg)

        {

            FriendData.m_nearbyPlayerList = _msg.m_NearbyPlayers;

        }

    }



    /// <summary>
    /// The flag is stored inverted. When the first-payment rewards are open, HasFirstReCharge
    /// becomes false; when they are closed, it becomes true. Without a main player the message has
    /// no effect.
    /// </summary>
    void OnFirstPaymentStateChange(GameMsgBase bMsg)

    {

        GameMsg_S2C_FirstPaymentStateChange _msg = bMsg as GameMsg_S2C_FirstPaymentStateChange;

        if(null != _msg)

        {

            PlayerBase player = CommonLogicData.MainPlayer;

            if (player != null)

            {

                player.RoleAttr.HasFirstReCharge = !_msg.m_bFirstPaymentRewardsIsOpen;

            }

        }

    }



    /// <summary>
    /// Serializes the first-charge rules. Then it clears the old rewards list in place before
    /// pointing the field at the message's list. Any other holder of the old list object sees it
    /// emptied.
    /// </summary>
    void OnGetFirstRechargeRewards(GameMsgBase bMsg)

    {

        GameMsg_S2C_GetFirstPaymentRewardsRes _msg = bMsg as GameMsg_S2C_GetFirstPaymentRewardsRes;

        if (null != _msg)

        {

            ChargeData.SerializeFirstChargeRewardRules(_msg.m_RuleList);

            ChargeData.FirstChargeRewardsList.Clear();

            ChargeData.FirstChargeRewardsList = _msg.m_listRewards;

        }

    }

    #endregion



    #region Buff

    /// <summary>
    /// Hands the complete buff list to PlayerBuffData for serialization.
    /// </summary>
    void OnGetAllBuff(GameMsgBase msg)

    {

        GameMsg_S2C_GetAllBuff _msg = msg as GameMsg_S2C_GetAllBuff;

        if (_msg != null)

        {

            PlayerBuffData.SerializeBuffData(_msg.m_ListBuffData);

        }

    }



    /// <summary>
    /// The gene entry is removed only when the error string is null or empty. Any error text leaves
    /// the buff data unchanged.
    /// </summary>
    void OnUnApplyBuff(GameMsgBase msg)

    {

        GameMsg_S2C_UnApplyBuff _msg = msg as GameMsg_S2C_UnApplyBuff;

        if (_msg != null)

        {

            if (String.IsNullOrEmpty(_msg.m_strError))

            {

                PlayerBuffData.RemoveGeneId(_msg.m_GeneId);

            }

        }

    }

    #endregion



    #region lantern

    /// <summary>
    /// Marks the star reward at the given index in LanternData. It then builds a reward window with
    /// the gold-coin amount converted to uint, the item list and animation enabled. The window is
    /// queued through MsgBoxData rather than shown at once.
    /// </summary>
    private void OnGetStarRewardSuc(GameMsgBase msg)

    {

        GameMsg_S2C_GetStarRewardSuc _msg = msg as GameMsg_S2C_GetStarRewardSuc;

        if(_msg != null)

        {

            LanternData.GetLanternStarRewardByIndex(_msg.m_RewardIndex);

            RewardWndParam rewardParam = new RewardWndParam();

            rewardParam.m_type = RewardWndType.LanternStarRewardGained;

            rewardParam.m_PlayAni = true;

            rewardParam.AddMoney(Money_Type.GoldCoin, (uint)_msg.m_Money);

            rewardParam.SetReward<RewardItemElem>(_msg.m_RewardList);

            MsgBoxData.AddMsg(MsgBoxInfoType.Message, UIFlag.ui_reward, rewardParam, rewardParam.m_str);

        }

    }



    /// <summary>
    /// Works like the star-reward handler, but first stores the remaining star dust and uses the
    /// star-dust reward window type.
    /// </summary>
    private void OnRubLanternRewardSuc(GameMsgBase msg)

    {

        GameMsg_S2C_RubLanternSuc _msg = msg as GameMsg_S2C_RubLanternSuc;

        if(_msg != null)

        {

            LanternData.m_StarDustCount = _msg.m_StarDustRemain;

            RewardWndParam rewardParam = new RewardWndParam();

            rewardParam.m_type = RewardWndType.LanternStarDustReward;

            rewardParam.m_PlayAni = true;

            rewardParam.AddMoney(Money_Type.GoldCoin, (uint)_msg.m_Money);

            rewardParam.SetReward<RewardItemElem>(_msg.m_RewardList);

            MsgBoxData.AddMsg(MsgBoxInfoType.Message, UIFlag.ui_reward, rewardParam, rewardParam.m_str);

        }

    }



    /// <summary>
    /// Overwrites both the current crystal count and the VIP crystal-trade count with the server's
    /// values.
    /// </summary>
    private void OnBuyCrystalSuc(GameMsgBase msg)

    {

        GameMsg_S2C_BuyCrystalSuc _msg = msg as GameMsg_S2C_BuyCrystalSuc;

        if(_msg != null)

        {

            LanternData.m_CurCrystalCount = _msg.m_CurCrystal;

            LanternData.m_CrystalTradeVipCurCount = _msg.m_CrystalTradeVipCurCount;

        }

    }



    /// <summary>
    /// Writes the crystal count both to LanternData and, when in a room with lantern info, to the
    /// room's own player entry, so both views agree. The countdown is kept only in LanternData.
    /// </summary>
    private void OnCrystalRecover(GameMsgBase msg)

    {

        GameMsg_S2C_CrystalRecover _msg = msg as GameMsg_S2C_CrystalRecover;

        if(_msg != null)

        {

            LanternData.m_CurCrystalCount = _msg.m_CurCrystal;

            LanternData.m_CrystalCountdown = _msg.m_Countdown;

            if(RoomData.Me!=null && RoomData.Me.m_LanternInfo !=null)

            {

                RoomData.Me.m_LanternInfo.m_nCurCrystalCount = _msg.m_CurCrystal;

            }

        }

    }



    /// <summary>
    /// Stores the zone info, even when it is null. In main-plot mode, when this zone is the
    /// player's best zone, it walks the stage list. Each active stage overwrites m_MyBestStage, so
    /// the last active stage in list order wins. For example, stages [1 active, 2 active, 3
    /// inactive] give a best stage of 2.
    /// </summary>
    private void OnGetInstanceZoneInfo(GameMsgBase msg)

    {

        GameMsg_S2C_SendInstanceZoneInfo _msg = msg as GameMsg_S2C_SendInstanceZoneInfo;

        if(_msg != null)

        {

            LanternData.m_CurZoneInfo = _msg.m_ZoneInfo;

            if(_msg.m_ZoneInfo != null)

            {

                List<LanternZoneStageBriefInfo> stageInfoList = _msg.m_ZoneInfo.m_StageList;

                for (int index = 0; index < stageInfoList.Count; ++index )

                {

                    LanternZoneStageBriefInfo stageBriefInfo = stageInfoList[index];

                    if(LanternData.m_IsChooseMainPlot &&

                        LanternData.m_MyBestZone == _msg.m_ZoneInfo.m_ZoneIndex &&

                        stageBriefInfo.m_IsActived)

                    {

                        LanternData.m_MyBestStage = stageBriefInfo.m_StageIndex;

                    }

                }

            }

        }

    }



    /// <summary>
    /// Replaces the current stage info reference with the message's.
    /// </summary>
    private void OnGetZoneStageInfo(GameMsgBase msg)

    {

        GameMsg_S2C_SendZoneStageInfo _msg = msg as GameMsg_S2C_SendZoneStageInfo;

        if (_msg != null)

        {

            LanternData.m_CurStageInfo = _msg.m_StageInfo;

        }

    }



    /// <summary>
    /// Updates crystal and star-dust counts, then prepares the room from the message's room info
    /// with false as the first argument (OnApplyLanternMatch passes true). The stage bytes go both
    /// to PrepareRoom and to the LanternToMatch coroutine.
    /// </summary>
    private void OnEnterStageSuc(GameMsgBase msg)

    {

        GameMsg_S2C_EnterStageSuc _msg = msg as GameMsg_S2C_EnterStageSuc;

        if(_msg != null)

        {

            LanternData.m_CurCrystalCount = _msg.m_CurCrystalCount;

            LanternData.m_StarDustCount = _msg.m_StarDustCount;

            RoomData.PrepareRoom(false, _msg.m_RoomInfo.m_SceneID, _msg.m_RoomInfo.m_SongID,

                (SongMode)_msg.m_RoomInfo.m_Mode, (SongLevel)_msg.m_RoomInfo.m_Level, _msg.m_strCheckKey, _msg.m_szStage);

            // The coroutine runs on MainCoroutine.mainCoroutine, not on this component.
            MainCoroutine.mainCoroutine.StartCoroutine(LanternToMatch(_msg.m_szStage));

        }

    }



    private void OnLanternStageEnd(GameMsgBase msg)

    {

        GameMsg_S2C_LanternStageEnd _msg = msg as GameMsg_S2C_LanternStageEnd;

        if(_msg != null)

        {

            LanternData.SerializeStageEndData(_msg);

        }

    }



    /// <summary>
    /// Invitations from players on the blacklist are dropped without notice. All others are copied
    /// into a LanternInviteData and queued as a ui_lanterninvite message, with the inviter's name
    /// as its text.
    /// </summary>
    private void OnGetLanternRequest(GameMsgBase msg)

    {

        GameMsg_S2C_GetLanternRequest _msg = msg as GameMsg_S2C_GetLanternRequest;

        if(_msg != null)

        {

            bool isInBlacklist = FriendData.IsInBlackList(_msg.m_InviterId);

            if (!isInBlacklist)

            {

                LanternInviteData data = new LanternInviteData();

                data.m_ZoneName = _msg.m_ZoneName;

                data.m_IsMainStage = _msg.m_IsMainStage;

                data.m_ZoneIndex = _msg.m_ZoneIndex;

                data.m_StageIndex = _msg.m_StageIndex;

                data.m_FriendId = _msg.m_InviterId;

                data.m_FriendName = _msg.m_InviterName;

                data.m_IsVIP = _msg.m_IsVIP;

                data.m_VIPLevel = _msg.m_VIPLevel;

                MsgBoxData.AddMsg(MsgBoxInfoType.Message, UIFlag.ui_lanterninvite, data, _msg.m_InviterName);

            }

        }

    }



    /// <summary>
    /// Turns the error key into tip text through SystemTips and shows an OK box with no callback.
    /// </summary>
    private void OnAnswerLanternRequestFail(GameMsgBase msg)

    {

        GameMsg_S2C_AnswerLanternRequestFail _msg = msg as GameMsg_S2C_AnswerLanternRequestFail;

        if (_msg != null)

        {

            string tipsContent = SystemTips.GetTipsContent(_msg.m_strError);

            TipsBoxMgr.ShowOKTipsBox(tipsContent, null);

        }

    }



    /// <summary>
    /// Passes only rank, best zone and best stage to LanternData.RefreshMyLanternRank.
    /// OnGetMyLanternRank writes these fields directly and also stores the zone and stage names.
    /// </summary>
    private void OnRefreshMyLanternRank(GameMsgBase msg)

    {

        GameMsg_S2C_RefreshMyLanternRank _msg = msg as GameMsg_S2C_RefreshMyLanternRank;

        if (_msg != null)

        {

            LanternData.RefreshMyLanternRank(_msg.m_MyRank, _msg.m_MyBestZone, _msg.m_MyBestStage);

        }

    }



    private void OnGetMyLanternRank(GameMsgBase msg)

    {

        GameMsg_S2C_RequestLanternRankListRes _msg = msg as GameMsg_S2C_RequestLanternRankListRes;

        if(_msg != null)

        {

            LanternData.m_MyRank = _msg.m_MyRank;

            LanternData.m_MyBestZone = _msg.m_MyBestZone;

            LanternData.m_MyBestStage = _msg.m_MyBestStage;

            LanternData.m_MyBestZoneName = _msg.m_MyBestZoneName;

            LanternData.m_MyBestStageName = _msg.m_MyBestStageName;

        }

    }



    /// <summary>
    /// The NPC and line lists are stored for every story type, but only a result story opens the
    /// story window. The window receives LanternData.m_TempParam, which is then set to null;
    /// OnGetLanternStoryFail uses the same field.
    /// </summary>
    private void OnGetLanternStory(GameMsgBase msg)

    {

        GameMsg_S2C_RequestLanternStoryRes _msg = msg as GameMsg_S2C_RequestLanternStoryRes;

        if(_msg != null)

        {

            LanternData.m_StroyNpcList = _msg.m_NpcList;

            LanternData.m_StroyLineList = _msg.m_LineList;

            if(_msg.m_StoryType==(int)LanternStroyType.ResultStory)

            {

                LanternStroyWndParam param = new LanternStroyWndParam();

                param.m_StroyType = _msg.m_StoryType;

                param.m_ZoneID = _msg.m_ZoneID;

                param.m_StageID = _msg.m_StageID;

                param.m_Param = LanternData.m_TempParam;

                UIMgr.ShowUISync(UIFlag.ui_lanternstory, param);

                LanternData.m_TempParam = null;

            }

        }

    }

    

    /// <summary>
    /// When a result story fails to load, it opens the lantern world window and then the zone
    /// window with the pending temp parameter, and clears that parameter afterwards.
    /// </summary>
    private void OnGetLanternStoryFail(GameMsgBase msg)

    {

        GameMsg_S2C_RequestLanternStoryFail _msg = msg as GameMsg_S2C_RequestLanternStoryFail;

        if(_msg != null)

        {

            if(_msg.m_StoryType == (int)LanternStroyType.ResultStory)

            {

                UIMgr.ShowUISync(UIFlag.ui_lanternworld, null);

                UIMgr.ShowUISync(UIFlag.ui_lanternzone, LanternData.m_TempParam);

                LanternData.m_TempParam = null;

            }

        }

    }



    /// <summary>
    /// The single-game request is sent and RoomData.IsSingle is set before the reply is checked, so
    /// both happen even when the message is not the expected type. On a valid reply, the lantern
    /// data is loaded, main-plot mode is reset to false, and a switch to the lantern world scene is
    /// attempted.
    /// </summary>
    private void OnGetLanternBaseInfo(GameMsgBase msg)

    {

        GameMsg_C2S_EnterLanternSingleGame _msg = new GameMsg_C2S_EnterLanternSingleGame();

        NetworkMgr.SendMsg(_msg);



        RoomData.IsSingle = true;



        GameMsg_S2C_GetLanternBaseInfoResult _rsp = msg as GameMsg_S2C_GetLanternBaseInfoResult;

        if(_rsp != null)

        {

            LanternData.SerializeLanternData(_rsp);

            LanternData.m_IsChooseMainPlot = false;

            SceneSwitchMgr.TrySwitch(new LanternWorldSceneSwitch());

        }

    }

    

    /// <summary>
    /// Queues a function-type message for the lantern world window with the friend's role id, name
    /// and the amount of vit received.
    /// </summary>
    private void OnGetLanternNewVitNotice(GameMsgBase msg)

    {

        GameMsg_S2C_GiveVitToFriendNotice _msg = msg as GameMsg_S2C_GiveVitToFriendNotice;

        if (_msg != null)

        {

            LanternVitFriendInfo info = new LanternVitFriendInfo();

            info.m_nFriendRoleID = _msg.m_nRoleId;

            info.m_UserName = _msg.m_RoleName;

            info.m_nGetVitNum = _msg.m_nGetVitNum;

            MsgBoxData.AddMsg(MsgBoxInfoType.Function, UIFlag.ui_lanternworld, info, MsgBoxConst.Function_LanternVit);

        }

    }

    

    /// <summary>
    /// Applies the result of skipping a stage. It sets the total star count, sets the star count of
    /// the chosen stage, marks the newly active stage and zone, and in main-plot mode moves the
    /// best and chosen zone. Each lookup that returns null is skipped on its own.
    /// </summary>
    private void OnSkipStageSuc(GameMsgBase msg)

    {

        GameMsg_S2C_SkipStageSuc _msg = msg as GameMsg_S2C_SkipStageSuc;

        if (_msg != null)

        {

            LanternData.m_StarCount = _msg.m_AllStar;

            LanternData.m_NewActivedStage = _msg.m_NewActivedStage;

            //refresh zone's stage starGained for frontend showing its new star count, backend has already done the answer

            LanternZoneStageBriefInfo chooseStageInfo = LanternData.GetStageBriefInfoByIndex(LanternData.m_ChoosedStage);

            if (chooseStageInfo != null)

            {

                chooseStageInfo.m_StarGained = _msg.m_CurStar;

            }

            LanternZoneStageBriefInfo newStageInfo = LanternData.GetStageBriefInfoByIndex(_msg.m_NewActivedStage);

            if(newStageInfo != null)

            {

                newStageInfo.m_IsActived = true;

            }

            LanternInstanceZoneBriefInfo newZoneInfo = LanternData.GetZoneBriefInfoByIndex(_msg.m_NewActivedZone);

            if(newZoneInfo != null)

            {

                newZoneInfo.m_HasActivated = true;

                // Only in main-plot mode does activating a zone move the best and chosen zone to
                // that zone's index.
                if(LanternData.m_IsChooseMainPlot && newZoneInfo.m_HasActivated)

                {

                    LanternData.m_MyBestZone = newZoneInfo.m_ZoneIndex;

                    LanternData.m_ChoosedZone = newZoneInfo.m_ZoneIndex;

                }

            }

            // Here the best zone and stage can only rise. For example, with best zone 2 and best
            // stage 5, a message with zone 3 and stage 1 raises the zone to 3 and keeps the stage
            // at 5.
            if(LanternData.m_IsChooseMainPlot)

            {

                if(_msg.m_NewActivedZone > LanternData.m_MyBestZone)

                {

                    LanternData.m_MyBestZone = _msg.m_NewActivedZone;

                }

                if(_msg.m_NewActivedStage > LanternData.m_MyBestStage)

                {

                    LanternData.m_MyBestStage = _msg.m_NewActivedStage;

                }

            }

        }

    }



    /// <summary>
    /// This handler and OnGetThemedStageList both write m_InstanceZoneList, so whichever list
    /// arrives last is the one held. The picture-name lists are kept separately for each kind.
    /// </summary>
    private void OnGetMainStageList(GameMsgBase msg)

    {

        GameMsg_S2C_RequestMainStageListRes _msg = msg as GameMsg_S2C_RequestMainStageListRes;

        if(_msg != null)

        {

            LanternData.m_ListMainStagePicName = _msg.m_MainPicNameList;

            LanternData.m_InstanceZoneList = _msg.m_MainStageList;

        }

    }



    private void OnGetThemedStageList(GameMsgBase msg)

    {

        GameMsg_S2C_RequestThemedStageListRes _msg = msg as GameMsg_S2C_RequestThemedStageListRes;

        if(_msg != null)

        {

            LanternData.m_ListThemedStagePicName = _msg.m_ThemedPicNameList;

            LanternData.m_InstanceZoneList = _msg.m_ThemedStageList;

        }

    }



    /// <summary>
    /// Passes the remaining invite count and the ids of friends that can no longer be invited to
    /// LanternData.
    /// </summary>
    private void OnRefreshFriendInviteInfo(GameMsgBase msg)

    {

        GameMsg_S2C_RefreshFriendInviteInfo _msg = msg as GameMsg_S2C_RefreshFriendInviteInfo;

        if(_msg != null)

        {

            LanternData.RefreshFriendInviteInfo(_msg.m_nInviteCount, _msg.m_ListInvalidFriendID);

        }

    }



    /// <summary>
    /// Resets the piece info for the exchanged reward index using the piece count from the server.
    /// </summary>
    private void OnExchangePieceRewardSuc(GameMsgBase msg)

    {

        GameMsg_S2C_ExchangePieceRewardSuc _msg = msg as GameMsg_S2C_ExchangePieceRewardSuc;

        if(_msg != null)

        {

            LanternData.ResetLanternPieceInfoByIndex(_msg.m_RewardIndex, _msg.m_PieceCount);

        }

    }



    /// <summary>
    /// Records the new room's zone and stage as the chosen ones, runs FriendFollowQuitCheck, then
    /// attempts the switch to a lantern room scene built from the room info.
    /// </summary>
    private void OnCreateLanternRoomSuc(GameMsgBase msg)

    {

        GameMsg_S2C_CreateLanternRoomSuc _msg = msg as GameMsg_S2C_CreateLanternRoomSuc;

        if(_msg != null)

        {

            LanternData.m_ChoosedZone = _msg.m_RoomInfo.m_nZoneID;

            LanternData.m_ChoosedStage = _msg.m_RoomInfo.m_nStageID;

            FriendFollowQuitCheck();



            SceneSwitchMgr.TrySwitch(new RoomSceneSwitch(CreateRoomType.Lantern, _msg.m_RoomInfo));

        }

    }



    /// <summary>
    /// Serializes the lantern room and prepares it with true as the first argument. It then starts
    /// the lobby controller's LobbyToMatch, not LanternToMatch, on the shared coroutine runner.
    /// </summary>
    private void OnApplyLanternMatch(GameMsgBase msg)

    {

        GameMsg_S2C_PrepareLanternMatch _msg = msg as GameMsg_S2C_PrepareLanternMatch;

        if(_msg != null)

        {

            RoomData.SerializeLanternRoom(_msg.m_RoomInfo);

            RoomData.PrepareRoom(true, _msg.m_nPlayScene, _msg.m_nPlayMusic, (SongMode)_msg.m_nPlayMode,

                (SongLevel)_msg.m_nPlayLevel, _msg.m_strCheckKey, _msg.m_szStage);

            MainCoroutine.mainCoroutine.StartCoroutine(LobbyUI_Ctrl.lobbycontrol.LobbyToMatch(_msg.m_szStage));

        }

    }



    /// <summary>
    /// The scene switch happens only for a valid message, but the VIP enter-room effect is unloaded
    /// whether or not the cast succeeded. If there is no main player, an error is logged instead.
    /// </summary>
    private void OnQuitLanternRoom(GameMsgBase msg)

    {

        GameMsg_S2C_QuitLanternRoomSuc _msg = msg as GameMsg_S2C_QuitLanternRoomSuc;

        if(_msg != null)

        {

            SceneSwitchMgr.TrySwitch(QuitFromRoom, _msg.m_QuitInfo);

        }



        PlayerBase player = CommonLogicData.MainPlayer;

        if (player != null)

        {

            player.UnloadVIPEnterRoomEffect();

        }

        else

        {

            Debug.LogError("MainLogic OnQuitLanternRoom, PlayerBase can not be null.");

        }

    }



    /// <summary>
    /// Ignores the message's contents. Outside a match, it calls OnPlayerDownLoadProgress with a
    /// newly constructed PlayerDownloading message holding default values.
    /// </summary>
    private void OnQuitLanternPlayer(GameMsgBase msg)

    {

        if (!RoomData.HasInMatch)

        {

            var _msg = new GameMsg_S2C_PlayerDownloading();

            OnPlayerDownLoadProgress(_msg);

        }

    }



    /// <summary>
    /// Moves from the lantern screens into a match, in order: stop the music, show the loading
    /// stage, mark the player as in a match and not in equip, wait while the room is still being
    /// created, destroy all UI, stop downloads, report progress 10, load the match from the stage
    /// bytes, and remove the loading UI. RoomData already reports in-match during the room-creation
    /// wait.
    /// </summary>
    IEnumerator LanternToMatch(byte[] stageInfo)

    {

        IEnumerator itor = null;



        MediaPlayerMgr.StopMusic();



        itor = LoadingStageMgr.Instance.ShowLoadingStage();

        // Each inner enumerator is driven by hand. Every MoveNext costs one frame, and the values
        // the inner routine yields are discarded rather than passed to Unity.
        while (itor.MoveNext())

        {

            yield return null;

        }



        RoomData.HasInMatch = true;

        RoomData.HasInEquip = false;



        // Polls once per frame until RoomData.IsCreatingRoom turns false. If it never does, the
        // coroutine waits indefinitely.
        while (RoomData.IsCreatingRoom)

        {

            yield return null;

        }



        itor = UIMgr.DestoryAllUIAsync();

        while (itor.MoveNext())

        {

            yield return null;

        }



        // All WWW downloads are stopped before the match is loaded, and a progress of 10 is
        // requested for the loading screen.
        WWWDownLoader.StopAll();

        LoadingMgr.RequestProgressMsg(10);



        itor = UIMgr.LoadMatch(stageInfo);

        while (itor.MoveNext())

        {

            yield return null;

        }



        LoadingStageMgr.Instance.OnDestroyUI();

    }

    #endregion



    #region Cool Down



    /// <summary>
    /// Passes the full cool-down list to CoolDownData.SerializeCoolDownData. OnUpdateCoolDown below
    /// passes only a single item's cool-down to CoolDownData.UpdateCoolDown.
    /// </summary>
    void OnGetCoolDown(GameMsgBase msg)

    {

        GameMsg_S2C_GetCoolDown _msg = msg as GameMsg_S2C_GetCoolDown;

        if (_msg != null)

        {

            CoolDownData.SerializeCoolDownData(_msg.m_ListCoolDownData);

        }

    }



    void OnUpdateCoolDown(GameMsgBase msg)

    {

        GameMsg_S2C_UpdateCoolDown _msg = msg as GameMsg_S2C_UpdateCoolDown;

        if (_msg != null)

        {

            CoolDownData.UpdateCoolDown(_msg.m_ItemCoolDown);

        }

    }



    #endregion

}
