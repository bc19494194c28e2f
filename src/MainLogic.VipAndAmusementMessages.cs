/*
 * Handles the recharge entry point, the teardown of cached client data, and incoming network
 * messages for opened boxes and packages, VIP state and rewards, tourist account binding, quest
 * data, and amusement room and cat walk room entry and exit. Each handler takes a GameMsgBase,
 * casts it with `as` to its own message type, and does nothing if the cast fails. Most reward
 * results are queued through MsgBoxData or ShowRewardsManage or stored for later, and only a few
 * open a UI at once. VIP data flows from OnUpdateVIPInfo into VIPData, and RefreshMainPlayerVIP
 * copies it to the main player and the room. Nested coroutines are driven by hand with MoveNext
 * loops that yield null once per step.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Amusement;
using PrideLor.Client.Data.CatWalk;
using PrideLor.Client.Data.Cloth;
using PrideLor.Client.Data.Couple;
using PrideLor.Client.Data.DanceGroup;
using PrideLor.Client.Data.Handbook;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data.Lantern;
using PrideLor.Client.Data.Pose;
using PrideLor.Client.Data.Quest;
using PrideLor.Client.Data.Scene;
using PrideLor.Client.Data.Setting;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.StarShow;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Activeness;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Logic.Charge;
using PrideLor.Client.Logic.Chat;
using PrideLor.Client.Logic.Cloth;
using PrideLor.Client.Logic.CoolDownData;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Divorce;
using PrideLor.Client.Logic.Experience;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.GameSetting;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.Handbook;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.MediaPlayer;
using PrideLor.Client.Logic.Medal;
using PrideLor.Client.Logic.Mail;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Logic.ObjectPosition;
using PrideLor.Client.Logic.Pose;
using PrideLor.Client.Logic.Puzzle;
using PrideLor.Client.Logic.Quest;
using PrideLor.Client.Logic.Rank;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Ress;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Logic.Share;
using PrideLor.Client.Logic.Signin;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Logic.Third;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Logic.Visitor;
using PrideLor.Client.Logic.Wedding;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Network.Amusement;
using PrideLor.Client.Network.CatWalk;
using PrideLor.Client.Network.Couple;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.Medal;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Network.Music;
using PrideLor.Client.Network.Pose;
using PrideLor.Client.Network.Quest;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Network.StarShow;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Network.VIP;
using PrideLor.Client.Network.Wedding;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class MainLogic : NetMonoBehaviour
{
    #region LY Recharge

    /// <summary>
    /// 请求充值
    /// </summary>
    public static void RequestRecharge()
    {
        // Test accounts always return here and never reach payment. Only the DDL and IOS platforms
        // show the visitor tips window with the Recharge tips type. On every other platform the
        // method returns without any feedback.
        if (ThirdData.CurUserType == EnumUserType.TEST)
        {
            //属于测试账号
            if (PCommonLogic.PlatformID == Platform_Type.DDL || PCommonLogic.PlatformID == Platform_Type.IOS)
            {
                //IOS只限制渠道账号
                VisitorData _data = new VisitorData();
                _data.tipsType = VisitorTipsType.Recharge;
                UIMgr.ShowUISync(UIFlag.ui_vistiortips, _data);
            }
            return;
        }

        // Recharge needs both the system function switch and the system setting to be open. The
        // blacklist is checked only after both pass, so a blacklisted user on a closed server sees
        // the "not open" tip.
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge) && SystemSetting.IsOpenCharge())
        {
            if (ChargeData.RechargeBlacklist)
            {
                string sFmt = SystemTips.GetTipsContent("Recharge_Blacklist");
                TipsBoxMgr.ShowOKTipsBox(sFmt);
            }
            else
            {
                PCommonLogic.SendPaymentMessage();
            }
        }
        else
        {
            string sFmt = SystemTips.GetTipsContent("Recharge_RechargeNotOpen");
            TipsBoxMgr.ShowOKTipsBox(sFmt);
        }
    }

    #endregion LY Recharge

    /// <summary>
    /// Clears the player's cached state across rooms, social features, quests, dance groups, cat
    /// walk, star show and other systems, one static or singleton store at a time. Other methods in
    /// this class read CommonLogicData.MainPlayer, and RefreshMainPlayerVIP logs an error when it
    /// is null. VIP, music, media, system and mall commend data are cleared separately in
    /// DestroyExtraData.
    /// </summary>
    public static void DestroyMainPlayerData()
    {
        NewGuideData.ClearNewGuideStep();// 清掉缓存数据
        RoomData.DestroyRoom();
        FriendData.ClearFriendCache();
        ChatData.ClearChatCache();
        MailData.ClearMailCache();
        QuestData.ClearQuestCache();
        SigninData.ClearSigninCache();
        ReChargeCumulationData.ClearReChargeCache();
        ExtraExpData.ClearExtraExpCache();
        MsgBoxData.ClearMsgBoxCache();
        MyDanceGroupData.ClearDanceGroupCache();
        CoupleData.ClearCoupleCache();
        MyWeddingRoomData.DestroyRoom();
        FestivalData.ClearFestivalDataCache();
        //拼图
        PuzzleData.ClearPuzzleCache();
        AmusementData.DestroyRoom();
        ClothGroupData.ClearClothGroupCache();
        FresherQuestData.ClearFresherQuestData();
        ChargeData.ClearChargeCache();
        LanternData.ClearLanternData();
        CoolDownData.ClearData();
        WorldCameraControl.ClearCache();//摄像机的数据
        ShareData.DestroyData();
        MallSpecialData.ClearMallSpecialData();
        DivorceData.ClearDivorceCache();
        RankingData.ClearDatas();
        GameSettingData.ClearFeedbackCache();
        NoviceTeachData.DestroyData();
        FriendRecommendData.ClearFriendRecommendData();
        ActivenessData.ClearActivenessAllCache();
        MedalData.ClearAllMedalData();
        ObjectPositionData.ClearPositionData();
        ExperienceData.ClearData();
        DanceGroupCeremonyData.DestroyWholeRoom();
        HandbookData.DestroyData();
        CommonLogicData.DestroyCommonData();

        DanceGroupBigMamaData.DestroyWholeRoom();
        RoleData.ClearCache();
        DanceGroupFairyData.ClearAllData();//仙女数据
        SceneSwitchData.CleatSwitch();
        CatWalkData.ReleaseCatWalkData();//漫展数据
        CatWalkMgr.ReleaseRuleData();//清空对局规则数据
        CatWalkBattleData.ReleaseCatWalkBattleData();// 对局数据
        CatWalkRankData.ReleaseRankData();// 漫展排行
        CatWalkRewardData.ReleaseRewardInfo();// 奖励信息
        StarShowData.ClearAllData();// 时装秀数据
        PoseData.ClearData();// 姿势相关的数据
        PlayerManager.DestroyPlayersData();
        InstanceBase<CatWalkBackStageData>.Instance.Release();//后台数据管理
        InstanceBase<CatWalkStageTempoModeManage>.Instance.ReleaseCatWalkStageInfo();//节奏模式舞台数据管理
    }

    /// <summary>
    /// Clears the stores that DestroyMainPlayerData leaves alone. VIPData.Instance.VIPInfo is read
    /// by RefreshMainPlayerVIP, so VIP refreshes depend on what remains after this call.
    /// </summary>
    public static void DestroyExtraData()
    {
        CMusicInfoManager.MusicDataMgr.DestoryBoard();
        MediaPlayerData.DestroyMediaData();
        SystemManager.SysMgr.DestroySysData();
        CMallCommendData.DestroyData();
        VIPData.Instance.DestroyData();
    }

    /// <summary>
    /// Coroutine that leaves the room. An argument that is not a RoomQuitInfo ends it at once and
    /// does nothing. Download progress bars are removed before the quit starts, and only when the
    /// room UI control exists.
    /// </summary>
    public IEnumerator QuitFromRoom(object obj)
    {
        RoomQuitInfo res = obj as RoomQuitInfo;
        if (res != null)
        {
            if (RoomUI_Control.roomcontrol != null)
            {
                RoomUI_Control.roomcontrol.DestoryAllPlayerDownLoadProgressBar();
            }
            // The message fields are cast straight to RoomQuitType and RoomQuitTo. The inner
            // enumerator is stepped once per frame, and whatever it yields is discarded, so a wait
            // object yielded inside QuitRoom counts as a single frame here.
            IEnumerator itor = RoomData.QuitRoom((RoomQuitType)res.m_nQuitType, (RoomQuitTo)res.m_nQuitTo, res.m_nRoleIDKicked, true);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }


    /// <summary>
    /// Sends a request for the player's dance group, with the Amusement click place, and blocks on
    /// MsgWaitMgr until MSG_S2C_DanceGroupInfo arrives. Per the existing comment, the scene switch
    /// happens only after that reply and not in this method. OnEnterAmusementRoomCatWalk calls this
    /// after storing the room info.
    /// </summary>
    public static void SwitchToCatWalkAmusement()
    {
        //进漫展返回舞厅		
        //请求成功后才能跳转场景
        GameMsg_C2S_RequestMyDanceGroup msg = new GameMsg_C2S_RequestMyDanceGroup();
        msg.m_ClickPlace = (byte)EnumDanceGroupIconClickPlace.Amusement;

        NetworkMgr.SendMsg(msg);
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_DanceGroupInfo);
    }

    /// <summary>
    /// Stores the bound user type and raises the bind-success event. It then flags that a tourist
    /// reward should be shown. The reward is requested right away only when the player is not in
    /// role creation and has finished the teach guide. Otherwise NeedShowReward stays true and no
    /// request is sent here.
    /// </summary>
    public static void OnMessageBindUser(string userType)
    {
        ThirdData.SetUserType(userType);
        RaiseZalmeviaBindSuccess();
        VisitorRewardData.NeedShowReward = true;
        PlayerBase player = CommonLogicData.MainPlayer;
        if (!VisitorRewardData.IsInCreatRole && player.RoleAttr.CompleteTeachGuide)//引导后才请求奖励，同时就可以显示领奖UI
        {
            VisitorLogic.RequsetTouristReward();
        }


    }

    #region 绑定用户 回调

    /// <summary>
    /// 老拷贝代码 下一步进入世界地图
    /// </summary>
    public static void EnterOpenCallBack()
    {
        // Static code cannot start a coroutine itself, so FirstEnterOpenUI runs on the
        // MainCoroutine component's runner.
        MainCoroutine.mainCoroutine.StartCoroutine(FirstEnterOpenUI());
    }

    /// <summary>
    /// 进入到世界地图，开启UI
    /// </summary>
    public static IEnumerator FirstEnterOpenUI()
    {
        // Nothing happens unless the current scene object has a WorldScene component. The target
        // UI defaults to the activity window.
        WorldScene worldScene = CSceneBehaviour.Current.gameObject.GetComponent<WorldScene>();
        if (worldScene != null)
        {
            UIFlag gotoFlag = UIFlag.ui_activity;
            // The sign-in window replaces the activity window only when signing is due and the
            // new-player guide is not blocking. For example, during a blocking guide step the
            // activity window opens even if a sign is due.
            if (SigninData.NeedToSign() && !NewGuideData.m_GuideBlocking)
            {
                gotoFlag = UIFlag.ui_signin;        // 打开签到UI界面
            }

            IEnumerator itor = worldScene.InBuilding(gotoFlag);
            while (itor.MoveNext()) yield return null;
        }

    }
    #endregion

    /// <summary>
    /// ResultType 0 means the reward was claimed, and the bind reward is shown. Any other value
    /// picks a tips key by number, for example ResultType 3 gives "VistiorTips_RewardError_3". When
    /// NeedCallBack is set, EnterOpenCallBack is chained so the world map UI opens after the player
    /// closes the window. The visitor tips window is hidden in every case.
    /// </summary>
    public void ShowBindUserReward(GameMsgBase msg = null)
    {
        if (VisitorRewardData.ResultType == 0)// 奖励领取成功
        {
            if (VisitorRewardData.NeedCallBack)
            {
                VisitorRewardData.ShowBindReward(EnterOpenCallBack);
            }
            else
            {
                VisitorRewardData.ShowBindReward(null);
            }
        }
        else
        {
            string tips = SystemTips.GetTipsContent("VistiorTips_RewardError_" + VisitorRewardData.ResultType.ToString());
            if (VisitorRewardData.NeedCallBack)
            {
                TipsBoxControl.ShowOKTipsBox(tips, EnterOpenCallBack);
            }
            else
            {
                TipsBoxControl.ShowOKTipsBox(tips);
            }
        }

        UIMgr.HideUI(UIFlag.ui_vistiortips);
    }

    /// <summary>
    /// Builds the reward window for an opened box and queues it in MsgBoxData instead of showing it
    /// at once. For a count above 1 it uses the multiple-box type and a formatted tip. For example,
    /// a count of 5 fills the tip with "5" and the item name, and the name falls back to a single
    /// space when the item ID is unknown. For a single box m_str keeps its default and is passed as
    /// the message text.
    /// </summary>
    private void OnOpenBoxResult(GameMsgBase msg)
    {
        GameMSG_S2C_OpenBoxResult res = msg as GameMSG_S2C_OpenBoxResult;
        if (res != null)
        {
            var rewardParam = new RewardWndParam();
            if (res.m_Count > 1)
            {
                rewardParam.m_type = RewardWndType.OpenMutipleBox;

                CItemInfo itemInfo = ItemDataMgr.GetByID(res.m_typeID);
                string sName = " ";
                if (itemInfo != null)
                {
                    sName = itemInfo.m_strName;
                }
                string sFmt = SystemTips.GetTipsContent("MutipleItemUse_UseSuc", string.Empty, res.m_Count.ToString(), sName);
                rewardParam.m_str = sFmt;
            }
            else
            {
                rewardParam.m_type = RewardWndType.OpenBox;
            }

            rewardParam.m_PlayAni = true;
            rewardParam.SetReward<RewardItemElem>(res.m_ItemList);
            MsgBoxData.AddMsg(MsgBoxInfoType.Message, UIFlag.ui_reward, rewardParam, rewardParam.m_str);
        }
    }
    /// <summary>
    /// Follows the same rules as OnOpenBoxResult, and also adds the gold coin and bound currency
    /// amounts. These are cast to uint before being added.
    /// </summary>
    private void OnOpenPackageResult(GameMsgBase msg)
    {
        GameMSG_S2C_OpenPackageResult res = msg as GameMSG_S2C_OpenPackageResult;
        if (res != null)
        {
            var rewardParam = new RewardWndParam();
            if (res.m_Count > 1)
            {
                rewardParam.m_type = RewardWndType.OpenMutiplePackage;

                CItemInfo itemInfo = ItemDataMgr.GetByID(res.m_typeID);
                string sName = " ";
                if (itemInfo != null)
                {
                    sName = itemInfo.m_strName;
                }
                string sFmt = SystemTips.GetTipsContent("MutipleItemUse_UseSuc", string.Empty, res.m_Count.ToString(), sName);
                rewardParam.m_str = sFmt;
            }
            else
            {
                rewardParam.m_type = RewardWndType.OpenPackage;
            }

            rewardParam.m_PlayAni = true;
            rewardParam.AddMoney(Money_Type.GoldCoin, (uint)res.m_Money);
            rewardParam.AddMoney(Money_Type.MBbind, (uint)res.m_BindMCoin);
            rewardParam.SetReward<RewardItemElem>(res.m_ItemList);
            MsgBoxData.AddMsg(MsgBoxInfoType.Message, UIFlag.ui_reward, rewardParam, rewardParam.m_str);
        }
    }

    /// <summary>
    /// The exchange list is always pushed to RewardData. The equalize window opens only when the
    /// reward window is neither cached nor showing; otherwise the data stays queued in RewardData.
    /// A null list only logs an error.
    /// </summary>
    private void OnEqualizeResult(GameMsgBase msg)
    {
        GameMSG_S2C_EqualizeResult res = msg as GameMSG_S2C_EqualizeResult;
        if (res != null)
        {
            if (res.m_ExchangeItemList != null)
            {
                RewardData.PushEqualizeInfo(res.m_ExchangeItemList);

                if (!UIMgr.IsUICaching(UIFlag.ui_reward) && !UIMgr.IsUIShowing(UIFlag.ui_reward))
                {
                    UIMgr.ShowUISync(UIFlag.ui_rewardequalize, null);
                }
            }
            else
            {
                Debug.LogError("MainLogic OnEqualizeResult, res.m_ExchangeItemList can not be null.");
            }
        }
    }

    /// <summary>
    /// The reward contents come from the local VIP privilege table for the new level, not from the
    /// message. A level with no table entry shows nothing. The level number is used as the window
    /// text. The reward is registered with ShowRewardsManage under FunctionType.VIP rather than
    /// shown directly.
    /// </summary>
    private void OnLevelUpReward(GameMsgBase msg)
    {
        var res = msg as GameMSG_S2C_LevelUpReward;
        if (res != null)
        {
            CVIPPrivilegeInfo info = VIPData.Instance.GetVIPPrivilegeInfoByLevel(res.m_nVIPLevel);
            if (info != null)
            {
                RewardWndParam reward = new RewardWndParam();
                reward.m_type = RewardWndType.VIPLevelUp;
                reward.AddMoney(Money_Type.GoldCoin, (uint)info.m_nMoney);
                reward.SetReward<RewardItemElem>(info.m_listItem);
                reward.m_str = res.m_nVIPLevel.ToString();
                ShowRewardsManage.RegistUI(UIFlag.ui_reward, FunctionType.VIP, reward, true, MsgBoxInfoType.Message, reward.m_str);
            }
        }
    }

    /// <summary>
    /// Replaces the whole cached VIPInfo with the message copy, then pushes it to the main player
    /// and room.
    /// </summary>
    private void OnUpdateVIPInfo(GameMsgBase msg)
    {
        var res = msg as GameMsg_S2C_UpdateVIPInfo;
        if (res != null)
        {
            VIPData.Instance.VIPInfo = res.m_vipInfo;
            RefreshMainPlayerVIP();
        }
    }

    /// <summary>
    /// Sends one extra-reward request for each source in the list, so an empty list sends nothing.
    /// The replies arrive as GameMsg_S2C_RequestVipExtraRewardRes, handled in OnGetVipExtraReward.
    /// </summary>
    private void OnGetOpenVipFrom(GameMsgBase msg)
    {
        var res = msg as GameMsg_S2C_GetOpenVipFrom;
        if (res != null)
        {
            for (int i = 0; i < res.m_ListOpenVipFrom.Count; i++)
            {
                GameMsg_C2S_RequestVipExtraReward _msg = new GameMsg_C2S_RequestVipExtraReward();
                _msg.m_nVipRewardType = res.m_ListOpenVipFrom[i];
                NetworkMgr.SendMsg(_msg);
            }
        }
    }

    /// <summary>
    /// On Vip_Reward_Ok it opens the reward window with a "become VIP" button tied to the Recharge
    /// action. Any other code builds two tips keys. For example, reward type 2 with error 4 reads
    /// "VipReward_Type_2" and formats its text into "VipReward_Error_4".
    /// </summary>
    private void OnGetVipExtraReward(GameMsgBase msg)
    {
        var res = msg as GameMsg_S2C_RequestVipExtraRewardRes;
        if (res != null)
        {
            if (res.m_nErrorType == (int)VipRechargeError.Vip_Reward_Ok)
            {
                string title = SystemTips.GetTipsContent("RewardWithVip_Title");
                string bottonTxt = SystemTips.GetTipsContent("RewardWithVip_BecomeVip");
                byte value = (byte)EnumSceneBottonTxt.Recharge;
                RewardWithVipWndParam param = new RewardWithVipWndParam(title, bottonTxt, value);
                param.SetReward(res.m_ListStudioReward);
                UIMgr.ShowUISync(UIFlag.ui_rewardwithvip, param);
            }
            else
            {
                string type = SystemTips.GetTipsContent("VipReward_Type_" + res.m_nVipRewardType.ToString());
                string content = SystemTips.GetTipsContent("VipReward_Error_" + res.m_nErrorType.ToString(), string.Empty, type);
                TipsBoxMgr.ShowOKTipsBox(content);
            }
        }
    }

    /// <summary>
    /// 刷新主角VIP信息
    /// </summary>
    private void RefreshMainPlayerVIP()
    {
        // Copies the cached valid flag and level into the main player's attributes before
        // refreshing the icon and animation, since both refreshes follow those attributes. The
        // room entry is then updated by the main player's role ID. A null main player only logs an
        // error.
        PlayerBase MainPlayer = CommonLogicData.MainPlayer;
        if (MainPlayer != null)
        {
            MainPlayer.SetRoleAttrVIPInfo(VIPData.Instance.VIPInfo.m_bValid, VIPData.Instance.VIPInfo.m_nLevel);
            MainPlayer.RefreshVIPIcon();
            MainPlayer.RefreshVIPAnimation();

            //房间内刷新
            RoomData.RefreshVIPInfo(MainPlayer.RoleAttr.RoleID,
                          VIPData.Instance.VIPInfo.m_bValid, VIPData.Instance.VIPInfo.m_nLevel);
        }
        else
        {
            Debug.LogError("MainLogic RefreshMainPlayerVIP, NewPlayer can not be null.");
        }
    }

    /// <summary>
    /// The end-of-room reward is only stored on RoomData.RoomEndReward here; no window is opened by
    /// this handler.
    /// </summary>
    private void OnGetRoomEndReward(GameMsgBase msg)
    {
        GameMsg_S2C_RoomReward reward = msg as GameMsg_S2C_RoomReward;
        if (reward != null)
        {
            RewardWndParam param = new RewardWndParam();
            param.m_type = RewardWndType.RoomEndReward;
            param.SetReward<RewardItemElem>(reward.m_RewardList);
            RoomData.RoomEndReward = param;
        }
    }

    /// <summary>
    /// Queues the bless reward with its gold and items under the festival bless title.
    /// </summary>
    private void OnGetBlessFriendReward(GameMsgBase msg)
    {
        var reward = msg as GameMsg_S2C_BlessFriendSuc;
        if (reward != null)
        {
            RewardWndParam param = new RewardWndParam();
            param.m_type = RewardWndType.BlessReward;
            param.AddMoney(Money_Type.GoldCoin, (uint)reward.m_RewardMoney);
            param.SetReward<RewardItemElem>(reward.m_RewardList);
            MsgBoxData.AddMsg(MsgBoxInfoType.Message, UIFlag.ui_reward, param, SystemTips.GetTipsContent("Festival_BlessTitle"));
        }
    }

    private void OnChangeEquipItemFail(GameMsgBase msg)
    {
        // The error code picks the tips key, for example code 2 reads "ItemError_2".
        GameMSG_S2C_ChangeEquipItemFail res = msg as GameMSG_S2C_ChangeEquipItemFail;
        if (res != null)
        {
            string sFmt = SystemTips.GetTipsContent("ItemError_" + res.m_nError.ToString());
            TipsBoxMgr.ShowOKTipsBox(sFmt);
        }
    }

    private void OnNotifyRoleVIPInfoChanged(GameMsgBase msg)
    {
        // Updates another role's VIP state inside the room only; the main player's own data is not
        // touched.
        var noti = msg as GameMSG_S2C_NotifyRoleVIPInfoChanged;
        if (noti != null)
        {
            RoomData.RefreshVIPInfo(noti.m_nRoleID, noti.m_bIsVIP, noti.m_nVIPLevel);
        }
    }

    /// <summary>
    /// 道具静态数据
    /// </summary>
    /// <param name="msg"></param>
    private void OnRevItemStaticData(GameMsgBase msg)
    {
        // Each message adds its item binary data through a new loader instance.
        GameMsg_S2C_SynExtendItemBinData data = msg as GameMsg_S2C_SynExtendItemBinData;
        if (data != null)
        {
            CItemInfoDataLoader loader = new CItemInfoDataLoader();
            loader.AddDataFromBuffer(data.m_szExtendItemBinData);
        }
    }

    private void OnRcvQuestStaticBinData(GameMsgBase msg)
    {
        //任务静态数据
        GameMsg_S2C_SendQuestStaticBinData data = msg as GameMsg_S2C_SendQuestStaticBinData;
        if (data != null)
        {
            // Old-format quest static data is loaded in one piece from the buffer.
            CQuestDataLoader loader = new CQuestDataLoader();
            loader.LoadDataFromBuffer(data.m_szBinData);
        }
    }

    private void OnRcvQuestNewStaticBinData(GameMsgBase msg)
    {
        //任务静态数据
        GameMsg_S2C_SendQuestNewStaticBinData data = msg as GameMsg_S2C_SendQuestNewStaticBinData;
        if (data != null)
        {
            // New-format quest data can arrive in several packs, and m_bLastPack marks the final
            // one for QuestData.
            QuestData.RecvQuestData(data.m_szBinData, data.m_bLastPack);
        }
    }

    private void OnQuestStateChanged(GameMsgBase msg)
    {
        GameMsg_S2C_QuestStateChange _msg = msg as GameMsg_S2C_QuestStateChange;
        if (_msg != null)
        {
            // Passes the quest ID, new state, targets and JSON progress string to QuestData
            // unchanged.
            QuestData.SetQuestState(_msg.m_nQuestID, _msg.m_nState, _msg.m_QuestTargetSend, _msg.m_strJsonProgress);
        }
    }

    #region 舞厅 漫展 切换
    //进入舞厅
    private void OnEnterAmusementRoomNormal(GameMsgBase msg)
    {
        GameMsg_S2C_RequestCreateAmusementRoomSuc _msg = msg as GameMsg_S2C_RequestCreateAmusementRoomSuc;
        if (_msg != null)
        {
            // The friend-follow check runs before the switch to the amusement room scene starts.
            FriendFollowQuitCheck();

            SceneSwitchMgr.TrySwitch(new AmusementRoomSceneSwitch(_msg.m_RoomInfo));
        }

    }

    //漫展接收进入房间
    private void OnEnterAmusementRoomCatWalk(GameMsgBase msg)
    {
        GameMsg_S2C_GroupAmuse_EnterRoomSuc _msg = msg as GameMsg_S2C_GroupAmuse_EnterRoomSuc;
        if (_msg != null)
        {
            // The room info is stored in AmusementData first. The scene switch then waits for the
            // dance group reply requested by SwitchToCatWalkAmusement.
            AmusementData.SerializeAmusementRoom(AmusementRoomInfo.CreateAmusementRoomInfo(_msg.m_wholeInfo));
            SwitchToCatWalkAmusement();
        }
    }

    //进入漫展返回失败
    private void OnEnterBackroomFail(GameMsgBase msg)
    {
        GameMsg_S2C_TShow_EnterBackroomFail _msg = msg as GameMsg_S2C_TShow_EnterBackroomFail;
        if (_msg != null)
        {
            // Shows the result enum's name as the tip text, not a localized message.
            TipsBoxMgr.ShowOKTipsBox(_msg.m_eResult.ToString());
        }
    }

    //舞厅强行返回到世界地图
    private void OnQuitAmusementRoomNormal(GameMsgBase msg)
    {
        GameMsg_S2C_QuitAmusementRoomSuc _msg = msg as GameMsg_S2C_QuitAmusementRoomSuc;
        if (_msg != null)
        {
            SceneSwitchMgr.TrySwitch(AmusementData.QuitNormalAmusementRoom, _msg.m_QuitInfo);
        }
    }

    //漫展强行返回到世界地图
    private void OnQuitAmusementRoomCatWalk(GameMsgBase msg)
    {
        // HasRoom is cleared before the cast, so any message routed here clears it even when the
        // cast fails.
        InstanceBase<CatWalkBackStageData>.Instance.HasRoom = false;
        GameMsg_S2C_GroupAmuse_QuitRoomSuc _msg = msg as GameMsg_S2C_GroupAmuse_QuitRoomSuc;
        if (_msg != null)
        {
            SceneSwitchMgr.TrySwitch(AmusementData.QuitCatWalkAmusementRoom, _msg.m_QuitInfo);
        }
    }

    //舞厅接收到有玩家进来
    private void OnPlayerEnterAmusementNormal(GameMsgBase msg)
    {
        GameMsg_S2C_EnterAmusementPlayer _msg = msg as GameMsg_S2C_EnterAmusementPlayer;
        if (_msg != null)
        {
            // Normal rooms and cat walk rooms both add players through the same AmusementData
            // coroutine, run on the main runner.
            MainCoroutine.mainCoroutine.StartCoroutine(AmusementData.EnterAmusementPlayer(_msg.m_PlayerInfo));
        }
    }

    //漫展接收有玩家进来
    private void OnPlayerEnterAmusementCatWalk(GameMsgBase msg)
    {
        GameMsg_S2C_GroupAmuse_EnterPlayer _msg = msg as GameMsg_S2C_GroupAmuse_EnterPlayer;
        if (_msg != null)
        {
            MainCoroutine.mainCoroutine.StartCoroutine(AmusementData.EnterAmusementPlayer(_msg.m_playerInfo));
        }
    }

    //漫展接收玩家退出
    private void OnPlayerQuitAmusementCatWalk(GameMsgBase msg)
    {
        GameMsg_S2C_GroupAmuse_QuitPlayer _msg = msg as GameMsg_S2C_GroupAmuse_QuitPlayer;
        if (_msg != null)
        {
            // In cat walk the leaving player's battle progress is removed before the player leaves
            // the amusement data.
            CatWalkBattleData.RemovePlayerProgress(_msg.m_nQuitRoleID);
            AmusementData.QuitAmusementPlayer(_msg.m_nQuitRoleID);
        }
    }


    //舞厅接收玩家退出
    private void OnPlayerQuitAmusement(GameMsgBase msg)
    {
        GameMsg_S2C_QuitAmusementPlayer _msg = msg as GameMsg_S2C_QuitAmusementPlayer;
        if (_msg != null)
        {
            // Item use state is removed before the player is taken out of the room.
            AmusementData.RemoveItemUseState(_msg.m_QuitPlayerId);
            AmusementData.QuitAmusementPlayer(_msg.m_QuitPlayerId);

            // A new host ID of 0 means the host did not change. Otherwise the new host is promoted
            // with the password sent in the message.
            if (_msg.m_NewHostId != 0)
            {
                AmusementData.PromoteNewHost(_msg.m_NewHostId, _msg.m_Passward);
            }
        }
    }

    //房主修改舞厅信息
    private void OnChangeAmusementInfo(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeAmusementRoomInfoSuc _msg = msg as GameMsg_S2C_ChangeAmusementRoomInfoSuc;
        if (_msg != null)
        {
            // Applies the host's new name, password and has-password flag to the stored room.
            AmusementData.ChangeAmusementRoomInfo(_msg.m_NewName, _msg.m_NewPwd, _msg.m_HasPwd);
        }
    }

    //修改房主信息
    private void OnChangeAmusementHost(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeAmusementRoomHostSuc _msg = msg as GameMsg_S2C_ChangeAmusementRoomHostSuc;
        if (_msg != null)
        {
            // The old host is dismissed before the new one is promoted, so there is never a moment
            // with two hosts.
            AmusementData.DismissOldHost(_msg.m_OldHostID);
            AmusementData.PromoteNewHost(_msg.m_NewHostID, _msg.m_RoomPwd);
        }
    }
    #endregion
}
