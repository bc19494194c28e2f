/*
 * Holds the client-side state of the star show feature in static fields and gives the queries,
 * outgoing requests and reply handlers that read and change it. Send methods post one request each
 * and start a wait on the named reply type. Serialize and Update methods write server data into
 * shared stores: friend info by id, the moment id list, my announcements as both a list and a
 * dictionary, office info and headline info. OnUpdate advances s_ServerTime from frame deltas once
 * a server time has been set, and each whole-second tick recomputes HasTips and notifies
 * registered listeners when it changes. An ordered list of guide steps decides the guide position,
 * and range checks compare indices in that list. SerializeAllFriendInfo creates the friend
 * dictionary, so it has to run before handlers that add placeholder friends through
 * AddEmptyFriend.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Network.StarShow;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Logic.ObjectPosition;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Data;
using PrideLor.Client.Data.StarShow;
using PrideLor.Client.Network.VIP;
using PrideLor.Client.Data.Tips;

namespace PrideLor.Client.Logic.StarShow
{
    /// <summary>
    /// Every member is static, so this class works as one shared store for the whole client and is
    /// never used through an instance.
    /// </summary>
    public class StarShowData
    {
        /// <summary>
        /// The setter raises s_OnTipsChange only when the value really flips. OnUpdate assigns this
        /// once per whole second, and listeners see only transitions, not every recompute.
        /// </summary>
        public static bool HasTips
        {
            get
            {
                return s_HasTips;
            }
            set
            {
                if (s_HasTips != value)
                {
                    s_HasTips = value;
                    // The delegate is null while nobody is registered, and again after every
                    // listener has been removed with -=, so the call is guarded.
                    if (s_OnTipsChange != null)
                    {
                        s_OnTipsChange(s_HasTips);
                    }
                }
            }
        }
        /// <summary>
        /// Zero means no announcement of mine is pending, because RefreshCanAwardTime stores 0 when
        /// the list is empty. Otherwise this turns true once the local clock reaches the earliest
        /// finish time: with s_CanAwardTime 1000 it is false at 999 and true at 1000.
        /// </summary>
        public static bool CanAward
        {
            get
            {
                return s_CanAwardTime != 0 && s_ServerTime >= s_CanAwardTime;
            }
        }
        /// <summary>
        /// s_InvitedValidTimeMax is the latest invite-valid time among friends not flagged
        /// m_IsMement. With no pending invite it is 0, so this is false as soon as s_ServerTime is
        /// above 0. Before any server time both are 0 and it reads true, but OnUpdate only looks at
        /// it after the clock has started.
        /// </summary>
        public static bool HasInvited
        {
            get
            {
                return s_InvitedValidTimeMax >= s_ServerTime;
            }
        }
        /// <summary>
        /// Cached summary of every friend's m_CanReceive. RefreshCanReceive, UpdateFriendInfo,
        /// SerializeReceiveAll and SerializeSyncRefresh keep it current, so reading it costs no
        /// scan.
        /// </summary>
        public static bool CanReceive
        {
            get
            {
                return s_CanReceive;
            }
        }
        /// <summary>
        /// Text returned by GetFriendModelLevelById when the level of a friend can't be shown,
        /// because the friend is offline or unknown.
        /// </summary>
        private const string c_StrDefaultLevel = "**";
        /// <summary>
        /// Tie-breaker given two role ids. SortFriendInfo calls it only after online status has
        /// failed to order the pair.
        /// </summary>
        private delegate int OtherSort(uint xId, uint yId);
        /// <summary>
        /// Item ids for the passport, the friendship card and the medal. They come from
        /// SerializeStaticData and SerializeMedalId, and until then they are 0, which the count
        /// methods then pass on as is.
        /// </summary>
        private static uint s_PassportId = 0;
        private static uint s_FriendShipCardId = 0;
        /// <summary>
        /// The player's own model level, from SerializeLevel. GetRareRateById uses it for the main
        /// player and SendLevelUpMsg uses it to gate level-up requests.
        /// </summary>
        private static byte s_CurModelLevel = 0;
        /// <summary>
        /// Percentage applied to a friend's privity in GetTerminatePunishmentTips.
        /// </summary>
        private static byte s_nTermiPunishmentRate = 0;
        /// <summary>
        /// Created on first write by AddConditionValue. GetValueByCondition reads 0 for any type
        /// never written.
        /// </summary>
        private static Dictionary<StarShowConditionType, uint> s_ConditionValueDic = null;
        private static StarShowOfficeAnnounce s_OfficeInfo = null;
        /// <summary>
        /// The same announcement objects are held twice: the list keeps server order and feeds
        /// RefreshCanAwardTime, and the dictionary finds them by m_Id. SerializeAnnRewards removes
        /// from both so they stay in step.
        /// </summary>
        private static List<StarShowMyAnnounceInfo> s_MyInfoList = null;
        private static Dictionary<string, StarShowMyAnnounceInfo> s_MyInfoDic = null;
        /// <summary>
        /// Keyed by friend id. SerializeAllFriendInfo creates or clears it, and AddEmptyFriend
        /// inserts placeholder entries for ids the server mentions before sending their full info.
        /// </summary>
        private static Dictionary<uint, StarShowFriendInfo> s_FriendInfoDic = null;
        /// <summary>
        /// Cloth slot list from static data. ShowChooseCloth passes it to the picker and walks it
        /// for default equipment.
        /// </summary>
        private static ItemCloth_Type[] s_ClothTypeArr = null;
        /// <summary>
        /// Limit used by IsMomentFull. It stays 0 until static data arrives, and at 0 the limit
        /// counts as already reached.
        /// </summary>
        private static byte s_MaxMementCount = 0;
        private static bool s_IsInScene = false;
        private static StarShowHeadlineInfo s_HeadlineInfo = null;
        private static uint s_MedalId = 0;
        /// <summary>
        /// Position returned by ObjectPositionData.RegistModelPosition in RemoveMainPlayer.
        /// MoveBackMainPlayer hands it back to UnRegistModelPosition.
        /// </summary>
        private static Vector3 s_RegistPos = Vector3.zero;
        /// <summary>
        /// Local clock in whole seconds. It is seeded by SerializeServerTime and moved forward by
        /// OnUpdate, and every expiry check in this class compares against it.
        /// </summary>
        private static uint s_ServerTime = 0;
        /// <summary>
        /// Fraction of a second carried between frames by OnUpdate.
        /// </summary>
        private static float s_TempTime = 0;
        /// <summary>
        /// Whole seconds moved from s_TempTime to s_ServerTime on the latest tick.
        /// </summary>
        private static uint s_TempSecend = 0;
        /// <summary>
        /// Set by SerializeHeadlineInfo when the headline state goes from Voting to SigningUp, and
        /// cleared only by ClearSceneData or ClearAllData.
        /// </summary>
        private static bool s_IsNextSeason = false;
        /// <summary>
        /// A friend's privity has to be strictly above this value before
        /// GetStarShowFriendCanInviteById allows an invite.
        /// </summary>
        private static int s_nMinInvitePrivity = 0;
        /// <summary>
        /// Ids of friends flagged m_IsMement, held without duplicates by UpdateMomentList.
        /// CurMomentCount is its size.
        /// </summary>
        private static List<uint> s_MomentFriendIdList = null;
        /// <summary>
        /// None is not in SortedGuideStep, so IndexOf gives -1 for it and it compares below every
        /// listed step.
        /// </summary>
        private static StarShowGuideStep s_CurGuideStep = StarShowGuideStep.None;
        private static FriendInfo s_GuideNPC = null;
        /// <summary>
        /// Absolute server time at which the first of my announcements can be collected. Zero means
        /// none is pending.
        /// </summary>
        private static uint s_CanAwardTime = 0;
        private static uint s_InvitedValidTimeMax = 0;
        private static bool s_CanReceive = false;
        private static Dictionary<StarShowTabType, string> s_HelpDic = null;
        /// <summary>
        /// Built on first access by SortedGuideStep and dropped by ClearAllData.
        /// </summary>
        private static List<StarShowGuideStep> s_SortedGuideStep = null;
        /// <summary>
        /// Treated as closed when no headline info has arrived yet, when its state is None, or when
        /// its deadline is 0.
        /// </summary>
        public static bool HeadlineClose
        {
            get
            {
                if (s_HeadlineInfo == null)
                {
                    return true;
                }
                return s_HeadlineInfo.m_nState == StarShowState.None || s_HeadlineInfo.m_nDeadline == 0;
            }
        }
        /// <summary>
        /// Checks the same conditions as GetHeadlineLoadingTips, so that method returns a key
        /// exactly when this is true and null exactly when it is false.
        /// </summary>
        public static bool HideHeadlinePlayer
        {
            get
            {
                if (s_IsNextSeason)
                {
                    return true;
                }
                return s_HeadlineInfo == null || s_HeadlineInfo.m_IsLoading || s_HeadlineInfo.m_nHeadlineCount <= 0 || HeadlineClose;
            }
        }
        /// <summary>
        /// Built once and then reused, because IsGuideFriendInfoList and the list building in
        /// GetFilteredFriend compare by reference. Role id 0 makes GetRareRateById return 0 for it
        /// and keeps GetFriendCount from counting it. ClearAllData drops the instance, and the next
        /// read builds a new one.
        /// </summary>
        public static FriendInfo GuideNPC
        {
            get
            {
                if (s_GuideNPC == null)
                {
                    s_GuideNPC = new FriendInfo();
                    s_GuideNPC.m_nRoleID = 0;
                    s_GuideNPC.m_nSex = 2;
                    s_GuideNPC.m_strRoleName = SystemTips.GetTipsContent("Guide_NpcName");
                }
                return s_GuideNPC;
            }
        }
        public static StarShowGuideStep CurGuideStep
        {
            get
            {
                return s_CurGuideStep;
            }
        }
        private static bool s_HasTips = false;
        private static Callback<bool> s_OnTipsChange = null;
        /// <summary>
        /// The office base count plus the VIP privilege bonus for the player's current level. The
        /// bonus counts only when the VIP info is marked valid. Example: base 3 and bonus 2 give 5.
        /// Before office info arrives the base is 0, so only the bonus is returned.
        /// </summary>
        public static byte MaxExcuteCount
        {
            get
            {
                byte maxCount = 0;
                if (s_OfficeInfo != null)
                {
                    maxCount = s_OfficeInfo.m_nMaxExcuteCount;
                }
                VIPData vipData = VIPData.Instance;
                if (vipData != null)
                {
                    CVIPInfo info = vipData.VIPInfo;
                    if (info != null && info.m_bValid)
                    {
                        CVIPPrivilegeInfo privInfo = vipData.GetVIPPrivilegeInfoByLevel((uint)info.m_nLevel);
                        if (privInfo != null)
                        {
                            maxCount += privInfo.m_nStarShowExecuteCount;
                        }
                    }
                }
                return maxCount;
            }
        }
        /// <summary>
        /// Stored inside the office info object. While s_OfficeInfo is null the getter returns 0
        /// and the setter does nothing, so the ++ and -- in SerializeExecute and
        /// SerializeAnnRewards have no effect until office info arrives.
        /// </summary>
        public static byte CurExcuteCount
        {
            get
            {
                if (s_OfficeInfo != null)
                {
                    return s_OfficeInfo.m_nExecutingCount;
                }
                return 0;
            }
            set
            {
                if (s_OfficeInfo != null)
                {
                    s_OfficeInfo.m_nExecutingCount = value;
                }
            }
        }
        public static bool InScene
        {
            get
            {
                return s_IsInScene;
            }
        }
        public static ItemCloth_Type[] ClothTypeArr
        {
            get
            {
                return s_ClothTypeArr;
            }
        }
        /// <summary>
        /// State, HasSignUp, Deadline, SignupCount and HeadLineRoleDic all read s_HeadlineInfo and
        /// give None, false, 0, 0 or null while it is missing.
        /// </summary>
        public static StarShowState State
        {
            get
            {
                return s_HeadlineInfo == null ? StarShowState.None : s_HeadlineInfo.m_nState;
            }
        }
        public static bool HasSignUp
        {
            get
            {
                return s_HeadlineInfo == null ? false : s_HeadlineInfo.m_HasSignUp;
            }
        }
        public static uint Deadline
        {
            get
            {
                return s_HeadlineInfo == null ? 0 : s_HeadlineInfo.m_nDeadline;
            }
        }
        public static uint SignupCount
        {
            get
            {
                return s_HeadlineInfo == null ? 0 : s_HeadlineInfo.m_nSignupCount;
            }
        }
        public static Dictionary<Sex_Type, List<StarShowHeadlineRole>> HeadLineRoleDic
        {
            get
            {
                return s_HeadlineInfo == null ? null : s_HeadlineInfo.m_HeadLineRoleDic;
            }
        }
        /// <summary>
        /// Seconds left before the headline deadline. The subtraction is done in uint and then
        /// cast, so in the default unchecked context a deadline of 100 at server time 105 comes out
        /// as -5.
        /// </summary>
        public static int CountDown
        {
            get
            {
                if (s_HeadlineInfo != null)
                {
                    return (int)(s_HeadlineInfo.m_nDeadline - s_ServerTime);
                }
                return 0;
            }
        }
        public static byte CurModelLevel
        {
            get
            {
                return s_CurModelLevel;
            }
        }
        /// <summary>
        /// The next model level, capped by the static table's MaxLevel. At the cap it equals
        /// CurModelLevel, which makes SendLevelUpMsg refuse every level.
        /// </summary>
        public static byte ModelUpLevel
        {
            get
            {
                byte upLevel = s_CurModelLevel;
                if (s_CurModelLevel < StaticData.StarShowDataMgr.MaxLevel)
                {
                    upLevel++;
                }
                return upLevel;
            }
        }
        public static int CurMomentCount
        {
            get
            {
                if (s_MomentFriendIdList != null)
                {
                    return s_MomentFriendIdList.Count;
                }
                return 0;
            }
        }
        public static byte MaxMementCount
        {
            get
            {
                return s_MaxMementCount;
            }
        }
        /// <summary>
        /// True whenever MaxMementCount is still 0 (0 &gt;= 0), so no invite is allowed until
        /// static data has arrived.
        /// </summary>
        private static bool IsMomentFull
        {
            get
            {
                return CurMomentCount >= MaxMementCount;
            }
        }
        /// <summary>
        /// The guide order is defined by position in this list, not by enum values. Every compare,
        /// range check and next-step move indexes into it. Steps not listed, such as None and Max,
        /// have index -1.
        /// </summary>
        private static List<StarShowGuideStep> SortedGuideStep
        {
            get
            {
                if (s_SortedGuideStep == null)
                {
                    s_SortedGuideStep = new List<StarShowGuideStep>();
                    s_SortedGuideStep.Add(StarShowGuideStep.Guider);
                    s_SortedGuideStep.Add(StarShowGuideStep.Star);
                    s_SortedGuideStep.Add(StarShowGuideStep.DialogStar1);
                    s_SortedGuideStep.Add(StarShowGuideStep.FriendCardReward1);
                    s_SortedGuideStep.Add(StarShowGuideStep.RareRate);
                    s_SortedGuideStep.Add(StarShowGuideStep.DialogStar2);
                    s_SortedGuideStep.Add(StarShowGuideStep.DialogStar3);
                    s_SortedGuideStep.Add(StarShowGuideStep.Present);
                    s_SortedGuideStep.Add(StarShowGuideStep.DialogGift);
                    s_SortedGuideStep.Add(StarShowGuideStep.SwitchClub);
                    s_SortedGuideStep.Add(StarShowGuideStep.OfficeAnnTime);
                    s_SortedGuideStep.Add(StarShowGuideStep.OfficeAnnCost);
                    s_SortedGuideStep.Add(StarShowGuideStep.OfficeAnnReward);
                    s_SortedGuideStep.Add(StarShowGuideStep.OfficeAnnGo);
                    s_SortedGuideStep.Add(StarShowGuideStep.DialogAnn1);
                    s_SortedGuideStep.Add(StarShowGuideStep.DialogAnn2);
                    s_SortedGuideStep.Add(StarShowGuideStep.DialogAnn3);
                    s_SortedGuideStep.Add(StarShowGuideStep.DialogAnn4);
                    s_SortedGuideStep.Add(StarShowGuideStep.DialogAnn5);
                    s_SortedGuideStep.Add(StarShowGuideStep.MyAnnStatus);
                    s_SortedGuideStep.Add(StarShowGuideStep.OfficeAnnAccept);
                    s_SortedGuideStep.Add(StarShowGuideStep.MyAnnFriend);
                    s_SortedGuideStep.Add(StarShowGuideStep.MyAnnQuick);
                    s_SortedGuideStep.Add(StarShowGuideStep.MyAnnReward);
                    s_SortedGuideStep.Add(StarShowGuideStep.DialogGuide1);
                    s_SortedGuideStep.Add(StarShowGuideStep.DialogGuide2);
                    s_SortedGuideStep.Add(StarShowGuideStep.DialogGuide3);
                    s_SortedGuideStep.Add(StarShowGuideStep.DialogGuide4);
                    s_SortedGuideStep.Add(StarShowGuideStep.DialogItemMall);
                }
                return s_SortedGuideStep;
            }
        }

        public static void RemoveMainPlayer()
        {
            // The registered position is stored so that MoveBackMainPlayer can pass it back.
            // RemoveMainPlayer has to run first, or MoveBackMainPlayer unregisters Vector3.zero.
            s_RegistPos = ObjectPositionData.RegistModelPosition();
            PlayerBase mainPlayer = CommonLogicData.MainPlayer;
            if (mainPlayer != null)
            {
                mainPlayer.transform.position = s_RegistPos;
            }
        }
        public static void MoveBackMainPlayer()
        {
            PlayerBase mainPlayer = CommonLogicData.MainPlayer;
            if (mainPlayer != null)
            {
                mainPlayer.transform.position = ObjectPositionData.UnRegistModelPosition(s_RegistPos);
            }
        }
        /// <summary>
        /// Opens the item picker for the star show outfit, with SendSaveClothMgr as its save
        /// callback and the theme passed through as m_OtherData. A given outfit list is shown as
        /// is. Without one, each slot in ClothTypeArr is filled with the main player's default
        /// equipment, which needs static data and a main player to be present.
        /// </summary>
        public static void ShowChooseCloth(string theme, List<ClothGroupItemInfo> clothList)
        {
            ItemBagPickParam param = new ItemBagPickParam();
            param.m_UIFrom = UIFlag.ui_starshow;
            param.m_SaveCallBack = SendSaveClothMgr;
            param.m_ClothTypeArr = ClothTypeArr;
            if (clothList != null)
            {
                param.m_DefaultShow = ParseClothDic(clothList);
            }
            else
            {
                param.m_DefaultShow = new Dictionary<ItemCloth_Type, uint>();
                // Runs only when ClothTypeArr has been set by SerializeStaticData. Slots with no
                // default equipment are left out of the dictionary.
                for (int i = 0; i < param.m_ClothTypeArr.Length; i++)
                {
                    CEquipItem defaultEquip = CommonLogicData.MainPlayer.RoleItem.GetDefaultEquip(param.m_ClothTypeArr[i]);
                    if (defaultEquip != null)
                    {
                        // The key is the cloth position the item reports, not the slot being
                        // visited. Add throws if two slots give items with the same position.
                        param.m_DefaultShow.Add((ItemCloth_Type)defaultEquip.ItemInfo.GetClothPos(), defaultEquip.ItemInfo.m_nType);
                    }
                }
            }
            param.m_OtherData = theme;
            CommonLogicData.UnityLogic.ShowUISync(UIFlag.ui_itembagpick, param);
        }
        /// <summary>
        /// Turns a saved outfit list into a slot-to-item map. Null entries are skipped and the
        /// first item seen for a type wins: two entries of type 5 keep the first one's item id. A
        /// null list gives null.
        /// </summary>
        private static Dictionary<ItemCloth_Type, uint> ParseClothDic(List<ClothGroupItemInfo> clothList)
        {
            Dictionary<ItemCloth_Type, uint> resultDic = null;
            if (clothList != null)
            {
                resultDic = new Dictionary<ItemCloth_Type, uint>();
                ClothGroupItemInfo cItem = null;
                ItemCloth_Type resultType = ItemCloth_Type.ItemCloth_Type_Begin;
                for (int i = 0; i < clothList.Count; i++)
                {
                    cItem = clothList[i];
                    if (cItem != null)
                    {
                        resultType = (ItemCloth_Type)cItem.m_nType;
                        if (!resultDic.ContainsKey(resultType))
                        {
                            resultDic.Add(resultType, cItem.m_nItemID);
                        }
                    }
                }
            }
            return resultDic;
        }

        /// <summary>
        /// Resets the cached star show state for a new session. s_CanAwardTime,
        /// s_InvitedValidTimeMax, s_CanReceive, s_HasTips, the help table, the punishment rate and
        /// the tips listeners keep their values here until their own updates run.
        /// </summary>
        public static void ClearAllData()
        {
            s_RegistPos = Vector3.zero;
            s_PassportId = 0;
            s_FriendShipCardId = 0;
            s_CurModelLevel = 0;
            s_ConditionValueDic = null;
            s_OfficeInfo = null;
            s_MyInfoList = null;
            s_MyInfoDic = null;
            s_FriendInfoDic = null;
            s_ClothTypeArr = null;
            s_MaxMementCount = 0;
            s_IsInScene = false;
            s_HeadlineInfo = null;
            s_MedalId = 0;
            s_ServerTime = 0;
            s_TempTime = 0;
            s_TempSecend = 0;
            s_IsNextSeason = false;
            s_nMinInvitePrivity = 0;
            s_MomentFriendIdList = null;
            s_CurGuideStep = StarShowGuideStep.None;
            s_GuideNPC = null;
            s_SortedGuideStep = null;
        }

        /// <summary>
        /// Resets only the flags tied to the 3D scene, leaving friend, announcement and guide data
        /// in place for the next visit.
        /// </summary>
        private static void ClearSceneData()
        {
            s_IsInScene = false;
            s_IsNextSeason = false;
        }
        public static void QuitStarShow(StarShowParam param)
        {
            // The leave itself runs as a coroutine through SceneSwitchMgr, with the parameter
            // object handed to IEQuitStarShow.
            SceneSwitchMgr.TrySwitch(IEQuitStarShow, param);
        }

        /// <summary>
        /// Takes one of two exits depending on how the feature was opened. From the scene, it
        /// releases the scene, clears the scene flags and then steps BackToWorld. From the UI-only
        /// entry, it hides the star show UI or reopens the UI it came from. A parameter of another
        /// type gives null from the cast, and nothing happens.
        /// </summary>
        public static System.Collections.IEnumerator IEQuitStarShow(object obj)
        {
            StarShowParam param = obj as StarShowParam;
            if (param != null)
            {
                if (param.m_IsShowScene)
                {
                    SceneBehaviourBase curScene = CommonLogicData.CurrentSceneBehaviour;
                    if (curScene != null)
                    {
                        IScenceType iscence = curScene.GetComponent<IScenceType>();
                        if (iscence != null)
                        {
                            // The scene is released and the flags cleared before returning to the
                            // world, so InScene is already false while the world loads.
                            iscence.OnReleaseScene();
                            ClearSceneData();
                            System.Collections.IEnumerator itor = CommonLogicData.UnityLogic.BackToWorld(UIFlag.ui_world, new BackToWorldData());
                            // Each MoveNext of the inner iterator takes one frame here, and
                            // whatever it yields is replaced by null.
                            while (itor.MoveNext())
                            {
                                yield return null;
                            }
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("StarShowData.QuitStarShow iscence can not be null");
                        }
                    }
                    else
                    {
                        UnityEngine.Debug.LogError("StarShowData.QuitStarShow curScene can not be null");
                    }
                }
                else
                {
                    UIFlag fromUI = param.m_FromUI;
                    // ui_none marks an entry with no parent UI, so there is nothing to go back to
                    // and the panel is only hidden.
                    if (fromUI == UIFlag.ui_none)
                    {
                        CommonLogicData.UnityLogic.HideUI(UIFlag.ui_starshow);
                    }
                    else
                    {
                        // Reopens the UI recorded by ShowBreifStarShow, passing ui_starshow in the
                        // same place where that method passed fromUI.
                        CommonLogicData.UnityLogic.ShowUISync(fromUI, null, UIFlag.ui_starshow);
                    }
                }
            }
        }
        public static void ShowAllStarShow()
        {
            // InScene is set right after the switch request, not when the scene has finished
            // loading.
            SceneSwitchMgr.TrySwitch(new StarShowSceneSwitch());
            s_IsInScene = true;
        }
        public static void ShowBreifStarShow(UIFlag fromUI)
        {
            // m_IsShowScene false sends a later quit down the UI-only branch of IEQuitStarShow.
            StarShowParam param = new StarShowParam();
            param.m_IsShowScene = false;
            param.m_FromUI = fromUI;
            CommonLogicData.UnityLogic.ShowUISync(UIFlag.ui_starshow, param, fromUI);
        }
        public static uint GetPassportCount()
        {
            // The count methods ask for the total of an item id learned from static data or
            // SerializeMedalId.
            return CommonLogic.GetAllItemTotalCount(s_PassportId);
        }
        public static uint GetMedalCount()
        {
            return CommonLogic.GetAllItemTotalCount(s_MedalId);
        }
        public static uint GetFriendShipCardCount()
        {
            return CommonLogic.GetAllItemTotalCount(s_FriendShipCardId);
        }
        public static string GetHonourByLevel(byte level)
        {
            string result = null;
            // Returns null for any level missing from the static level table.
            CStarShowLevelInfo levelInfo = StaticData.StarShowDataMgr.GetLevelInfoByLevel(level);
            if (levelInfo != null)
            {
                result = levelInfo.Honour;
            }
            return result;
        }
        public static uint GetValueByCondition(StarShowConditionType type)
        {
            // Zero stands for both an unknown condition type and a stored zero.
            if (s_ConditionValueDic != null && s_ConditionValueDic.ContainsKey(type))
            {
                return s_ConditionValueDic[type];
            }
            return 0;
        }
        /// <summary>
        /// Gift items the player holds, one entry per gift id with its total. Ids of 0 and items
        /// not owned are left out. Null comes back when the static table has no gift list, and an
        /// empty list when none are owned.
        /// </summary>
        public static List<ItemBriefInfo> GetAllGift()
        {
            List<ItemBriefInfo> result = null;
            uint[] gids = StaticData.StarShowDataMgr.GetAllGift();
            if (gids != null)
            {
                result = new List<ItemBriefInfo>();
                uint gid = 0;
                ushort count = 0;
                for (int i = 0; i < gids.Length; i++)
                {
                    gid = gids[i];
                    // The total is cast to ushort, so only its low 16 bits remain: 70000 becomes
                    // 4464, and 65536 becomes 0 and the gift is skipped.
                    count = (ushort)CommonLogic.GetAllItemTotalCount(gid);
                    if (gid > 0 && count > 0)
                    {
                        result.Add(new ItemBriefInfo(gid, count, -1));
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Sums GetRareRateById over the chosen participants. The guide NPC's id 0 adds nothing and
        /// null entries are skipped.
        /// </summary>
        public static int GetAllRareRate(List<FriendInfo> friendList)
        {
            int totalRareRate = 0;
            if (friendList != null)
            {
                FriendInfo fItem = null;
                for (int i = 0; i < friendList.Count; i++)
                {
                    fItem = friendList[i];
                    if (fItem != null)
                    {
                        totalRareRate += GetRareRateById(fItem.m_nRoleID);
                    }
                }
            }
            return totalRareRate;
        }
        /// <summary>
        /// Candidates for an office announcement. Busy friends and friends without an execution
        /// count are removed, the rest are sorted, then the player is put in front, and the guide
        /// NPC in front of that during the guide. The result reads guide NPC, self, then friends.
        /// FriendData.m_FriendList has to be non-null here for AddRange.
        /// </summary>
        public static List<FriendInfo> GetFilteredFriend(StarShowOfficeAnnounceInfo announceInfo)
        {
            List<FriendInfo> filteredList = new List<FriendInfo>();
            filteredList.AddRange(FriendData.m_FriendList);
            filteredList.RemoveAll(IsUnExcuteFriend);
            filteredList.Sort(SortFileredInfo);
            // The player is offered only while not already on another announcement, as tracked by
            // s_IsExcutingSelf in SerializeExecute and SerializeAnnRewards.
            if (s_OfficeInfo != null && !s_OfficeInfo.s_IsExcutingSelf)
            {
                // The self entry is a fresh object carrying only role id and sex, which is all
                // GetRareRateById and SendExcuteMsg read from it.
                FriendInfo selfInfo = new FriendInfo();
                selfInfo.m_nRoleID = CommonLogicData.MainPlayerID;
                selfInfo.m_nSex = (byte)CommonLogic.GetMainPlayerSexType();
                filteredList.Insert(0, selfInfo);
            }
            if (announceInfo != null && announceInfo.m_IsGuide)
            {
                filteredList.Insert(0, GuideNPC);
            }
            return filteredList;
        }
        /// <summary>
        /// Predicate for RemoveAll, so true means drop. Null entries are dropped. Friends with no
        /// star show info are kept and treated as free to take part.
        /// </summary>
        private static bool IsUnExcuteFriend(FriendInfo info)
        {
            if (info != null)
            {
                StarShowFriendInfo starShowInfo = GetStarShowFriendInfoById(info.m_nRoleID);
                if (starShowInfo != null)
                {
                    return starShowInfo.m_IsExcuding || starShowInfo.m_HasExcuteCount == false;
                }
                return false;
            }
            return true;
        }
        public static StarShowOfficeAnnounce TryGetOfficeInfo()
        {
            // Returns the cache at once. When it is empty, a request is sent and null is returned
            // this time, and the caller has to read again after SerializeOfficeInfo has stored the
            // reply. Each call made while the cache is empty sends another request.
            StarShowOfficeAnnounce result = s_OfficeInfo;
            if (result == null)
            {
                SendOfficeInfoMsg();
            }
            return result;
        }
        public static List<StarShowMyAnnounceInfo> TryGetMyInfo()
        {
            // Null until SerializeMyAnnouncement has run once.
            return s_MyInfoList;
        }
        /// <summary>
        /// Copy of the friend list for the moment view, sorted online first, then m_IsMement
        /// friends, then higher privity. A null source gives an empty list.
        /// </summary>
        public static List<FriendInfo> GetFriendInfoList()
        {
            List<FriendInfo> resultList = new List<FriendInfo>();
            if (FriendData.m_FriendList != null)
            {
                resultList.AddRange(FriendData.m_FriendList);
            }
            resultList.Sort(SortMomentInfo);
            return resultList;
        }
        public static void SerializeLevel(byte level)
        {
            s_CurModelLevel = level;
        }
        public static void SerializeCanAwardTime(uint time)
        {
            s_CanAwardTime = time;
        }
        /// <summary>
        /// Array positions map to consecutive condition types starting at Announce1: [3, 0, 5]
        /// stores 3, 0 and 5 under Announce1 and the two types after it. Positions past AnnounceMax
        /// are walked but not stored.
        /// </summary>
        public static void SerializeFinishAnnounce(int[] arr)
        {
            int value = 0;
            StarShowConditionType type = StarShowConditionType.Announce1;
            for (ushort i = 0; i < arr.Length; i++)
            {
                if (type <= StarShowConditionType.AnnounceMax)
                {
                    value = arr[i];
                    AddConditionValue(type, CommonFunc.Int2UInt(value));
                }
                // Moves to the next enum value through its byte value, which assumes the announce
                // condition types are numbered one after another.
                type = (StarShowConditionType)((byte)type + 1);
            }
        }
        public static void SerializeFashionValue(uint value)
        {
            AddConditionValue(StarShowConditionType.Fashion, value);
        }
        public static void SerializeOfficeInfo(StarShowOfficeAnnounce starShowGetAnnounceInfo)
        {
            // Replaces the cached reference. CurExcuteCount, GetFilteredFriend and the refresh
            // methods all read through this object.
            s_OfficeInfo = starShowGetAnnounceInfo;
        }
        /// <summary>
        /// Applies one friend's update: it replaces or adds the entry (only if the dictionary
        /// exists), syncs the moment list and folds its harvest and invite state into the summary
        /// flags.
        /// </summary>
        public static void UpdateFriendInfo(StarShowFriendInfo info)
        {
            if (info != null)
            {
                uint id = info.m_nFriendId;
                if (s_FriendInfoDic != null)
                {
                    if (s_FriendInfoDic.ContainsKey(id))
                    {
                        s_FriendInfoDic[id] = info;
                    }
                    else
                    {
                        s_FriendInfoDic.Add(id, info);
                    }
                }
                UpdateMomentList(id, info.m_IsMement);
                // This can only raise the summary flag; clearing it happens in RefreshCanReceive,
                // SerializeReceiveAll and SerializeSyncRefresh.
                if (info.m_CanReceive)
                {
                    s_CanReceive = true;
                }
                // Only non-m_IsMement friends count toward the invite expiry, and
                // RefreshInvitedValidTimeMax only raises the max, so a shorter new time here
                // doesn't lower it.
                if (!info.m_IsMement)
                    RefreshInvitedValidTimeMax(info.m_InvitedValidTime);
            }
        }
        /// <summary>
        /// Keeps the id list equal to the set of friends flagged m_IsMement: an id is added when
        /// flagged and missing, and removed when unflagged and present. Before
        /// SerializeAllFriendInfo the list is null and nothing happens.
        /// </summary>
        private static void UpdateMomentList(uint id, bool isMoment)
        {
            if (s_MomentFriendIdList != null)
            {
                if (s_MomentFriendIdList.Contains(id))
                {
                    if (!isMoment)
                    {
                        s_MomentFriendIdList.Remove(id);
                    }
                }
                else if (isMoment)
                {
                    s_MomentFriendIdList.Add(id);
                }
            }
        }
        public static void SendHeadlineMsg()
        {
            // Each Send method posts one request and then tells MsgWaitMgr which reply message
            // type to wait for.
            GameMsg_C2S_StarShow_GetHeadlineInfo msg = new GameMsg_C2S_StarShow_GetHeadlineInfo();
            NetworkMgr.SendMsg(msg);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_StarShow_HeadlineInfo);
        }
        public static void SendAgentMsg()
        {
            GameMsg_C2S_StarShow_GetAgentInfo msg = new GameMsg_C2S_StarShow_GetAgentInfo();
            NetworkMgr.SendMsg(msg);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_StarShow_SynAgentInfo);
        }
        public static void SendLevelUpMsg(byte level)
        {
            // Only the immediate next level is accepted, and only below the cap. With current 3
            // and cap 10, just level 4 sends. The message itself carries no level.
            if (level == ModelUpLevel && level > CurModelLevel)
            {
                GameMsg_C2S_StarShow_LevelUp msg = new GameMsg_C2S_StarShow_LevelUp();
                NetworkMgr.SendMsg(msg);
                MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_StarShow_LevelUp);
            }
        }
        public static void SendGiftMsg(List<uint> itemList)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_StarShow_SendGift() { m_ItemList = itemList });
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_StarShow_SendGift);
        }

        public static void SendSignUpMsg()
        {
            GameMsg_C2S_StarShow_GetSignUpInfo msg = new GameMsg_C2S_StarShow_GetSignUpInfo();
            NetworkMgr.SendMsg(msg);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_StarShow_SignUpInfo);
        }
        public static void SendGuestMsg(uint friendId)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_StarShow_Guest() { m_FriendId = friendId });
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_StarShow_Guest);
        }
        public static void SendGuestAllMsg()
        {
            GameMsg_C2S_StarShow_GuestAll msg = new GameMsg_C2S_StarShow_GuestAll();
            NetworkMgr.SendMsg(msg);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_StarShow_GuestAll);
        }
        public static void SendReceiveMsg(uint id)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_StarShow_Receive() { m_FriendId = id });
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_StarShow_Receive);
        }
        public static void SendReceiveAllMsg()
        {
            GameMsg_C2S_StarShow_ReceiveAll msg = new GameMsg_C2S_StarShow_ReceiveAll();
            NetworkMgr.SendMsg(msg);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_StarShow_ReceiveAll);
        }
        public static void SendInviteMsg(uint id)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_StarShow_Invite() { m_FriendId = id });
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_StarShow_Invite);
        }
        public static void SendAcceptInviteMsg(uint id)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_StarShow_InviteAccepted() { m_FriendId = id });
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_StarShow_InviteAccepted);
        }
        public static void SendRefuseInviteMsg(uint id)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_StarShow_InviteRefused() { m_FriendId = id });
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_StarShow_InviteRefused);
        }
        public static void SendTerminateMsg(uint id)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_StarShow_Terminate() { m_FriendId = id });
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_StarShow_Terminate);
        }
        /// <summary>
        /// Sends the chosen announcement index with the participants' ids and their summed rare
        /// rate. The rate is worked out locally from the levels known here. The id list keeps every
        /// non-null entry, including the player and the guide NPC's id 0.
        /// </summary>
        public static void SendExcuteMsg(ushort key, List<FriendInfo> friendList)
        {
            GameMsg_C2S_StarShow_Execute msg = new GameMsg_C2S_StarShow_Execute();
            msg.m_nIndex = key;
            msg.m_nRate = GetAllRareRate(friendList);
            List<uint> idList = new List<uint>();
            if (friendList != null)
            {
                FriendInfo info;
                for (int i = 0; i < friendList.Count; i++)
                {
                    info = friendList[i];
                    if (info != null)
                    {
                        idList.Add(info.m_nRoleID);
                    }
                }
            }
            msg.m_FriendList = idList;
            NetworkMgr.SendMsg(msg);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_StarShow_Execute);
        }
        private static void SendOfficeInfoMsg()
        {
            GameMsg_C2S_StarShow_GetOfficeInfo msg = new GameMsg_C2S_StarShow_GetOfficeInfo();
            NetworkMgr.SendMsg(msg);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_StarShow_OfficeInfo);
        }
        public static void SendRefreshAnnounceMsg()
        {
            GameMsg_C2S_StarShow_Refresh msg = new GameMsg_C2S_StarShow_Refresh();
            if (s_OfficeInfo != null)
            {
                // Tells the server whether this refresh uses the free one. When office info is
                // missing the flag keeps the message's default.
                msg.m_IsFree = s_OfficeInfo.m_HasFreeRefresh;
            }
            NetworkMgr.SendMsg(msg);
            // The reply can be either a failure or a new announcement list, so the wait lists both
            // types.
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_StarShow_RefreshFailed, GameMsgType.MSG_S2C_StarShow_AnnouncementsList);
        }
        public static void SendMyInfoMsg()
        {
            GameMsg_C2S_StarShow_GetMyAnnounce msg = new GameMsg_C2S_StarShow_GetMyAnnounce();
            NetworkMgr.SendMsg(msg);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_StarShow_MyAnnouncements);
        }
        /// <summary>
        /// Creates the dictionary on first use and overwrites any earlier value for the type.
        /// </summary>
        private static void AddConditionValue(StarShowConditionType type, uint value)
        {
            if (s_ConditionValueDic == null)
            {
                s_ConditionValueDic = new Dictionary<StarShowConditionType, uint>();
            }
            if (s_ConditionValueDic.ContainsKey(type))
            {
                s_ConditionValueDic[type] = value;
            }
            else
            {
                s_ConditionValueDic.Add(type, value);
            }
        }
        /// <summary>
        /// Picks the level that decides a participant's rare rate. Id 0 (the guide NPC) gives 0
        /// outright. The player uses s_CurModelLevel. A known friend who is online uses their
        /// stored level. Anyone else counts as level 1, so an offline friend at level 5 is rated as
        /// level 1.
        /// </summary>
        private static int GetRareRateById(uint id)
        {
            byte level = 1;
            if (id == 0)
            {
                return 0;
            }
            else if (id == CommonLogicData.MainPlayerID)
            {
                level = s_CurModelLevel;
            }
            else if (s_FriendInfoDic != null && s_FriendInfoDic.ContainsKey(id) && FriendData.IsFriendOnline(id))
            {
                StarShowFriendInfo info = s_FriendInfoDic[id];
                if (info != null)
                {
                    level = info.m_nModelLevel;
                }
            }
            CStarShowDataMgr mgr = StaticData.StarShowDataMgr;
            if (mgr != null)
            {
                return mgr.GetRareRateByLevel(level);
            }
            return 0;
        }
        public static StarShowFriendInfo GetStarShowFriendInfoById(uint id)
        {
            // Null-safe lookup: null when the dictionary hasn't been created or the id isn't in
            // it.
            return s_FriendInfoDic != null && s_FriendInfoDic.ContainsKey(id) ? s_FriendInfoDic[id] : null;
        }
        /// <summary>
        /// Rescans all friends and stops at the first one with a harvest waiting. Every dictionary
        /// value has to be non-null here, since the flag is read without a check.
        /// </summary>
        private static void RefreshCanReceive()
        {
            if (s_FriendInfoDic != null)
            {
                foreach (uint key in s_FriendInfoDic.Keys)
                {
                    if (s_FriendInfoDic[key].m_CanReceive)
                    {
                        s_CanReceive = true;
                        return;
                    }
                }
            }
            s_CanReceive = false;
        }
        /// <summary> 是否为恋爱经纪人的旺友 </summary>
        public static bool IsMomentFriend(uint id)
        {
            StarShowFriendInfo info = GetStarShowFriendInfoById(id);
            return info == null ? false : info.m_IsMement;
        }
        /// <summary> 获得某好友当前是否有收成 </summary>
        public static bool GetStarShowFriendCanReceiveById(uint id)
        {
            StarShowFriendInfo info = GetStarShowFriendInfoById(id);
            return info == null ? false : info.m_CanReceive;
        }
        /// <summary> 获得某好友当前是否能被约会 </summary>
        public static bool GetStarShowFriendHasInvitedById(uint id, Callback onChangeCb)
        {
            // The invite expires when it is read. Once the server clock is past a nonzero valid
            // time, the invite is cleared, the global max is recomputed and onChangeCb lets the
            // caller refresh. With a valid time of 500 this returns true at 500 and false at 501.
            StarShowFriendInfo info = GetStarShowFriendInfoById(id);
            if (info == null)
            {
                return false;
            }
            if (info.m_InvitedValidTime > 0 && s_ServerTime > info.m_InvitedValidTime)
            {
                SetFriendUnInvited(info);
                if (onChangeCb != null)
                    onChangeCb();
                return false;
            }
            return info.m_InvitedValidTime != 0;
        }
        /// <summary> 获得某好友当前模型等级数据 </summary>
        private static byte GetStarShowFriendModelLevelById(uint id)
        {
            StarShowFriendInfo info = GetStarShowFriendInfoById(id);
            // Unknown friends default to level 1, the same default GetRareRateById uses.
            return info == null ? (byte)1 : info.m_nModelLevel;
        }
        private static int SortMomentInfo(FriendInfo x, FriendInfo y)
        {
            return SortFriendInfo(x, y, SortMomentFriendInfo);
        }
        /// <summary>
        /// Shared comparer body: a null entry sorts before a non-null one, online friends before
        /// offline ones, and then the given tie-breaker decides.
        /// </summary>
        private static int SortFriendInfo(FriendInfo x, FriendInfo y, OtherSort otherSort)
        {
            if (y == null) { return 1; }
            if (x == null) { return -1; }
            bool xOnLine = x.IsOnLine;
            bool yOnLine = y.IsOnLine;
            if (xOnLine != yOnLine)
            {
                return xOnLine ? -1 : 1;
            }
            if (otherSort != null)
            {
                return otherSort(x.m_nRoleID, y.m_nRoleID);
            }
            return 0;
        }
        /// <summary>
        /// m_IsMement friends come first. Inside each group y is compared with x, so higher privity
        /// sorts earlier: 80 goes before 50.
        /// </summary>
        private static int SortMomentFriendInfo(uint xId, uint yId)
        {
            bool xIsMemt = IsMomentFriend(xId);
            if (xIsMemt == IsMomentFriend(yId))
            {
                return GetMomentFriendPrivity(yId).CompareTo(GetMomentFriendPrivity(xId));
            }
            return xIsMemt ? -1 : 1;
        }
        private static int GetMomentFriendPrivity(uint id)
        {
            StarShowFriendInfo info = GetStarShowFriendInfoById(id);
            return info == null ? 0 : info.m_nPrivity;
        }
        private static int SortFileredInfo(FriendInfo x, FriendInfo y)
        {
            return SortFriendInfo(x, y, SortFilteredFriendInfo);
        }
        /// <summary>
        /// Higher model level first, because the level comparison is negated: 4 against 2 gives -1,
        /// placing the level-4 friend first. Equal levels fall back to ascending id so the order is
        /// stable across refreshes.
        /// </summary>
        private static int SortFilteredFriendInfo(uint xId, uint yId)
        {
            byte xLevel = GetStarShowFriendModelLevelById(xId);
            byte yLevel = GetStarShowFriendModelLevelById(yId);
            if (xLevel == yLevel)
            {
                return xId.CompareTo(yId);
            }
            return -xLevel.CompareTo(yLevel);
        }
        /// <summary>
        /// Full resync of all friend data. The dictionary and moment list are emptied or created,
        /// the first entry per id is kept, and the moment ids and invite max are rebuilt from it.
        /// s_InvitedValidTimeMax is not reset here, so it can only grow during this pass, and with
        /// a null list s_CanReceive keeps its earlier value.
        /// </summary>
        public static void SerializeAllFriendInfo(List<StarShowFriendInfo> list)
        {
            if (s_FriendInfoDic == null)
            {
                s_FriendInfoDic = new Dictionary<uint, StarShowFriendInfo>();
            }
            else
            {
                s_FriendInfoDic.Clear();
            }
            if (s_MomentFriendIdList == null)
            {
                s_MomentFriendIdList = new List<uint>();
            }
            else
            {
                s_MomentFriendIdList.Clear();
            }
            if (list != null)
            {
                StarShowFriendInfo info = null;
                for (int i = 0; i < list.Count; i++)
                {
                    info = list[i];
                    if (info != null)
                    {
                        if (!s_FriendInfoDic.ContainsKey(info.m_nFriendId))
                        {
                            s_FriendInfoDic.Add(info.m_nFriendId, info);
                        }
                        UpdateMomentList(info.m_nFriendId, info.m_IsMement);
                        if (!info.m_IsMement)
                            RefreshInvitedValidTimeMax(info.m_InvitedValidTime);
                    }
                }
                RefreshCanReceive();
            }
        }
        public static void SerializeServerTime(uint servertime)
        {
            // Only the whole-second clock is reset. The carried fraction in s_TempTime stays.
            s_ServerTime = servertime;
        }
        /// <summary>
        /// Applies a started announcement. The executing count goes up, the announcement at that
        /// index leaves the office list, and each participant is marked busy with the server's flag
        /// for whether they still have an execution count left. The player is tracked on the office
        /// info instead of in the friend dictionary.
        /// </summary>
        public static void SerializeExecute(ushort index, Dictionary<uint, bool> friendHasCountDic)
        {
            CurExcuteCount++;
            if (s_OfficeInfo != null)
            {
                s_OfficeInfo.RemoveAnnounce(index);
            }
            if (friendHasCountDic != null)
            {
                StarShowFriendInfo info = null;
                foreach (uint key in friendHasCountDic.Keys)
                {
                    info = null;
                    if (key == CommonLogicData.MainPlayerID)
                    {
                        if (s_OfficeInfo != null)
                        {
                            s_OfficeInfo.s_IsExcutingSelf = true;
                        }
                    }
                    else if (s_FriendInfoDic != null && s_FriendInfoDic.ContainsKey(key))
                    {
                        info = s_FriendInfoDic[key];
                    }
                    else
                    {
                        // Ids the dictionary lacks get a placeholder so that their busy state is
                        // kept. This needs the dictionary to exist.
                        info = AddEmptyFriend(key);
                    }
                    if (info != null)
                    {
                        info.m_IsExcuding = true;
                        info.m_HasExcuteCount = friendHasCountDic[key];
                    }
                }
            }
        }
        /// <summary>
        /// Applies a collected announcement. The executing count goes down, the reward window shows
        /// the combined rewards, the entry leaves both the list and the dictionary, and the listed
        /// participants are set free again. An index not in the dictionary skips the reward part
        /// but still frees the participants.
        /// </summary>
        public static void SerializeAnnRewards(string index, uint[] friendArr)
        {
            CurExcuteCount--;
            if (s_MyInfoDic != null && s_MyInfoDic.ContainsKey(index))
            {
                StarShowMyAnnounceInfo info = s_MyInfoDic[index];
                RewardItem allItemReward = GetReward(info);
                RewardWndParam param = new RewardWndParam();
                param.m_type = RewardWndType.StarShowAnnReward;
                param.SetReward(allItemReward.m_ListRewardItems);
                param.AddMoney(Money_Type.GoldCoin, CommonFunc.Int2UInt(allItemReward.m_nMoney));
                param.AddMoney(Money_Type.MBbind, CommonFunc.Int2UInt(allItemReward.m_nBindMoney));
                CommonLogicData.UnityLogic.ShowUISync(UIFlag.ui_reward, param);
                // The entry is removed from both stores before RefreshCanAwardTime runs, so the
                // collected announcement no longer holds the award time down.
                s_MyInfoList.Remove(info);
                s_MyInfoDic.Remove(index);
                RefreshCanAwardTime();
            }
            if (friendArr != null)
            {
                uint friendId = 0;
                StarShowFriendInfo info = null;
                for (ushort i = 0; i < friendArr.Length; i++)
                {
                    info = null;
                    friendId = friendArr[i];
                    if (friendId == CommonLogicData.MainPlayerID)
                    {
                        if (s_OfficeInfo != null)
                        {
                            s_OfficeInfo.s_IsExcutingSelf = false;
                        }
                    }
                    else if (s_FriendInfoDic != null && s_FriendInfoDic.ContainsKey(friendId))
                    {
                        info = s_FriendInfoDic[friendId];
                    }
                    else
                    {
                        // Same placeholder setup as AddEmptyFriend, needing a non-null dictionary.
                        info = new StarShowFriendInfo();
                        info.InitEmpty();
                        info.m_nFriendId = friendId;
                        s_FriendInfoDic.Add(friendId, info);
                    }
                    if (info != null)
                    {
                        info.m_IsExcuding = false;
                    }
                }
            }
        }
        /// <summary>
        /// Adds the reward of each type from Base up to but not including Max into one RewardItem.
        /// Types missing from the dictionary are skipped, and the Rare part counts only when
        /// m_HasRare is set.
        /// </summary>
        private static RewardItem GetReward(StarShowMyAnnounceInfo info)
        {
            RewardItem resultItem = new RewardItem();
            if (info != null)
            {
                Dictionary<StarShowRewardType, RewardItem> rewardDic = info.m_RewardDic;
                RewardItem element = null;
                for (StarShowRewardType rType = StarShowRewardType.Base; rType < StarShowRewardType.Max; rType++)
                {
                    if (rewardDic != null && rewardDic.ContainsKey(rType))
                    {
                        element = rewardDic[rType];
                        if (rType != StarShowRewardType.Rare || info.m_HasRare)
                        {
                            resultItem.AddReward(element);
                        }
                    }
                }
            }
            return resultItem;
        }
        /// <summary>
        /// Full resync of my announcements. The executing count is taken from the server, the list
        /// is refilled, and the dictionary is rebuilt. Entries with an empty or repeated id are
        /// logged and stay in the list but not in the dictionary, so SerializeAnnRewards and
        /// QuickFinishAnnounce can't reach them. A null announcement changes nothing.
        /// </summary>
        public static void SerializeMyAnnouncement(StarShowMyAnnounce announce)
        {
            if (announce != null)
            {
                CurExcuteCount = announce.m_nExecutingNum;
                if (s_MyInfoList == null)
                {
                    s_MyInfoList = new List<StarShowMyAnnounceInfo>();
                }
                else
                {
                    s_MyInfoList.Clear();
                }
                if (announce.m_AnnounceInfoArr != null)
                {
                    s_MyInfoList.AddRange(announce.m_AnnounceInfoArr);
                }
                if (s_MyInfoDic == null)
                {
                    s_MyInfoDic = new Dictionary<string, StarShowMyAnnounceInfo>();
                }
                else
                {
                    s_MyInfoDic.Clear();
                }
                StarShowMyAnnounceInfo info = null;
                string id = null;
                for (ushort i = 0; i < s_MyInfoList.Count; i++)
                {
                    info = s_MyInfoList[i];
                    if (info != null)
                    {
                        id = info.m_Id;
                        if (string.IsNullOrEmpty(id))
                        {
                            UnityEngine.Debug.LogError("StarShowData.SerializeMyAnnouncement index can not be empty");
                        }
                        else if (s_MyInfoDic.ContainsKey(id))
                        {
                            UnityEngine.Debug.LogError("StarShowData.SerializeMyAnnouncement already contaions index");
                        }
                        else
                        {
                            s_MyInfoDic.Add(id, info);
                        }
                    }
                }
                RefreshCanAwardTime();
            }
        }
        /// <summary>
        /// Turns the smallest m_nDuration into an absolute time by adding it to the current server
        /// clock. Durations 300 and 120 at server time 1000 give 1120. A zero duration ends the
        /// scan early, making the award time now. The sum is stored only when it is below
        /// uint.MaxValue, and otherwise the previous value is kept. An empty or missing list sets
        /// 0.
        /// </summary>
        private static void RefreshCanAwardTime()
        {
            if (s_MyInfoList != null && s_MyInfoList.Count > 0)
            {
                uint minDuration = uint.MaxValue;
                StarShowMyAnnounceInfo announceInfo = null;
                for (int i = 0; i < s_MyInfoList.Count; i++)
                {
                    announceInfo = s_MyInfoList[i];
                    if (announceInfo != null)
                    {
                        minDuration = minDuration <= announceInfo.m_nDuration ? minDuration : announceInfo.m_nDuration;
                        if (minDuration == 0)
                        {
                            break;
                        }
                    }
                }
                if (s_ServerTime + minDuration < uint.MaxValue)
                {
                    s_CanAwardTime = s_ServerTime + minDuration;
                }
            }
            else
            {
                s_CanAwardTime = 0;
            }
        }
        public static void SerializeStaticData(GameMsgBase Msg)
        {
            // A message of another type gives null from the cast and is ignored, leaving all
            // static values as they were.
            GameMsg_S2C_StarShow_SyncStaticData msg = Msg as GameMsg_S2C_StarShow_SyncStaticData;
            if (msg != null)
            {
                s_PassportId = msg.m_nPassportId;
                s_FriendShipCardId = msg.m_nFriendCardId;
                s_nTermiPunishmentRate = msg.m_nTermiPunishmentRate;
                s_MaxMementCount = msg.m_nMaxMomentCount;
                s_nMinInvitePrivity = msg.m_nMinInvitePrivity;
                s_ClothTypeArr = msg.m_ClothPos;
                s_HelpDic = msg.m_StarShowHelpDic;
            }
        }
        /// <summary>
        /// Turns the picker's slot map into the save message. Slots with item id 0 are left out,
        /// and each slot type is narrowed to a byte.
        /// </summary>
        public static void SendSaveClothMgr(Dictionary<ItemCloth_Type, uint> cloth)
        {
            List<ClothGroupItemInfo> clothList = new List<ClothGroupItemInfo>();
            ClothGroupItemInfo clothItem = null;
            uint itemId = 0;
            foreach (ItemCloth_Type type in cloth.Keys)
            {
                itemId = cloth[type];
                if (itemId > 0)
                {
                    clothItem = new ClothGroupItemInfo();
                    clothItem.m_nType = (byte)type;
                    clothItem.m_nItemID = itemId;
                    clothList.Add(clothItem);
                }
            }
            NetworkMgr.SendMsg(new GameMsg_C2S_StarShow_SaveCloth() { m_Cloth = clothList });
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_StarShow_SaveClothSuccess);
        }
        public static void SendQuickFinishMsg(string id)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_StarShow_QuickFinish() { m_StrID = id });
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_StarShow_QuickFinish);
        }
        public static void SendGetAnnRewardMsg(string id)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_StarShow_GetAnnRewards() { m_StrID = id });
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_StarShow_RewardResult);
        }
        /// <summary>
        /// The player always gets their own level. Friends show a level only when online and known,
        /// and otherwise get c_StrDefaultLevel.
        /// </summary>
        public static string GetFriendModelLevelById(uint m_nFriendId, bool isOnLine)
        {
            if (m_nFriendId == CommonLogicData.MainPlayerID)
            {
                return s_CurModelLevel.ToString();
            }
            else if (isOnLine)
            {
                StarShowFriendInfo info = GetStarShowFriendInfoById(m_nFriendId);
                if (info != null)
                {
                    return info.m_nModelLevel.ToString();
                }
            }
            return c_StrDefaultLevel;
        }
        public static bool HasPassport(StarShowOfficeAnnounceInfo info)
        {
            // A null announcement costs nothing, so the check then passes for any passport count.
            int cost = info == null ? 0 : info.GetCostCount(s_PassportId);
            return CommonLogic.GetAllItemTotalCount(s_PassportId) >= cost;
        }
        public static bool HasFriendCard(StarShowOfficeAnnounceInfo info, List<FriendInfo> m_FriendList)
        {
            return CommonLogic.GetAllItemTotalCount(s_FriendShipCardId) >= GetRequireFriendCardCount(info, m_FriendList);
        }
        public static uint GetFriendCardCount()
        {
            return CommonLogic.GetAllItemTotalCount(s_FriendShipCardId);
        }
        public static int GetRequireFriendCardCount(StarShowOfficeAnnounceInfo info, List<FriendInfo> m_FriendList)
        {
            // Per-friend card cost times the number of real friends taken along. With a cost of 2
            // and participants guide NPC, self, A and B, GetFriendCount gives 2 and 4 cards are
            // needed.
            return info == null ? 0 : info.GetCostCount(s_FriendShipCardId) * GetFriendCount(m_FriendList);
        }
        /// <summary>
        /// Counts entries that are neither null, id 0 (the guide NPC) nor the player, because only
        /// real friends cost cards.
        /// </summary>
        private static int GetFriendCount(List<FriendInfo> m_FriendList)
        {
            if (m_FriendList == null)
            {
                return 0;
            }
            int count = 0;
            FriendInfo info = null;
            uint id = 0;
            uint mainId = CommonLogicData.MainPlayerID;
            for (int i = 0; i < m_FriendList.Count; i++)
            {
                info = m_FriendList[i];
                if (info != null)
                {
                    id = info.m_nRoleID;
                    if (id > 0 && id != mainId)
                    {
                        count++;
                    }
                }
            }
            return count;
        }
        public static void QuickFinishAnnounce(string index)
        {
            if (s_MyInfoDic != null && s_MyInfoDic.ContainsKey(index))
            {
                StarShowMyAnnounceInfo info = s_MyInfoDic[index];
                if (info != null)
                {
                    // A zero duration makes RefreshCanAwardTime set the award time to the current
                    // clock, so CanAward turns true at once.
                    info.m_nDuration = 0;
                    RefreshCanAwardTime();
                }
            }
        }
        public static int GetQuickFinishPrice(uint m_Duration)
        {
            return StaticData.StarShowDataMgr.GetQuickFinishByDuration(m_Duration);
        }
        /// <summary>
        /// Replaces the headline info, first spotting the move from Voting to SigningUp that starts
        /// the next season. No transition is spotted on the first info or when the new info is
        /// null.
        /// </summary>
        public static void SerializeHeadlineInfo(StarShowHeadlineInfo starShowHeadlineInfo)
        {
            if (s_HeadlineInfo != null && starShowHeadlineInfo != null)
            {
                if (s_HeadlineInfo.m_nState == StarShowState.Voting && starShowHeadlineInfo.m_nState == StarShowState.SigningUp)
                {
                    s_IsNextSeason = true;
                }
            }
            s_HeadlineInfo = starShowHeadlineInfo;
        }
        public static void SerializeMedalId(uint medalId)
        {
            s_MedalId = medalId;
        }
        /// <summary>
        /// A free refresh is sent at once. Otherwise the price for the current paid count is shown
        /// in a yes/no box. On yes, ConfirmRefresh hands the payment to PayUtility, whose buy
        /// callback OnConfirmRefresh sends the refresh, and chargeCb goes along as the recharge
        /// callback. Nothing happens before office info arrives.
        /// </summary>
        public static void TryRefresh(Callback chargeCb)
        {
            if (s_OfficeInfo != null)
            {
                if (s_OfficeInfo.m_HasFreeRefresh)
                {
                    SendRefreshAnnounceMsg();
                }
                else
                {
                    CStarShowDataMgr mgr = StaticData.StarShowDataMgr;
                    if (mgr != null)
                    {
                        uint price = (uint)mgr.GetRefreshPriceByCount(s_OfficeInfo.m_nPayCount);
                        PayParam param = new PayParam();
                        param.m_PayInfo = new PayInfo(price, 0, 0);
                        param.m_ChargeCB = chargeCb;
                        param.m_BuyGoodsCB = OnConfirmRefresh;
                        // The price and the currency label are joined into one string argument for
                        // the tips text.
                        string confirmStr = SystemTips.GetTipsContent("StarShow_Refresh_Tips", null, price + SystemTips.GetTipsContent("All_MCoin"));
                        TipsBoxMgr.ShowYesNoTipsBox(confirmStr, ConfirmRefresh, param);
                    }
                }
            }
        }
        private static void ConfirmRefresh(object obj)
        {
            PayParam param = obj as PayParam;
            if (param != null)
            {
                PayUtility.OnPayOff(param);
            }
        }
        private static void OnConfirmRefresh(object data)
        {
            SendRefreshAnnounceMsg();
        }
        public static void SerializeGuest(uint id)
        {
            StarShowFriendInfo info = GetStarShowFriendInfoById(id);
            if (info != null)
            {
                info.m_CanGuest = false;
            }
        }
        public static void SerializeReceive(StarShowMomentReceiveInfo receiveInfo)
        {
            // After one harvest the summary flag is rescanned, since other friends may still have
            // a harvest waiting.
            HandleReceive(receiveInfo);
            RefreshCanReceive();
        }
        public static void SerializeReceiveAll(StarShowMomentReceiveInfo[] infos)
        {
            if (infos != null)
            {
                for (int i = 0; i < infos.Length; i++)
                {
                    HandleReceive(infos[i]);
                }
            }
            // Receiving all clears every harvest, so the flag is set false outright instead of
            // rescanning.
            s_CanReceive = false;
        }
        private static void HandleReceive(StarShowMomentReceiveInfo receiveInfo)
        {
            // Takes the server's new privity for the friend. Unknown friends are ignored, and no
            // placeholder is made.
            if (receiveInfo != null)
            {
                StarShowFriendInfo info = GetStarShowFriendInfoById(receiveInfo.m_nFriendID);
                if (info != null)
                {
                    info.m_CanReceive = false;
                    info.m_nPrivity = receiveInfo.m_nPrivity;
                }
            }
        }
        public static void SerializeInvite(uint id, uint inviteTime)
        {
            StarShowFriendInfo info = GetStarShowFriendInfoById(id);
            if (info == null)
            {
                info = AddEmptyFriend(id);
            }
            if (info != null)
            {
                // GetStarShowFriendCanInviteById refuses this friend until the server clock passes
                // the stored time.
                info.m_NextInviteTime = inviteTime;
            }
        }
        public static void SerializeInviteAccepted(uint id)
        {
            StarShowFriendInfo info = GetStarShowFriendInfoById(id);
            if (info == null)
            {
                info = AddEmptyFriend(id);
            }
            if (info != null)
            {
                // Sets the flag and clears the invite. s_MomentFriendIdList is not touched here,
                // so CurMomentCount changes only when UpdateFriendInfo or SerializeAllFriendInfo
                // runs next.
                info.m_IsMement = true;
                SetFriendUnInvited(info);
            }
        }
        /// <summary>
        /// Creates a placeholder with InitEmpty defaults for an id first seen in a reply.
        /// Dictionary.Add throws on an existing id, so every caller looks the id up first, and the
        /// dictionary has to exist.
        /// </summary>
        private static StarShowFriendInfo AddEmptyFriend(uint id)
        {
            StarShowFriendInfo info = new StarShowFriendInfo();
            info.InitEmpty();
            info.m_nFriendId = id;
            s_FriendInfoDic.Add(id, info);
            return info;
        }
        public static void SerializeGuestAll(uint[] friendArr)
        {
            if (friendArr != null)
            {
                StarShowFriendInfo info = null;
                uint id = 0;
                for (int i = 0; i < friendArr.Length; i++)
                {
                    id = friendArr[i];
                    info = GetStarShowFriendInfoById(id);
                    if (info == null)
                    {
                        info = AddEmptyFriend(id);
                    }
                    if (info != null)
                    {
                        info.m_CanGuest = false;
                    }
                }
            }
        }
        public static void SerializeInviteRefused(uint id)
        {
            StarShowFriendInfo info = GetStarShowFriendInfoById(id);
            if (info != null)
            {
                SetFriendUnInvited(info);
            }
        }
        public static string GetTerminatePunishmentTips(uint id)
        {
            StarShowFriendInfo info = GetStarShowFriendInfoById(id);
            if (info != null)
            {
                // Integer math truncates the shown penalty: rate 20 and privity 57 give 1140 / 100
                // = 11. Unknown friends give null.
                return SystemTips.GetTipsContent("StarShow_Terminate_Confirm", null, (s_nTermiPunishmentRate * info.m_nPrivity / 100).ToString());
            }
            return null;
        }
        /// <summary>
        /// True as soon as one non-null friend either has no star show info yet or still has
        /// m_CanGuest set. A null or empty friend list gives false.
        /// </summary>
        public static bool CanGuest()
        {
            List<FriendInfo> list = FriendData.m_FriendList;
            if (list != null)
            {
                FriendInfo info = null;
                StarShowFriendInfo starInfo = null;
                for (int i = 0; i < list.Count; i++)
                {
                    info = list[i];
                    if (info != null)
                    {
                        starInfo = GetStarShowFriendInfoById(info.m_nRoleID);
                        if (starInfo == null || starInfo.m_CanGuest)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        public static void SerializeSyncRefresh()
        {
            // Dropping office info makes the next TryGetOfficeInfo fetch a new one. Every friend's
            // guest, execution and harvest flags go back to their start-of-period values. The
            // dictionary has to exist here for the loop.
            s_OfficeInfo = null;
            foreach (StarShowFriendInfo info in s_FriendInfoDic.Values)
            {
                if (info != null)
                {
                    info.m_CanGuest = true;
                    info.m_HasExcuteCount = true;
                    info.m_CanReceive = false;
                }
            }
            s_CanReceive = false;
        }
        public static void OnUpdate(float deltaTime)
        {
            // The clock does not run until SerializeServerTime has given a nonzero time.
            if (s_ServerTime > 0)
            {
                s_TempTime += deltaTime;
                // Only whole seconds move to the clock and the fraction stays: 0.7 plus 0.5 gives
                // 1.2, moving 1 second and keeping 0.2. The test is strictly above 1.0, so exactly
                // 1.0 waits one more frame. A long frame of 3.4 moves 3 seconds at once.
                if (s_TempTime > 1.0f)
                {
                    s_TempSecend = (uint)s_TempTime;
                    s_TempTime -= s_TempSecend;
                    s_ServerTime += s_TempSecend;
                    // HasTips is recomputed only on these ticks, so listeners hear about a change
                    // up to about a second after the state changes.
                    HasTips = s_CanReceive || CanAward || HasInvited;
                }
            }
        }
        /// <summary>
        /// Refused when moment slots are full, when the friend is unknown, while the server clock
        /// has not passed m_NextInviteTime (equal still blocks), or when privity isn't strictly
        /// above the minimum.
        /// </summary>
        public static bool GetStarShowFriendCanInviteById(uint id)
        {
            if (IsMomentFull)
            {
                return false;
            }
            StarShowFriendInfo info = GetStarShowFriendInfoById(id);
            if (info == null)
            {
                return false;
            }
            if (s_ServerTime <= info.m_NextInviteTime)
            {
                return false;
            }
            return info.m_nPrivity > s_nMinInvitePrivity;
        }

        /// <summary>
        /// Returns a tips key in a fixed priority, closed before next season before no data before
        /// counting, and null once the headline can be shown.
        /// </summary>
        public static string GetHeadlineLoadingTips()
        {
            if (HeadlineClose)
            {
                return "StarShow_Headline_Close";
            }
            if (s_IsNextSeason)
            {
                return "StarShow_Headline_NextSeason";
            }
            if (s_HeadlineInfo == null || s_HeadlineInfo.m_nHeadlineCount <= 0)
            {
                return "StarShow_Headline_NoData";
            }
            if (s_HeadlineInfo.m_IsLoading)
            {
                return "StarShow_Headline_Counting";
            }
            return null;
        }
        public static void GoToNextGuide()
        {
            if (SortedGuideStep != null)
            {
                // An unlisted current step gives IndexOf -1, so None (or Max) moves to Guider. At
                // the last step, DialogItemMall, the next index equals Count and the step stays.
                int curIndex = SortedGuideStep.IndexOf(s_CurGuideStep) + 1;
                if (curIndex < SortedGuideStep.Count)
                {
                    s_CurGuideStep = SortedGuideStep[curIndex];
                }
            }
        }

        public static string GetGuideTips(StarShowGuideStep step)
        {
            // The key is built from the step's enum name, so renaming a step changes which tips
            // entry is read.
            return SystemTips.GetTipsContent("StarShow_Guide_" + step);
        }
        public static string GetGuideAnnTitle()
        {
            return SystemTips.GetTipsContent("StarShow_Guide_AnnTitle");
        }
        public static string GetGuideAnnContent()
        {
            return SystemTips.GetTipsContent("StarShow_Guide_AnnContent");
        }
        public static string GetGuideAnnDuration()
        {
            return SystemTips.GetTipsContent("StarShow_Guide_AnnDuration");
        }
        public static bool TryRevertGuide(StarShowGuideStep step)
        {
            // Only moves the guide backward. With the current step at index 10 and the target at 5
            // it reverts, and a target at or after the current step is refused.
            if (CompareGuideStep(s_CurGuideStep, step) > 0)
            {
                s_CurGuideStep = step;
                return true;
            }
            return false;
        }
        public static bool IsGuiding()
        {
            // Exclusive on both ends, so Guider, DialogItemMall and unlisted steps such as None
            // all give false.
            return IsGuideBetween(StarShowGuideStep.Guider, StarShowGuideStep.DialogItemMall, false);
        }
        public static bool IsGuidingDialog(StarShowGuideStep step)
        {
            // Decided from the name of the given step alone, not from the current guide position.
            return step.ToString().StartsWith("Dialog");
        }
        public static bool IsGuidingAgent()
        {
            // The range checks from here down are inclusive and use list positions. DialogAnn1
            // counts for the office range and the announcement range but not for the
            // my-announcement range.
            return IsGuideBetween(StarShowGuideStep.FriendCardReward1, StarShowGuideStep.DialogGift);
        }
        public static bool IsGuidingAnn()
        {
            return IsGuideBetween(StarShowGuideStep.SwitchClub, StarShowGuideStep.DialogAnn5);
        }
        public static bool IsGuidingOfficeAnn()
        {
            return IsGuideBetween(StarShowGuideStep.SwitchClub, StarShowGuideStep.DialogAnn1);
        }
        public static bool IsGuidingMyAnn()
        {
            return IsGuideBetween(StarShowGuideStep.DialogAnn2, StarShowGuideStep.DialogAnn5);
        }
        public static bool IsGuidingMall()
        {
            return IsGuideBetween(StarShowGuideStep.MyAnnFriend, StarShowGuideStep.DialogGuide3);
        }
        private static bool IsGuideBetween(StarShowGuideStep from, StarShowGuideStep to)
        {
            return IsGuideBetween(from, to, true);
        }
        private static bool IsGuideBetween(StarShowGuideStep from, StarShowGuideStep to, bool include)
        {
            if (include)
            {
                return CompareGuideStep(s_CurGuideStep, from) >= 0 && CompareGuideStep(s_CurGuideStep, to) <= 0;
            }
            return CompareGuideStep(s_CurGuideStep, from) > 0 && CompareGuideStep(s_CurGuideStep, to) < 0;
        }
        /// <summary>
        /// Compares list positions, not enum values. Unlisted steps sit at -1, below every listed
        /// one.
        /// </summary>
        private static int CompareGuideStep(StarShowGuideStep step1, StarShowGuideStep step2)
        {
            if (SortedGuideStep != null)
            {
                return SortedGuideStep.IndexOf(step1).CompareTo(SortedGuideStep.IndexOf(step2));
            }
            return 0;
        }
        public static void StartReguide()
        {
            // Only a guide that has not started (Guider) or is at Max is restarted. Any other
            // position is left alone.
            if (s_CurGuideStep == StarShowGuideStep.Guider || s_CurGuideStep == StarShowGuideStep.Max)
            {
                if (SortedGuideStep != null)
                {
                    int curIndex = SortedGuideStep.IndexOf(StarShowGuideStep.Guider) + 1;
                    if (curIndex < SortedGuideStep.Count)
                    {
                        // Skips Guider itself and lands on the step after it in the list.
                        s_CurGuideStep = SortedGuideStep[curIndex];
                    }
                }
            }
        }
        public static bool IsGuideFriendInfoList(List<FriendInfo> friendList)
        {
            // True only for a one-entry list holding the cached guide NPC instance itself,
            // compared by reference.
            return friendList != null && friendList.Count == 1 && friendList[0] == GuideNPC;
        }
        public static string GetHelpString(StarShowTabType m_CurTabType)
        {
            if (s_HelpDic != null && s_HelpDic.ContainsKey(m_CurTabType))
            {
                return s_HelpDic[m_CurTabType];
            }
            return null;
        }

        public static void RegistOnChangeTips(Callback<bool> onTipsChange)
        {
            // Listeners are combined into one multicast delegate and called by the HasTips setter
            // on every change.
            s_OnTipsChange += onTipsChange;
        }

        public static void UnRegistOnChangeTips(Callback<bool> onTipsChange)
        {
            s_OnTipsChange -= onTipsChange;
        }

        /// <summary>
        /// Clears this friend's invite and rebuilds the global max from scratch, because
        /// RefreshInvitedValidTimeMax can only raise it. The friend is zeroed first so that its old
        /// time no longer counts in the rebuild.
        /// </summary>
        private static void SetFriendUnInvited(StarShowFriendInfo info)
        {
            if (info != null)
            {
                info.m_InvitedValidTime = 0;
                s_InvitedValidTimeMax = 0;
                if (s_FriendInfoDic != null)
                {
                    foreach (StarShowFriendInfo starShowInfo in s_FriendInfoDic.Values)
                    {
                        if (starShowInfo != null && !starShowInfo.m_IsMement)
                            RefreshInvitedValidTimeMax(starShowInfo.m_InvitedValidTime);
                    }
                }
            }
        }

        private static void RefreshInvitedValidTimeMax(uint invitedValidTime)
        {
            // Raise-only update. Lowering happens only through the full rebuild in
            // SetFriendUnInvited.
            if (invitedValidTime > s_InvitedValidTimeMax)
                s_InvitedValidTimeMax = invitedValidTime;
        }
    }
}
