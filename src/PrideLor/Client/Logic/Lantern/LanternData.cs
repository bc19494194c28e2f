/*
 * Keeps the client-side state of lantern mode in static fields, together with the methods that
 * fill, query and reset it. Server result messages come in through the Serialize and Set methods,
 * which mostly overwrite fields with the message's values or list objects. UI code reads the
 * fields directly and uses the lookup helpers to find zones, stages, star rewards, pieces and
 * friend records by index. Stage-end handling sets m_IsSuc first, and SetLanternEndData then
 * relies on it to update stars, activations and best progress. The guide step, the friend stamina
 * lists and the zone and stage selection are shared state that several methods change in place,
 * and ClearLanternData puts much of it back to defaults.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Network;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Loading;

namespace PrideLor.Client.Logic.Lantern
{
    /// <summary>
    /// Every member shown is static, so all screens and handlers share one copy of this state.
    /// Nothing here locks, so reads and writes depend on the caller's order, for example the entry
    /// method setting m_IsSuc before SetLanternEndData reads it.
    /// </summary>
    public class LanternData
    {
        /// <summary>
        /// 魔灯模式关卡最大星级数
        /// </summary>
        public const byte MAX_STAR_GAINED = 3; //通关时最大星级

        #region 数据
        //魔灯基础数据
        public static ushort m_MyRank = 0;                                      //自己的星数排名
        /// <summary>
        /// Set by RefreshMyLanternRank. SetLanternEndData raises it only after a successful
        /// main-plot stage, and only when the newly activated zone index is larger.
        /// </summary>
        public static byte m_MyBestZone = 0;                                    //自己的最高章节
        /// <summary>
        /// Raised by SetLanternEndData in the same way as the best zone, but compared on its own,
        /// without looking at the zone.
        /// </summary>
        public static byte m_MyBestStage = 0;                                   //自己的最高关卡
        public static string m_MyBestZoneName = string.Empty;                   //自己的最高章节名
        public static string m_MyBestStageName = string.Empty;                  //自己的最高关卡名
        /// <summary>
        /// Set from the base info message when lantern mode opens, then overwritten with the
        /// server's total after each stage end. AchieveStarReward compares it with each reward's
        /// star demand.
        /// </summary>
        public static ushort m_StarCount = 0;                                   //当前的魔灯星数
        /// <summary>
        /// SerializeLanternData replaces this with the message's list object. GetCurStarRewardIndex
        /// sorts it in place, so its order can change after that call.
        /// </summary>
        public static List<LanternStarRewardInfo> m_StarRewardList =            //星级奖励的列表
            new List<LanternStarRewardInfo>();
        public static string m_StarDustName = string.Empty;       				// 星尘的名称
        public static string m_StarDustPicName = string.Empty; 					// 星尘的图片
        public static ushort m_StarDustDemanded = 0;           					//解锁星尘故事所需要的星数要求
        public static ushort m_StarDustCount = 0;                               // 星尘数量
        /// <summary>
        /// Copied from the base info message. ClearLanternData resets it to false.
        /// </summary>
        public static bool m_StarDustStroy = false;                             //是否可以观看星尘故事
        /// <summary>
        /// SerializeLanternData always sets this to true, whatever the message holds. Only
        /// ClearLanternData sets it back to false.
        /// </summary>
        public static bool m_StarDustGuide = false;                             //是否可以查看星尘功能的说明

        //体力相关所需要静态数据
        public static ushort m_CurCrystalCount = 0;                             //玩家现拥有的体力水晶数量
        /// <summary>
        /// Paired with m_CurCrystalCount. ChangeAcceptList adds received stamina to the current
        /// count and leaves this limit as it is.
        /// </summary>
        public static ushort m_MaxCrystalCount = 0;                             //当前体力上限
        /// <summary>
        /// A float countdown taken from the base info message. Nothing in this class counts it
        /// down.
        /// </summary>
        public static float m_CrystalCountdown = 0;                             //距离下一体力恢复剩余时间
        /// <summary>
        /// Emptied by ClearLanternCrystalInfo, then replaced with the list from the VIP crystal
        /// message.
        /// </summary>
        public static List<LanternCrystalTradeInfo> m_CrystalTradeList =        //水晶兑换列表
            new List<LanternCrystalTradeInfo>();
        /// <summary>
        /// Used with the used count in RemainVipTradeCount.
        /// </summary>
        public static uint m_CrystalTradeVipMaxCount = 0;                       //VIP水晶兑换最大数量
        public static uint m_CrystalTradeVipCurCount = 0;                       //VIP水晶已用兑换数量
        /// <summary>
        /// Taken from the message's money type field in SerializeVipBuyCrystalInfo.
        /// </summary>
        public static byte m_CrystallTradeMoneyType = 0;                        //水晶兑换使用的货币类型

        //章节界面里的内容
        public static List<uint> m_StageHelpPropList = new List<uint>();        //章节界面里需要的所有穿top的Prop的id
        /// <summary>
        /// SetLanternEndData checks this flag. Best zone and stage progress are raised only when it
        /// is true and the stage succeeded.
        /// </summary>
        public static bool m_IsChooseMainPlot = false;                          //玩家是否选择的是主线剧情
        public static bool m_IsChooseThemedPlot = false;                        //玩家是否选择的是特殊剧情
        public static byte m_ChoosedZone = 0;                                   //当前玩家选择的是哪个章节
        public static byte m_ChoosedStage = 0;                                  //当前玩家选择的是哪个关卡
        /// <summary>
        /// 0 means no new stage was recorded. SetLanternEndData sets it to 0 on failure or when the
        /// server reports the stage just played.
        /// </summary>
        public static byte m_NewActivedStage = 0;                               //刚完成的魔灯关卡激活了新魔灯关卡的ID
        /// <summary>
        /// Must be non-null before calling GetStageBriefInfoByIndex, CheckLanternStageByIndex,
        /// GetLanternStagePageList or GetCurZoneStagePageByIndex. Those methods read its stage list
        /// without a null check.
        /// </summary>
        public static LanternInstanceZoneCompleteInfo m_CurZoneInfo = null;     //当前选择章节的信息
        /// <summary>
        /// When this is non-null, SetLanternEndData and OnQuickFinishParcloseSuc look up its stage
        /// in m_CurZoneInfo. So m_CurZoneInfo must also be set whenever this one is.
        /// </summary>
        public static LanternZoneStageCompleteInfo m_CurStageInfo = null;       //当前选择的关卡的信息
        /// <summary>
        /// Emptied together with m_StroyLineList by ClearLanternStoryData.
        /// </summary>
        public static List<byte> m_StroyNpcList = new List<byte>();             //魔灯剧情对白NpcID列表
        public static List<LanternStroyInfo> m_StroyLineList =                  //魔灯剧情台词信息列表
            new List<LanternStroyInfo>();

        //魔灯结算界面
        public static bool m_IsSuc = false;                                     //是否成功闯过当前关卡
        /// <summary>
        /// Stars earned in the last finished stage, from the end data. MAX_STAR_GAINED is the
        /// per-stage upper bound.
        /// </summary>
        public static byte m_Star = 0;                                          //获取的魔灯星星数
        /// <summary>
        /// Experience from the last stage end. ClearLanternStageEndData leaves it unchanged.
        /// </summary>
        public static uint m_Exp = 0;                                           //获取的魔灯经验
        public static List<LanternStageEndInfo> m_PlayerScore =                 //所有玩家分数列表
            new List<LanternStageEndInfo>();
        /// <summary>
        /// SerializeStageEndData replaces this with the message's list. The multi-player end path
        /// does not touch it.
        /// </summary>
        public static List<uint> m_NpcScore = new List<uint>();                 //你登列表NPC分数
        public static List<LanternTargetInfo> m_TargetInfo =                    //关卡目标列表
            new List<LanternTargetInfo>();
        /// <summary>
        /// Replaced with the end data's reward list by SetLanternEndData. ClearLanternStageEndData
        /// empties it.
        /// </summary>
        public static List<RewardItemElem> m_RewardList =  						//物品列表
            new List<RewardItemElem>();			 								
        /// <summary>
        /// Replaced with the end data's piece rewards. Each entry is also added into the owned
        /// counts in m_ListPiece.
        /// </summary>
        public static List<LanternPieceRewardInfo> m_PieceRewardList =          //奖励碎片列表
            new List<LanternPieceRewardInfo>();
        /// <summary>
        /// Only SerializeStageEndData sets this. The multi-player end path leaves the earlier
        /// value.
        /// </summary>
        public static int m_Money = 0;                                          //玩家在关卡中赚到的钱数量
        public static bool m_HasEndStroy = false;                               //是否有过关剧情

        /// <summary>
        /// Nothing in this class reads or writes it.
        /// </summary>
        public static LanternZoneWndParam m_TempParam = null;                   //临时数据，储存从章节界面中的得到的数据，返回时需要用

        //前10阶段用的 帮助界面所需要的数据
        public static string m_strHelpContent = string.Empty;   //mkc格式帮助文本
        public static string m_strHelpTitle = string.Empty;     //标题文本
        /// <summary>
        /// Copied from the base info message and reset by ClearLanternData.
        /// </summary>
        public static bool m_HasNewMainStage = false;  			//是否有主线阶段未通关
        public static bool m_HasNewThemedStage = false;  		//是否有特殊阶段未通关
        /// <summary>
        /// Overwritten with the server's count by RefreshFriendInviteInfo and SerializeLanternData.
        /// </summary>
        public static ushort m_FriendHelpChance = 0;    		//剩余好友帮助次数
        /// <summary>
        /// Grows through RefreshFriendInviteInfo and never shrinks there. CheckFriendCanInvited
        /// refuses any ID in it.
        /// </summary>
        public static List<uint> m_ListInvalidFriendID = new List<uint>();   //已经用过的好友ID
        /// <summary>
        /// Owned pieces, keyed by m_PieceIndex for lookups. Reset and Add change m_PieceCount only
        /// on the first entry whose index matches.
        /// </summary>
        public static List<LanternPieceInfo> m_ListPiece = new List<LanternPieceInfo>();     //碎片拥有者模型列表
        public static List<LanternPictureInfo> m_ListTotlePicName = new List<LanternPictureInfo>();  //碎片ID与张数

        //图片名称列表
        public static List<LanternPictureInfo> m_ListMainStagePicName = new List<LanternPictureInfo>();   //主题关卡图集名称列表
        /// <summary>
        /// Emptied by ClearLanternData. Nothing in this class fills it.
        /// </summary>
        public static List<LanternPictureInfo> m_ListThemedStagePicName = new List<LanternPictureInfo>(); //特殊关卡图集名称列表

        //章节ID
        public static List<LanternInstanceZoneBriefInfo> m_InstanceZoneList =   //所有供玩家选择的章节列表
            new List<LanternInstanceZoneBriefInfo>();

        //体力数据
        public static uint m_nOnceGetVitNum = 0;                                //每次获取能量值
        /// <summary>
        /// AlertCount shows accept alerts only while m_nGetVitNum is below this daily cap.
        /// </summary>
        public static uint m_nDailyMaxGetVitNum = 0;                            //每日能获得的最大体力值
        /// <summary>
        /// Raised by ChangeAcceptList by the total received in one batch.
        /// </summary>
        public static uint m_nGetVitNum = 0;                                    //玩家收到的体力值
        /// <summary>
        /// Stored by SetLanternVitInfo and SerializeLanternData and not interpreted here.
        /// </summary>
        public static uint m_nGiveGetVitResetTime = 0;                          //赠送与接受重置时间戳
        /// <summary>
        /// Keyed by friend role ID. InitFriendList builds it from the whole local friend list, then
        /// overlays the server's stamina fields on matching IDs.
        /// </summary>
        public static Dictionary<uint, LanternVitFriendInfo> m_VitFriendMap =   //体力信息好友id映射
            new Dictionary<uint, LanternVitFriendInfo>();
        /// <summary>
        /// InitFriendList adds every friend to this list, not just those who can still be sent
        /// stamina. SortSendUser moves the ones already sent to the end.
        /// </summary>
        public static List<uint> m_SendIdList = new List<uint>();               //可以赠送列表
        /// <summary>
        /// Holds only friends with stamina waiting (m_nGetVitNum &gt; 0 at init). ChangeAcceptList
        /// removes entries after they are accepted or fail with the checked code.
        /// </summary>
        public static List<uint> m_AcceptIdList = new List<uint>();             //可以接受列表
        /// <summary>
        /// Counts friends whose m_nGiveVitNum is 0 at init. ChangeSendList lowers it once per
        /// successful send.
        /// </summary>
        public static uint m_SendIdCount = 0;                                   //剩余可以赠送的好友数量

        //扫荡相关的数据
        public static bool m_SweepSwitch = false;   //是否有扫荡功能 
        /// <summary>
        /// Set by SerializeSweepInfo or the base info message.
        /// </summary>
        public static uint m_SweepTicketId = 0;     //扫荡券的索引ID
        /// <summary>
        /// Stored from messages. OnQuickFinishParcloseSuc leaves it unchanged.
        /// </summary>
        public static ushort m_SweepTicketCount = 0;    //目前所拥有的扫荡卷的数量
        /// <summary>
        /// Reset by ClearLanternData. Nothing else in this class sets it.
        /// </summary>
        public static bool m_bAlredyShowTips = false;   //已经提示过跳转魔灯

        //魔灯10连抽数据
        public static byte m_nCurMoneyType = 0;                         //当前魔灯10连抽的货币类型
        /// <summary>
        /// Cost of the current ten-draw, paired with the money type in m_nCurMoneyType.
        /// </summary>
        public static uint m_nCurMoneyCount = 0;                        //当前魔灯10连抽的货币消耗数量
        public static byte m_nNextMoneyType = 0;                        //下一个（打折）魔灯10连抽的货币类型
        /// <summary>
        /// Set by SetLanternTenTimeInfo. ClearLanternData zeroes the current and next type and
        /// count but leaves the reset time and draw counts.
        /// </summary>
        public static uint m_nNextMoneyCount = 0;                       //下一个（打折）魔灯10连抽的货币数量
        /// <summary>
        /// Stored by SetLanternTenTimeInfo and not used further here.
        /// </summary>
        public static uint m_nFreeTenTimeReset = 0;                     //魔灯每日首个10连抽重置时间
        public static ushort m_nFreeTenTimeCount = 0;                   //魔灯免费10连抽的次数
        /// <summary>
        /// Nothing in this class sets this.
        /// </summary>
        public static ushort m_nTenTimeCount = 0;                       //魔灯的总抽奖次数

        // 合作支线数据
        public static uint m_MultiTargetMark = 0;  									// 阵营目标分数
        /// <summary>
        /// SetMutliStageEndData compares this with m_MultiTargetMark to decide success.
        /// </summary>
        public static uint m_PlayersMark = 0;	   									// 我方当前分数
        
        #endregion

        #region 属性
        /// <summary>
        /// 是否完成了所有新手引导
        /// </summary>
        private static bool m_FinishAllGuide = false;
        /// <summary>
        /// Read-only from outside. Only SerializeGuide, FinishGuideStep (at SingleFinish) and
        /// ClearLanternData change the backing field.
        /// </summary>
        public static bool FinishAllGuide
        {
            get { return m_FinishAllGuide; }
        }
        
        /// <summary>
        /// 需要展示的提示（领取体力）的次数
        /// </summary>
        public static int AlertCount
        {
            get
            {
                // The result stays 0 when the daily cap is reached or the accept list is null.
                int count = 0;

                // Example: with a daily max of 50 and 50 already received, the condition fails and
                // no alert is counted, however many friends are waiting. With 30 received and
                // three waiting friends, it returns 3.
                if (m_nGetVitNum < m_nDailyMaxGetVitNum && m_AcceptIdList != null)
                {
                    count = m_AcceptIdList.Count;
                }

                return count;
            }
        }

        /// <summary>
        /// 玩家当前VIP在魔灯层中剩余的兑换水晶次数
        /// </summary>
        public static uint RemainVipTradeCount
        {
            get
            {
                // Both counts are unsigned, so the check stops a wrap-around. Example: max 5 and
                // used 7 gives 0, not a huge value. Max 5 and used 2 gives 3.
                if (m_CrystalTradeVipCurCount < m_CrystalTradeVipMaxCount)
                {
                    return m_CrystalTradeVipMaxCount - m_CrystalTradeVipCurCount;
                }

                return 0;
            }
        }

        /// <summary>
        /// 合作支线 需要达到的目标 分数
        /// </summary>
        public static uint MultiTargetMark
        {
            get { return m_MultiTargetMark; }
            // A plain setter. SetMutliStageEndData writes the backing field directly.
            set { m_MultiTargetMark = value; }
        }

        /// <summary>
        /// 合作支线 目前的得分
        /// </summary>
        public static uint PlayersMark
        {
            get { return m_PlayersMark; }
            set { m_PlayersMark = value; }
        }
        #endregion

        #region 魔灯新手引导相关
        /// <summary>
        /// 玩家当前的魔灯新手引导步骤
        /// </summary>
        private static LanternGuideStep m_CurLanternGuideStep = LanternGuideStep.None;
        /// <summary>
        /// Read-only from outside. SerializeGuide, FinishGuideStep, GotoNextGuide, GoToPrevGuide,
        /// StartReguide and ClearLanternData change the backing field.
        /// </summary>
        public static LanternGuideStep CurLanternGuideStep
        {
            get { return m_CurLanternGuideStep; }
        }

        /// <summary>
        /// 魔灯商店新手引导中存在一个对话状态，此时不能够跳步骤，故做判断
        /// </summary>
        public static bool IsLanternMallGuide
        {
            get
            {
                // True only on MallIntro and MallExchange. Callers use this to refuse skipping a
                // step during the mall guide dialogue.
                return m_CurLanternGuideStep == LanternGuideStep.MallIntro
                    || m_CurLanternGuideStep == LanternGuideStep.MallExchange;
            }
        }


        #endregion

        #region 体力相关
        /// <summary>
        /// 魔灯初始化体力信息
        /// </summary>
        /// <param name="perVit">每次获取能量值</param>
        /// <param name="maxVit">每日能获得的最大体力值</param>
        /// <param name="getVit">玩家收到的体力值</param>
        /// <param name="resetTime">赠送与接受重置时间戳</param>
        public static void SetLanternVitInfo(uint perVit, uint maxVit, uint getVit, uint resetTime)
        {
            // Only stores the values. It does not touch the friend lists or the accept alert
            // count, which read them later.
            m_nOnceGetVitNum = perVit;
            m_nDailyMaxGetVitNum = maxVit;
            m_nGetVitNum = getVit;
            m_nGiveGetVitResetTime = resetTime;
        }

        /// <summary>
        /// 魔灯10连抽数据
        /// </summary>
        /// <param name="curType"></param>
        /// <param name="curCount"></param>
        /// <param name="nextType"></param>
        /// <param name="nextCount"></param>
        /// <param name="resetTime"></param>
        public static void SetLanternTenTimeInfo(byte curType, uint curCount, byte nextType, uint nextCount, uint resetTime)
        {
            // Stores all five values as given. The free and total draw counts are not touched
            // here.
            m_nCurMoneyType = curType;
            m_nCurMoneyCount = curCount;
            m_nNextMoneyType = nextType;
            m_nNextMoneyCount = nextCount;
            m_nFreeTenTimeReset = resetTime;
        }
        #endregion

        #region 魔灯数据
        /// <summary>
        /// 接收并解析魔灯打开时的Msg
        /// </summary>
        /// <param name="msg"></param>
        public static void SerializeLanternData(GameMsg_S2C_GetLanternBaseInfoResult msg)
        {
            // Most fields below take the message's values directly. List fields end up referring
            // to the message's own list objects, so later in-place changes such as sorting or
            // piece counts act on those objects.
            m_StarCount = msg.m_StarCount;
            m_StarRewardList = msg.m_StarRewardList;
            m_StarDustName = msg.m_StarDustName;
            m_StarDustPicName = msg.m_StarDustPicName;
            m_StarDustDemanded = msg.m_StarDustDemanded;
            m_StarDustCount = msg.m_StarDustCount;
            m_StarDustStroy = msg.m_StarDustStroy;
            // Set to true whether or not the message carries a matching flag.
            m_StarDustGuide = true;
            m_CurCrystalCount = msg.m_CurCrystalCount;
            m_MaxCrystalCount = msg.m_MaxCrystalCount;
            m_CrystalCountdown = msg.m_CrystalCountdown;
            // From here down, the help text, new-stage flags, friend help data, piece data,
            // stamina settings and sweep data all come from the same message.
            m_StageHelpPropList = msg.m_StageHelpPropList;

            m_strHelpTitle = msg.m_strHelpTitle;
            m_strHelpContent = msg.m_strHelpContent;
            m_HasNewMainStage = msg.m_bHasNewMainStage;
            m_HasNewThemedStage = msg.m_bHasNewThemedStage;
            m_FriendHelpChance = msg.m_nFriendHelpChance;
            m_ListInvalidFriendID = msg.m_ListInvalidFriendID;
            m_ListPiece = msg.m_ListPiece;
            m_ListTotlePicName = msg.m_ListTotlePicName;

            // These four stamina settings match what SetLanternVitInfo writes. Either path can be
            // the latest source.
            m_nOnceGetVitNum = msg.m_nOnceGetVitNum;
            m_nDailyMaxGetVitNum = msg.m_nDailyMaxGetVitNum;
            m_nGetVitNum = msg.m_nGetVitNum;
            m_nGiveGetVitResetTime = msg.m_nGiveGetVitResetTime;

            m_SweepSwitch = msg.m_SweepSwitch;
            m_SweepTicketId = msg.m_SweepTicketId;
            m_SweepTicketCount = msg.m_SweepTicketCount;
        }

        /// <summary>
        /// 接收并解析魔灯兑换水晶数据
        /// </summary>
        /// <param name="msg"></param>
        public static void SerializeVipBuyCrystalInfo(GameMsg_S2C_GetVipBuyCrystalInfoResult msg)
        {
            // Empties the list object held now before the field points at the message's list, so
            // the old list is empty even if something else still refers to it.
            ClearLanternCrystalInfo();                                                  //重置水晶兑换数据

            m_CrystalTradeList = msg.m_CrystalTradeList;
            m_CrystalTradeVipMaxCount = msg.m_CrystalTradeVipMaxCount;
            m_CrystalTradeVipCurCount = msg.m_CrystalTradeVipCurCount;
            m_CrystallTradeMoneyType = msg.m_MoneyType;
        }


        /// <summary>
        /// 接收并解析合作支线魔灯关卡结算时的Msg
        /// </summary>
        /// <param name="msg"></param>
        public static void SetMutliStageEndData(GameMsg_S2C_LanternStageMultiEnd msg)
        {
            // A null message is ignored and leaves all end-of-stage fields as they were.
            if (msg != null)
            {
                LanternEndDataInfo endInfo = msg.lanternEndData;

                // Both marks are stored before success is decided. PlayersMark and MultiTargetMark
                // read them back.
                m_MultiTargetMark = msg.m_uTargetMark;
                m_PlayersMark = msg.m_uPlayersMark;

                // 判断多人合作支线成功情况
                if (m_MultiTargetMark <= m_PlayersMark)
                {
                    m_IsSuc = true;
                }
                else
                {
                    m_IsSuc = false;
                }

                // Called after m_IsSuc is set, because SetLanternEndData reads m_IsSuc to decide
                // star and activation updates.
                SetLanternEndData(endInfo);
            }
        }

        /// <summary>
        /// 接收并解析魔灯关卡结算时的Msg
        /// </summary>
        /// <param name="msg"></param>
        public static void SerializeStageEndData(GameMsg_S2C_LanternStageEnd msg)
        {
            if (msg != null)
            {
                // m_IsSuc must be assigned before SetLanternEndData runs below. The score lists
                // and money are replaced with the message's values.
                m_IsSuc = msg.m_IsSuc;
                m_PlayerScore = msg.m_PlayerScore;
                m_NpcScore = msg.m_NpcScore;
                m_TargetInfo = msg.m_TargetInfo;
                m_Money = msg.m_Money;
                LanternEndDataInfo endInfo = msg.lanternEndData;

                // Shares the stars, rewards, pieces, activation and best-progress handling with
                // the multi-player path.
                SetLanternEndData(endInfo);
            }
        }

        /// <summary>
        /// 清空魔灯数据记录
        /// </summary>
        public static void ClearLanternData()
        {
            // Resets rank, star, selection, help, story, stage-end, friend help, picture, zone,
            // ten-draw, multi-mark and guide state. The crystal trade list and VIP counts, the
            // stamina settings and friend stamina lists, the sweep data and m_Exp are left as they
            // are.
            m_MyRank = 0;
            m_MyBestZone = 0;
            m_MyBestStage = 0;
            m_MyBestZoneName = string.Empty;
            m_MyBestStageName = string.Empty;
            m_StarCount = 0;
            // Lists are emptied in place with Clear rather than replaced, so anything that still
            // holds a reference sees them empty.
            m_StarRewardList.Clear();
            m_StarDustName = string.Empty;
            m_StarDustPicName = string.Empty;
            m_StarDustDemanded = 0;
            m_StarDustCount = 0;
            m_StarDustStroy = false;
            m_StarDustGuide = false;
            m_CurCrystalCount = 0;
            m_MaxCrystalCount = 0;
            m_CrystalCountdown = 0;
            m_StageHelpPropList.Clear();
            m_IsChooseMainPlot = false;
            m_IsChooseThemedPlot = false;
            m_ChoosedZone = 0;
            m_ChoosedStage = 0;
            m_NewActivedStage = 0;
            m_CurZoneInfo = null;
            m_CurStageInfo = null;

            m_strHelpTitle = string.Empty;
            m_strHelpContent = string.Empty;

            // The story and stage-end helpers are reused so these resets match what the screens do
            // on their own.
            ClearLanternStoryData();
            ClearLanternStageEndData();
            m_HasNewMainStage = false;
            m_HasNewThemedStage = false;
            m_FriendHelpChance = 0;
            m_ListInvalidFriendID.Clear();
            m_ListPiece.Clear();
            m_ListTotlePicName.Clear();

            m_ListMainStagePicName.Clear();
            m_ListThemedStagePicName.Clear();

            m_InstanceZoneList.Clear();
            m_bAlredyShowTips = false;

            m_nCurMoneyType = 0;
            m_nCurMoneyCount = 0;
            m_nNextMoneyType = 0;
            m_nNextMoneyCount = 0;

            m_MultiTargetMark = 0;
            m_PlayersMark = 0;

            // Also drops the finished-guide flag, so the guide state reads as not started until
            // SerializeGuide runs again.
            m_CurLanternGuideStep = LanternGuideStep.None;
            m_FinishAllGuide = false;
        }


        /// <summary>
        /// 清空魔灯兑换水晶数据
        /// </summary>
        public static void ClearLanternCrystalInfo()
        {
            // Called by SerializeVipBuyCrystalInfo before it swaps in the new list.
            m_CrystalTradeList.Clear();
        }

        /// <summary>
        /// 清空魔灯剧情对话数据
        /// </summary>
        public static void ClearLanternStoryData()
        {
            m_StroyNpcList.Clear();
            m_StroyLineList.Clear();
        }


        /// <summary>
        /// 清空魔灯关卡结算数据
        /// </summary>
        public static void ClearLanternStageEndData()
        {
            // Resets the result screen data. m_Exp and m_NewActivedStage keep their last values.
            m_IsSuc = false;
            m_Star = 0;
            m_PlayerScore.Clear();
            m_NpcScore.Clear();
            m_TargetInfo.Clear();
            m_RewardList.Clear();
            m_PieceRewardList.Clear();
            m_Money = 0;
            m_HasEndStroy = false;
        }

        /// <summary>
        /// 清空魔灯体力界面数据
        /// </summary>
        public static void ClearLanternVitData()
        {
            // Called first by InitFriendList, so each friend stamina message rebuilds the map and
            // both lists from scratch.
            m_VitFriendMap.Clear();
            m_SendIdList.Clear();
            m_AcceptIdList.Clear();
            m_SendIdCount = 0;
        }

        /// <summary>
        /// 刷新自己的魔灯排名情况
        /// </summary>
        /// <param name="rank"></param>
        /// <param name="bestZone"></param>
        /// <param name="bestStage"></param>
        public static void RefreshMyLanternRank(ushort rank, byte bestZone, byte bestStage)
        {
            // Overwrites rank and best progress outright, unlike SetLanternEndData, which only
            // raises them.
            m_MyRank = rank;
            m_MyBestZone = bestZone;
            m_MyBestStage = bestStage;
        }

        /// <summary>
        /// SavaData转化为新手引导步骤
        /// </summary>
        /// <param name="finishStep"></param>
        public static void SerializeGuide(LanternGuideStep finishStep)
        {
            // finishStep is the last step already finished. Anything below None means nothing is
            // saved, and the guide starts at None.
            if (finishStep < LanternGuideStep.None)
            {
                m_CurLanternGuideStep = LanternGuideStep.None;
                m_FinishAllGuide = false;
            }
            else if (finishStep >= LanternGuideStep.Max - 1)
            {
                m_CurLanternGuideStep = LanternGuideStep.Max;
                m_FinishAllGuide = true;
            }
            else
            {
                // Otherwise the current step becomes the one after the finished step. Example: a
                // saved finishStep of None makes the current step the value right after None.
                m_CurLanternGuideStep = finishStep + 1;
                m_FinishAllGuide = false;
            }
        }

        /// <summary>
        /// 完成引导中的一步
        /// </summary>
        public static void FinishGuideStep(LanternGuideStep step)
        {
            ///完成引导中的一步，主要有两步:引导信息上传服务器,解锁任务按钮（解锁按钮任务通知可能要等任务系统做完）
            if (step == m_CurLanternGuideStep)
            {
                // Runs only when the given step is the current one, so repeated or stale calls
                // send nothing. The current step is not advanced here; GotoNextGuide does that.
                GameMsg_C2S_LanternUpdateGuide msg = new GameMsg_C2S_LanternUpdateGuide();
                msg.m_FinishGuideId = m_CurLanternGuideStep;
                NetworkMgr.SendMsg(msg);

                // Reaching SingleFinish marks the guide as finished even though
                // m_CurLanternGuideStep stays below Max.
                if (m_CurLanternGuideStep == LanternGuideStep.SingleFinish)
                {
                    m_FinishAllGuide = true;
                }

                // Each of these four steps broadcasts its own fixed uint value on the
                // QuestFunction channel. Other steps broadcast nothing.
                if (step == LanternGuideStep.LobbyCreateRoom)
                {
                    Messenger<uint>.Broadcast("QuestFunction", 33, MessengerMode.DONT_REQUIRE_LISTENER);
                }
                else if (step == LanternGuideStep.MultiIntro)
                {
                    Messenger<uint>.Broadcast("QuestFunction", 34, MessengerMode.DONT_REQUIRE_LISTENER);
                }
                else if (step == LanternGuideStep.MallExchange)
                {
                    Messenger<uint>.Broadcast("QuestFunction", 36, MessengerMode.DONT_REQUIRE_LISTENER);
                }
                else if (step == LanternGuideStep.SingleFinish)
                {
                    Messenger<uint>.Broadcast("QuestFunction", 35, MessengerMode.DONT_REQUIRE_LISTENER);
                }
            }//if
        }

        /// <summary>
        /// 切换到下一个新手引导步骤
        /// </summary>
        public static void GotoNextGuide()
        {
            // Plain enum arithmetic with no bound check. Calling it at Max gives a value past Max,
            // which IsLanternGuiding treats as not guiding.
            m_CurLanternGuideStep += 1;
        }

        public static void GoToPrevGuide()
        {
            // No lower bound check. Calling it at None gives a value below None.
            m_CurLanternGuideStep -= 1;
        }

        /// <summary>
        /// 开始重新引导
        /// </summary>
        public static void StartReguide()
        {
            // Only a finished guide (step Max) is sent back to None. m_FinishAllGuide is left
            // unchanged.
            if (m_CurLanternGuideStep == LanternGuideStep.Max)
            {
                m_CurLanternGuideStep = LanternGuideStep.None;
            }
        }

        /// <summary>
        /// 反序列化扫荡数据
        /// </summary>
        /// <param name="sweepSwitch">是否有扫荡功能</param>
        /// <param name="sweepTicketId">扫荡券的索引ID</param>
        /// <param name="sweepTicketCount">目前所拥有的扫荡卷的数量</param>
        public static void SerializeSweepInfo(bool sweepSwitch, uint sweepTicketId, ushort sweepTicketCount)
        {
            // Overwrites the same three fields that SerializeLanternData fills from the base info
            // message.
            m_SweepSwitch = sweepSwitch;
            m_SweepTicketId = sweepTicketId;
            m_SweepTicketCount = sweepTicketCount;
        }
        #endregion

        #region 魔灯星星奖励相关
        /// <summary>
        /// 魔灯星级奖励返回用的排序
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private static int SortStarRewardList(LanternStarRewardInfo x, LanternStarRewardInfo y)
        {
            // Both indexes are bytes promoted to int, so the difference stays between -255 and 255
            // and sorts in ascending reward index.
            return x.m_RewardIndex - y.m_RewardIndex;
        }

        /// <summary>
        /// 获取当前应该领取的魔灯星级奖励的ID
        /// </summary>
        /// <returns></returns>
        public static byte GetCurStarRewardIndex()
        {
            // 0 is returned when the list is empty or every reward has already been gained.
            byte starRewardIndex = 0;
            //奖励列表排序
            m_StarRewardList.Sort(SortStarRewardList);
            int stepCount = m_StarRewardList.Count;
            for (int i = 0; i < stepCount; i++)
            {
                // The first reward not yet gained in index order wins. Example: indexes 1 and 2
                // gained and 3 not gained gives 3, whether or not enough stars are held.
                if (!m_StarRewardList[i].m_HasGained)
                {
                    starRewardIndex = m_StarRewardList[i].m_RewardIndex;
                    break;
                }
            }
            return starRewardIndex;
        }

        /// <summary>
        /// 判断当前换算完成的魔灯星数是否已经可以领取下一阶段的魔灯奖励了
        /// </summary>
        /// <returns></returns>
        public static bool AchieveStarReward()
        {
            bool b = false;
            int starRewardCount = m_StarRewardList.Count;
            for (int i = 0; i < starRewardCount; i++)
            {
                LanternStarRewardInfo info = m_StarRewardList[i];
                if (info != null)
                {
                    // A reward counts when its star demand is met and it is not yet gained.
                    // Example: with 12 stars and rewards needing 10 (gained) and 15, the result is
                    // false. At 15 stars it becomes true.
                    if (m_StarCount >= info.m_StarDemanded && !info.m_HasGained)
                    {
                        b = true;
                        break;
                    }
                }
                else
                {
                    Debug.LogError("LanternData AchieveStarReward failed.LanternStarRewardInfo can not be null.");
                }
            }
            return b;
        }

        /// <summary>
        /// 根据Index获取指定魔灯奖励信息
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public static LanternStarRewardInfo GetStarRewardInfoByIndex(byte index)
        {
            // Returns null when no reward has that index. Null entries are logged and skipped.
            LanternStarRewardInfo info = null;
            int starRewardCount = m_StarRewardList.Count;
            for (int i = 0; i < starRewardCount; i++)
            {
                LanternStarRewardInfo tmpInfo = m_StarRewardList[i];
                if (tmpInfo != null)
                {
                    if (tmpInfo.m_RewardIndex == index)
                    {
                        info = tmpInfo;
                        break;
                    }
                }
                else
                {
                    Debug.LogError("LanternData GetStarRewardInfoByIndex failed.LanternStarRewardInfo can not be null.");
                }
            }
            return info;
        }

        /// <summary>
        /// 根据ID领取魔灯奖励
        /// </summary>
        /// <param name="index"></param>
        public static void GetLanternStarRewardByIndex(byte index)
        {
            int starRewardCount = m_StarRewardList.Count;
            for (int i = 0; i < starRewardCount; i++)
            {
                LanternStarRewardInfo info = m_StarRewardList[i];
                if (info != null)
                {
                    if (info.m_RewardIndex == index)
                    {
                        // Marks only the local copy as gained, and only the first match. An
                        // unknown index changes nothing.
                        info.m_HasGained = true;
                        break;
                    }
                }
                else
                {
                    Debug.LogError("LanternData GetLanternStarRewardByIndex failed.LanternStarRewardInfo can not be null.");
                }
            }
        }
        #endregion

        #region 魔灯章节相关
        /// <summary>
        /// 根据ID获取章节基础信息
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public static LanternInstanceZoneBriefInfo GetZoneBriefInfoByIndex(byte index)
        {
            // A linear search by m_ZoneIndex that returns null on no match. SetLanternEndData uses
            // it to find the newly activated zone.
            LanternInstanceZoneBriefInfo info = null;
            int instanceZoneCount = m_InstanceZoneList.Count;
            for (int i = 0; i < instanceZoneCount; i++)
            {
                LanternInstanceZoneBriefInfo tmpInfo = m_InstanceZoneList[i];
                if (tmpInfo != null)
                {
                    if (tmpInfo.m_ZoneIndex == index)
                    {
                        info = tmpInfo;
                        break;
                    }
                }
                else
                {
                    Debug.LogError("LanternData GetZoneBriefInfoByIndex failed.LanternInstanceZoneBriefInfo can not be null.");
                }
            }
            return info;
        }

        /// <summary>
        /// 判断当前章节是不是第一章节
        /// </summary>
        /// <returns></returns>
        public static bool IsFirstZone()
        {
            bool isFirstZone = false;
            // An empty list, a null first entry or no current zone are each logged and give false.
            if (m_InstanceZoneList != null && m_InstanceZoneList.Count > 0)
            {
                LanternInstanceZoneBriefInfo info = m_InstanceZoneList[0];
                if (info != null)
                {
                    if (m_CurZoneInfo != null)
                    {
                        // Compares zone indexes, not list positions, so the first entry's index
                        // must equal the current zone's index.
                        isFirstZone = info.m_ZoneIndex == m_CurZoneInfo.m_ZoneIndex;
                    }
                    else
                    {
                        Debug.LogError("LanternData.IsFirstZone m_CurZoneInfo can not be null");
                    }
                }
                else
                {
                    Debug.LogError("LanternData.IsFirstZone info can not be null");
                }
            }
            else
            {
                Debug.LogError("LanternData.IsFirstZone m_InstanceZoneList can not be empty");
            }
            return isFirstZone;
        }

        /// <summary>
        /// 判断当前章节是不是最后一章节
        /// </summary>
        /// <returns></returns>
        public static bool IsLastZone()
        {
            bool isLastZone = false;
            if (m_InstanceZoneList != null && m_InstanceZoneList.Count > 0)
            {
                // Same checks as IsFirstZone, but against the last list entry.
                LanternInstanceZoneBriefInfo info = m_InstanceZoneList[m_InstanceZoneList.Count - 1];
                if (info != null)
                {
                    if (m_CurZoneInfo != null)
                    {
                        isLastZone = info.m_ZoneIndex == m_CurZoneInfo.m_ZoneIndex;
                    }
                    else
                    {
                        Debug.LogError("LanternData.IsLastZone m_CurZoneInfo can not be null");
                    }
                }
                else
                {
                    Debug.LogError("LanternData.IsLastZone info can not be null");
                }
            }
            else
            {
                Debug.LogError("LanternData.IsLastZone m_InstanceZoneList can not be empty");
            }
            return isLastZone;
        }

        /// <summary>
        /// 获取当前章节的下一个章节索引号
        /// </summary>
        /// <returns></returns>
        public static byte NextZoneIndex()
        {
            // 0 is returned on every failure path: no current zone, out of range or a null entry.
            byte zoneIndex = 0;
            if (m_CurZoneInfo != null && m_InstanceZoneList != null)
            {
                // If the current zone is not in the list, this gives -1, and adding 1 selects
                // position 0. On the last zone the position equals Count, which is out of range
                // and is logged.
                int listIndex = GetListIndexByZoneIndex(m_CurZoneInfo.m_ZoneIndex);
                listIndex += 1;
                if (listIndex > -1 && listIndex < m_InstanceZoneList.Count)
                {
                    LanternInstanceZoneBriefInfo info = m_InstanceZoneList[listIndex];
                    if (info != null)
                    {
                        zoneIndex = info.m_ZoneIndex;
                    }
                    else
                    {
                        Debug.LogError("LanternData.NextZoneIndex briefInfo can not be null");
                    }
                }
                else
                {
                    Debug.LogError("LanternData.NextZoneIndex index out of range");
                }
            }
            else
            {
                Debug.LogError("LanternData.NextZoneIndex m_InstanceZoneList can not be null");
            }
            return zoneIndex;
        }

        /// <summary>
        /// 获取当前章节的上一个章节索引号
        /// </summary>
        /// <returns></returns>
        public static byte PrevZoneIndex()
        {
            byte zoneIndex = 0;
            if (m_CurZoneInfo != null && m_InstanceZoneList != null)
            {
                // On the first zone this gives -1 and is logged as out of range. A zone missing
                // from the list gives -2 and is handled the same way.
                int listIndex = GetListIndexByZoneIndex(m_CurZoneInfo.m_ZoneIndex);
                listIndex -= 1;
                if (listIndex > -1 && listIndex < m_InstanceZoneList.Count)
                {
                    LanternInstanceZoneBriefInfo info = m_InstanceZoneList[listIndex];
                    if (info != null)
                    {
                        zoneIndex = info.m_ZoneIndex;
                    }
                    else
                    {
                        Debug.LogError("LanternData.NextZoneIndex briefInfo can not be null");
                    }
                }
                else
                {
                    Debug.LogError("LanternData.NextZoneIndex index out of range");
                }
            }
            else
            {
                Debug.LogError("LanternData.NextZoneIndex m_InstanceZoneList can not be null");
            }
            return zoneIndex;
        }

        /// <summary>
        /// 根据索引号获取章节基础信息在索引列表中的位置
        /// </summary>
        /// <param name="zoneIndex"></param>
        /// <returns></returns>
        public static int GetListIndexByZoneIndex(byte zoneIndex)
        {
            // -1 is returned when no zone has the index. NextZoneIndex and PrevZoneIndex add or
            // subtract from this position.
            int listIndex = -1;
            int instanceZoneCount = m_InstanceZoneList.Count;
            for (int i = 0; i < instanceZoneCount; i++)
            {
                LanternInstanceZoneBriefInfo info = m_InstanceZoneList[i];
                if (info != null)
                {
                    if (info.m_ZoneIndex == zoneIndex)
                    {
                        listIndex = i;
                        break;
                    }
                }
                else
                {
                    Debug.LogError("LanternData GetZoneBriefInfoByIndex failed.LanternInstanceZoneBriefInfo can not be null.");
                }
            }
            return listIndex;
        }

        /// <summary>
        /// 获取星尘索引号所在的章节列表中的位置
        /// 
        /// index == 0 获取第一页
        /// </summary>
        /// <returns></returns>
        public static int GetInstanceZonePage(byte index, int perPageCount)
        {
            int page = 0;
            int zoneOnPage = 0;
            int instanceZoneCount = m_InstanceZoneList.Count;

            // Counts the non-null zones before the first match. An index of 0 stops at the first
            // non-null entry, so the count is 0. With no match, the count is every non-null zone.
            for (int i = 0; i < instanceZoneCount; i++)
            {
                LanternInstanceZoneBriefInfo briefInfo = m_InstanceZoneList[i];
                if (briefInfo != null)
                {
                    if (briefInfo.m_ZoneIndex == index || index == 0)
                    {
                        break;
                    }
                    zoneOnPage++;
                }
                else
                {
                    Debug.LogError("LanternData GetInstanceZonePage failed.LanternInstanceZoneBriefInfo can not be null.");
                }
            }

            // perPageCount must be positive, because it is the divisor below. Zones in the first
            // half page stay on page 0.
            if (zoneOnPage < perPageCount / 2)
            {
                page = 0;
            }
            else
            {
                // 当且仅当剩余星尘所在位置处于每页前perPageCount/2个时，显示第1页星尘
                page = (zoneOnPage + perPageCount / 2) / perPageCount;
            }
 
            return page;
        }
        #endregion

        #region 魔灯关卡相关
        /// <summary>
        /// 根据ID获取魔灯关卡基础信息
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public static LanternZoneStageBriefInfo GetStageBriefInfoByIndex(byte index)
        {
            LanternZoneStageBriefInfo info = null;
            // Reads m_CurZoneInfo without a null check. It must already hold the chosen zone.
            List<LanternZoneStageBriefInfo> stageList = m_CurZoneInfo.m_StageList;
            int stageCount = stageList.Count;
            for (int i = 0; i < stageCount; i++)
            {
                LanternZoneStageBriefInfo tmpInfo = stageList[i];
                if (tmpInfo != null)
                {
                    if (tmpInfo.m_StageIndex == index)
                    {
                        info = tmpInfo;
                        break;
                    }
                }
                else
                {
                    Debug.LogError("LanternData GetStageBriefInfoByIndex failed.LanternZoneStageBriefInfo can not be null.");
                }
            }
            return info;
        }

        /// <summary>
        /// 判断当前关卡是否已经通关
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public static bool CheckLanternStageByIndex(byte index)
        {
            // True whenever any stage in the current zone has this index. Stage state fields are
            // not looked at.
            bool isRiched = false;
            List<LanternZoneStageBriefInfo> stageList = m_CurZoneInfo.m_StageList;
            int stageCount = stageList.Count;
            for (int i = 0; i < stageCount; i++)
            {
                LanternZoneStageBriefInfo tmpInfo = stageList[i];
                if (tmpInfo != null)
                {
                    if (tmpInfo.m_StageIndex == index)
                    {
                        isRiched = true;
                        break;
                    }
                }
                else
                {
                    Debug.LogError("LanternData GetStageBriefInfoByIndex failed.LanternZoneStageBriefInfo can not be null.");
                }
            }
            return isRiched;
        }

        /// <summary>
        /// 获取当前章节所有关卡的分页列表
        /// </summary>
        /// <param name="maxPerPage"></param>
        /// <returns></returns>
        public static List<LanternZoneStagePageInfo> GetLanternStagePageList(int maxPerPage)
        {
            List<LanternZoneStagePageInfo> totalList = new List<LanternZoneStagePageInfo>();
            int stageNum = m_CurZoneInfo.m_StageList.Count;                                     //当前章节的关卡数量
            // Rounds the page count up. Example: 10 stages at 4 per page gives 10 % 4 = 2, so 10/4
            // + 1 = 3 pages. maxPerPage must be positive. Zero stages gives zero pages and an
            // empty result.
            int pageNum = stageNum % maxPerPage == 0 ? stageNum / maxPerPage : (stageNum / maxPerPage) + 1;                      //这个数量除以每页最大数，多出来的就+1，就得到了总页数

            for (int i = 0; i < pageNum; i++)
            {
                LanternZoneStagePageInfo pageInfo = new LanternZoneStagePageInfo();
                pageInfo.m_Page = i;

                // Page i covers positions i*maxPerPage up to, but not including, (i+1)*maxPerPage.
                // In the example, page 2 covers 8 to 11 and keeps only 8 and 9 because of the j <
                // stageNum check.
                for (int j = i * maxPerPage; j < (i * maxPerPage) + maxPerPage; j++)
                {
                    if (j < stageNum)
                    {
                        // Null stages are skipped, so their page holds fewer entries. They also
                        // get no m_Page.
                        if (m_CurZoneInfo.m_StageList[j] != null)
                        {
                            // This write is what GetCurZoneStagePageByIndex later reads. Build the
                            // page list before asking a stage for its page.
                            m_CurZoneInfo.m_StageList[j].m_Page = i;        //在章节信息中记录每一关属于哪一页，以后就直接从章节信息中得到这个信息了
                            pageInfo.m_PageStageList.Add(m_CurZoneInfo.m_StageList[j]);
                        }
                    }
                }

                totalList.Add(pageInfo);
            }

            return totalList;
        }
        /// <summary>
        /// 根据ID获取魔灯关卡所在当前章节分页ID
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public static int GetCurZoneStagePageByIndex(byte index)
        {
            // Returns 0 when the stage is not found or pages have not been built yet. A stage's
            // page also defaults to 0.
            int page = 0;
            List<LanternZoneStageBriefInfo> stageList = m_CurZoneInfo.m_StageList;
            int stageCount = stageList.Count;
            for (int i = 0; i < stageCount; i++)
            {
                LanternZoneStageBriefInfo tmpInfo = stageList[i];
                if (tmpInfo != null)
                {
                    if (tmpInfo.m_StageIndex == index)
                    {
                        page = tmpInfo.m_Page;
                        break;
                    }
                }
                else
                {
                    Debug.LogError("LanternData GetCurZoneStagePageByIndex failed.LanternZoneStageBriefInfo can not be null.");
                }
            }
            return page;
        }
        #endregion

        #region 魔灯碎片色板及相关
        /// <summary>
        /// 根据ID获取碎片拥有者模型信息
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public static LanternPieceInfo GetPieceInfoByIndex(uint index)
        {
            // Returns null for an unknown piece index. Null entries are logged and skipped.
            LanternPieceInfo targetPiece = null;
            int pieceCount = m_ListPiece.Count;
            for (int i = 0; i < pieceCount; i++)
            {
                LanternPieceInfo info = m_ListPiece[i];
                if (info != null)
                {
                    if (info.m_PieceIndex == index)
                    {
                        targetPiece = info;
                        break;
                    }
                }
                else
                {
                    Debug.LogError("LanternData GetPieceInfoByIndex failed.LanternPieceInfo can not be null.");
                }
            }
            return targetPiece;
        }

        /// <summary>
        /// 重设碎片数量
        /// </summary>
        /// <param name="index"></param>
        /// <param name="count"></param>
        public static void ResetLanternPieceInfoByIndex(uint index, uint count)
        {
            int pieceCount = m_ListPiece.Count;
            for (int i = 0; i < pieceCount; i++)
            {
                LanternPieceInfo info = m_ListPiece[i];
                if (info != null)
                {
                    if (info.m_PieceIndex == index)
                    {
                        // Overwrites the count of the first matching piece. An unknown index is
                        // ignored without a log.
                        info.m_PieceCount = count;
                        break;
                    }
                }
                else
                {
                    Debug.LogError("LanternData ResetLanternPieceInfoByIndex failed.LanternPieceInfo can not be null.");
                }
            }
        }



        /// <summary>
        /// 增加碎片
        /// </summary>
        /// <param name="index"></param>
        /// <param name="count"></param>
        public static void AddLanternPieceCountByIndex(uint index, uint count)
        {
            int pieceCount = m_ListPiece.Count;
            for (int i = 0; i < pieceCount; i++)
            {
                LanternPieceInfo info = m_ListPiece[i];
                if (info != null)
                {
                    if (info.m_PieceIndex == index)
                    {
                        // Adds to the count of the first matching piece. Stage-end and sweep
                        // rewards come in through here, and rewards for a piece missing from
                        // m_ListPiece are dropped.
                        info.m_PieceCount += count;
                        break;
                    }
                }
                else
                {
                    Debug.LogError("LanternData ResetLanternPieceInfoByIndex failed.LanternPieceInfo can not be null.");
                }
            }        
        }

        #endregion

        public static bool CheckFriendCanInvited(uint friendID)
        {
            // A friend can be invited unless their ID is already in the used list.
            bool canInvite = true;
            if (m_ListInvalidFriendID.Contains(friendID))
            {
                canInvite = false;
            }
            return canInvite;
        }

        //刷新可以邀请的总人数和已经邀请过的好友id
        public static void RefreshFriendInviteInfo(ushort count, List<uint> listFriendID)
        {
            // The chance count is overwritten. The given IDs are appended only if new, so the used
            // list never holds duplicates and never loses entries here. listFriendID must be
            // non-null.
            m_FriendHelpChance = count;
            int listCount = listFriendID.Count;
            for (int i = 0; i < listCount; i++)
            {
                uint friendID = listFriendID[i];
                if (!m_ListInvalidFriendID.Contains(friendID))
                {
                    m_ListInvalidFriendID.Add(friendID);
                }
            }
        }

        #region 魔灯体力界面相关
        /// <summary>
        /// 接收并解析魔灯打开时的Msg
        /// </summary>
        /// <param name="msg"></param>
        public static void SetLanternVitFriendInfo(GameMsg_S2C_GetFriendContactInfoResult msg)
        {
            // Only a pass-through. InitFriendList does all the rebuilding, clearing and sorting.
            InitFriendList(msg.m_FriendList);
        }

        /// <summary>
        /// 根据ID从领取与赠送索引列表中得到指定用户数据
        /// </summary>
        /// <param name="uid"></param>
        /// <returns></returns>
        public static LanternVitFriendInfo GetFriendInfoById(uint uid)
        {
            // Returns null for unknown IDs. Both sort comparers depend on that to push unknown IDs
            // to the end.
            if (m_VitFriendMap != null && m_VitFriendMap.ContainsKey(uid))
            {
                return m_VitFriendMap[uid];
            }

            return null;
        }

        /// <summary>
        /// 变更赠送列表
        /// </summary>
        /// <param name="sendSucIdList"></param>
        public static void ChangeSendList(List<uint> sendSucIdList)
        {
            uint id = 0;
            // Each ID the server reported as sent is handled once per appearance in the list.
            for (int i = 0; i < sendSucIdList.Count; i++)
            {
                id = sendSucIdList[i];
                
                // Only IDs still in the send list and found in the map are updated. Other IDs are
                // logged and skipped.
                if (m_SendIdList.Contains(id))
                {
                    if (m_VitFriendMap.ContainsKey(id))
                    {
                        LanternVitFriendInfo sendFriend = m_VitFriendMap[id];
                        // Recording the amount given makes m_nGiveVitNum non-zero, which
                        // SortSendUser uses to move this friend after those not yet sent. The
                        // friend stays in the send list.
                        sendFriend.m_nGiveVitNum += m_nOnceGetVitNum;
                        m_SendIdCount--;
                        sendFriend.m_nContactNum++;
                    }
                    else
                    {
                        Debug.LogError("LanternData.ChangeSendList.Can't find info in m_GiftFriendMap,check key:" + id);
                    }
                }
                else
                {
                    Debug.LogError("LanternData.ChangeSendList.Can't find key in m_SendIdList,check key:" + id);
                }
            }

            // Re-sorts so friends just sent to drop toward the end.
            m_SendIdList.Sort(SortSendUser);
        }

        /// <summary>
        /// 变更领取列表
        /// </summary>
        /// <param name="acceptSucIdList"></param>
        /// <param name="acceptFailIdDic"></param>
        public static void ChangeAcceptList(List<uint> acceptSucIdList, Dictionary<uint, ushort> acceptFailIdDic)
        {
            // A ushort running total of stamina taken in this batch. Each friend's uint amount is
            // cast to ushort before it is added.
            ushort totalNum = 0;
            uint id = 0;
            LanternVitFriendInfo info = null;
            for (int i = 0; i < acceptSucIdList.Count; i++)
            {
                id = acceptSucIdList[i];
                if (m_AcceptIdList.Contains(id))
                {
                    if (m_VitFriendMap.ContainsKey(id))
                    {
                        // The friend's waiting stamina is moved into the total, zeroed and removed
                        // from the accept list. An ID is only handled while it is still in that
                        // list.
                        info = m_VitFriendMap[id];
                        totalNum += (ushort)info.m_nGetVitNum;
                        info.m_nGetVitNum = 0;
                        m_AcceptIdList.Remove(id);
                    }
                    else
                    {
                        Debug.LogError("LanternData.ChangeSendList.Can't find info in m_GiftFriendMap,check key:" + id);
                    }
                }
                else 
                {
                    Debug.LogError("LanternData.ChangeSendList.Can't find key in m_SendIdList,check key:" + id);
                }
            }

            //处理领取体力的回馈
            m_nGetVitNum += totalNum;
            m_CurCrystalCount += totalNum;

            // 重设可领取状态
            foreach (uint userID in acceptFailIdDic.Keys)
            {
                // Only failures with this exact code are removed from the accept list, and only
                // for friends in the map. Other failures stay so they can be accepted again.
                if (acceptFailIdDic[userID] == 36 &&
                    m_VitFriendMap.ContainsKey(userID))
                {
                    m_AcceptIdList.Remove(userID);
                }
            }

            //重新排序领取列表
            m_AcceptIdList.Sort(SortAcceptUser);
        }
        #endregion

        #region 扫荡模块
        /// <summary>
        /// 反序列化魔灯扫荡收获 
        /// </summary>
        /// <param name="msg"></param>
        public static void OnQuickFinishParcloseSuc(GameMsg_S2C_QuickFinishParcloseSuc msg)
        {
            // A null message is ignored. Otherwise the sweep counter and the owned piece counts
            // are updated from it.
            if (msg != null)
            {
                LanternPieceRewardInfo info = null;
                //记录扫荡的次数
                if (m_CurStageInfo != null)
                {
                    LanternZoneStageBriefInfo LanternBriefInfo = GetStageBriefInfoByIndex(m_CurStageInfo.m_StageIndex);
                    if (LanternBriefInfo != null)
                    {
                        LanternBriefInfo.m_CurSweepCount++; 
                    }
                }

                //反序列化Piece信息   
                List<LanternPieceRewardInfo> list = msg.m_PieceRewardInfoList;
                // Each non-null reward is added into m_ListPiece through
                // AddLanternPieceCountByIndex. Null entries are skipped without a log.
                if (list != null)
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        info = list[i];
                        if (info != null)
                        {
                            AddLanternPieceCountByIndex(info.m_PieceIndex, info.m_PieceCount); 
                        }

                    }
                }

            }
        }
        #endregion

        /// <summary>
        /// 请求进入魔灯
        /// </summary>
        public static void RequestGoToLantern()
        {
            // The request is sent only when the MagicLamp function switch is on. Otherwise a
            // system tip box is shown and nothing goes to the server.
            if (Network.SystemSetting.SystemManager.SysMgr.GetFunctionState(FunctionSwitch.MagicLamp))
            {
                GameMsg_C2S_RequestLanternBaseInfo msg = new GameMsg_C2S_RequestLanternBaseInfo();
                msg.m_nPhoneOS = (byte) CommonValue.PhoneOS;
                NetworkMgr.SendMsg(msg);
                // Waits on the same message type that SerializeLanternData takes as input.
                MsgWaitMgr.StartWaiting(GameMsgType.S2C_GetLanternBaseInfoResult);
            }
            else
            {
                string str = Data.Tips.SystemTips.GetTipsContent("LanternNotOpen");
                TipsBoxMgr.ShowOKTipsBox(str, null);
            }
        }

        /// <summary>
        /// 魔灯单人房
        /// </summary>
        public static void RequestCreatLanternRoom()
        {
            // Builds a lantern-type room with the default room name from the tips table, an empty
            // password and the client's phone OS.
            GameMsg_C2S_CreateLanternRoom msg = new GameMsg_C2S_CreateLanternRoom();
            msg.m_strRoomName = Data.Tips.SystemTips.GetTipsContent("CreateRoom_DefaultName");
            msg.m_strRoomPwd = string.Empty;
            msg.m_nRoomType = (byte)CreateRoomType.Lantern; 
            msg.m_nPhoneOS = (byte)CommonValue.PhoneOS;
            NetworkMgr.SendMsg(msg);
        }

        #region 辅助类函数
        /// <summary>
        /// 魔灯体力界面，接收的体力数据
        /// </summary>
        /// <param name="friends"></param>
        private static void InitFriendList(List<LanternVitFriendInfo> friends)
        {
            // Clears the old map and lists before the null check, so a null server list leaves the
            // stamina state empty.
            ClearLanternVitData();
            if (friends != null)
            {
                List<Network.Friend.FriendInfo> allFriendInfoList = Logic.Friend.FriendData.m_FriendList;
                Network.Friend.FriendInfo baseInfo = null;
                LanternVitFriendInfo serverInfo = null;
                LanternVitFriendInfo clientInfo = null;
                uint id = 0;
                // First pass: every non-null local friend gets a fresh record in the map and a
                // place in the send list. A repeated role ID would make Dictionary.Add throw.
                for (int i = 0; i < allFriendInfoList.Count; i++)
                {
                    baseInfo = allFriendInfoList[i];
                    if (baseInfo != null)
                    {
                        clientInfo = new LanternVitFriendInfo();
                        id = baseInfo.m_nRoleID;
                        clientInfo.m_nFriendRoleID = baseInfo.m_nRoleID;
                        clientInfo.m_UserName = baseInfo.m_strRoleName;
                        clientInfo.m_IsOnline = baseInfo.IsOnLine;
                        clientInfo.m_nOfflineTime = baseInfo.m_nOfflineTime;
                        m_VitFriendMap.Add(id, clientInfo);
                        m_SendIdList.Add(id);
                    }
                }

                // Second pass: server stamina data is copied only onto friends already in the map.
                // Server entries for unknown IDs are skipped.
                int playerCount = friends.Count;
                for (int i = 0; i < playerCount; i++)
                {
                    serverInfo = friends[i];
                    if (serverInfo != null)
                    {
                        id = serverInfo.m_nFriendRoleID;
                        if (m_VitFriendMap.ContainsKey(id))
                        {
                            clientInfo = m_VitFriendMap[id];
                            if (clientInfo != null)
                            {
                                clientInfo.m_nContactNum = serverInfo.m_nContactNum;
                                clientInfo.m_nGiveVitNum = serverInfo.m_nGiveVitNum;
                                clientInfo.m_nGiveVitTime = serverInfo.m_nGiveVitTime;
                                clientInfo.m_nGetVitNum = serverInfo.m_nGetVitNum;
                                clientInfo.m_nGetVitTime = serverInfo.m_nGetVitTime;
                            }
                            // A friend goes into the accept list only while stamina from them is
                            // still waiting.
                            if (clientInfo.m_nGetVitNum > 0)
                            {
                                m_AcceptIdList.Add(id);
                            }
                        }
                    }
                    else
                    {
                        Debug.LogError("LanternData,InitFriendList,index out of range,index:" + i);
                    }
                }



                //统计可以赠送的数量，数据已经赠送的好友数量发1
                foreach (LanternVitFriendInfo tmpInfo in m_VitFriendMap.Values)
                {
                    if (tmpInfo.m_nGiveVitNum == 0)
                    {
                        m_SendIdCount++;
                    }
                }

                //可赠送用户列表排序
                m_SendIdList.Sort(SortSendUser);
                //可接收用户列表排序
                m_AcceptIdList.Sort(SortAcceptUser);
            }
            else
            {
                Debug.LogError("LanternData,InitFriendList,friends can't be null,check params");
            }
        }

        /// <summary>
        /// 领取界面用的用户排序
        /// </summary>
        /// <param name="idX"></param>
        /// <param name="idY"></param>
        /// <returns></returns>
        private static int SortAcceptUser(uint idX, uint idY)
        {
            // Ascending by receive time, so the earliest gifts come first. IDs with no record sort
            // after known ones, and two unknown IDs compare equal.
            LanternVitFriendInfo infoX = GetFriendInfoById(idX);
            LanternVitFriendInfo infoY = GetFriendInfoById(idY);

            if (infoX != null && infoY != null)
            {
                return infoX.m_nGetVitTime.CompareTo(infoY.m_nGetVitTime);
            }
            else if (infoX == null && infoY == null)
            {
                return 0;
            }
            else
            {
                return infoX == null ? 1 : -1;
            }
        }

        /// <summary>
        /// 赠送界面用的用户排序
        /// </summary>
        /// <param name="idX"></param>
        /// <param name="idY"></param>
        /// <returns></returns>
        private static int SortSendUser(uint idX, uint idY)
        {
            LanternVitFriendInfo infoX = GetFriendInfoById(idX);
            LanternVitFriendInfo infoY = GetFriendInfoById(idY);

            if (infoX != null && infoY != null)
            {
                // First key: amount already given, ascending, so friends not yet sent come first.
                // Second key: online friends before offline ones. Third key: contact count,
                // descending. Example: A (0 given, online, 3 contacts), B (0 given, online, 7
                // contacts) and C (5 given) sort as B, A, C.
                if (infoX.m_nGiveVitNum != infoY.m_nGiveVitNum)
                {
                    return infoX.m_nGiveVitNum.CompareTo(infoY.m_nGiveVitNum);
                }
                else
                {
                    if (infoX.m_IsOnline && !infoY.m_IsOnline)
                    {
                        return -1;
                    }
                    else if (!infoX.m_IsOnline && infoY.m_IsOnline)
                    {
                        return 1;
                    }
                    else
                    {
                        return infoY.m_nContactNum.CompareTo(infoX.m_nContactNum);
                    }
                }
            }         
            else if (infoX == null && infoY == null)
            {
                return 0;
            }
            else
            {
                // Records that cannot be found go last, the same as in SortAcceptUser.
                return infoX == null ? 1 : -1;
            }
        }

        /// <summary>
        /// 是否正处于魔灯新手引导中
        /// </summary>
        /// <returns></returns>
        public static bool IsLanternGuiding()
        {
            // True from None up to the step before Max, so None itself counts as guiding. Max, or
            // any value past it, does not.
            return m_CurLanternGuideStep >= LanternGuideStep.None
                && m_CurLanternGuideStep < LanternGuideStep.Max;
        }
        

        public static bool IsLanternRoomGuide()
        {
            // True only for steps strictly after MultiFinish and before Max.
            return m_CurLanternGuideStep > LanternGuideStep.MultiFinish
                && m_CurLanternGuideStep < LanternGuideStep.Max;
        }

        #endregion

        /// <summary>
        /// 设置关卡结算数据
        /// </summary>
        /// <param name="lanternEndData"></param>
        private static void SetLanternEndData(LanternEndDataInfo lanternEndData)
        {
            // A null end data leaves stars, rewards and activations unchanged. m_IsSuc has already
            // been set by the caller.
            if (lanternEndData != null)
            {
                // m_Star always gets this run's stars, even on failure.
                m_Star = lanternEndData.m_StarCount;
                if (m_IsSuc)
                {
                    if (m_CurStageInfo != null)
                    {
                        // The current stage record takes this run's stars. The zone's brief record
                        // keeps the best result. Example: brief 3 and run 2 leaves the brief at 3,
                        // while the current record shows 2.
                        m_CurStageInfo.m_StarGained = lanternEndData.m_StarCount;
                        LanternZoneStageBriefInfo tmpInfo = GetStageBriefInfoByIndex(m_CurStageInfo.m_StageIndex);
                        if (tmpInfo != null)
                        {
                            if (tmpInfo.m_StarGained < lanternEndData.m_StarCount)
                            {
                                tmpInfo.m_StarGained = lanternEndData.m_StarCount;
                            }
                        }
                        // A differing stage index means a new stage was unlocked, so it is
                        // recorded and marked active. The same index as the stage just played
                        // stores 0.
                        if (lanternEndData.m_NewActivedStage != m_CurStageInfo.m_StageIndex)
                        {
                            m_NewActivedStage = lanternEndData.m_NewActivedStage;
                            LanternZoneStageBriefInfo tmpStageInfo = GetStageBriefInfoByIndex(m_NewActivedStage);
                            if (tmpStageInfo != null)
                            {
                                tmpStageInfo.m_IsActived = true;
                            }
                        }
                        else
                        {
                            m_NewActivedStage = 0;
                        }
                    }
                }
                else
                {
                    m_NewActivedStage = 0;
                }
                // These are written on success and on failure. m_StarCount takes the server's
                // total, not a sum made here.
                m_Exp = lanternEndData.m_Exp;
                m_StarCount = lanternEndData.m_TotalStarCount;
                m_RewardList = lanternEndData.m_RewardList;
                m_PieceRewardList = lanternEndData.m_PieceRewardList;
                m_HasEndStroy = lanternEndData.m_HasStroy;
                // Reads the new piece list without a null check, so the end data must carry a
                // list, even an empty one.
                int listCount = m_PieceRewardList.Count;
                for (int i = 0; i < listCount; i++)
                {
                    LanternPieceRewardInfo info = m_PieceRewardList[i];
                    if (info != null)
                    {
                        AddLanternPieceCountByIndex(info.m_PieceIndex, info.m_PieceCount);
                    }
                    else
                    {
                        Debug.LogError("LanternData SerializeStageEndData failed.LanternPieceRewardInfo can not be null.");
                    }
                }

                // 如果是隐藏（打开过程中）激活的章节，则改为显式激活，同时记录剧情播放状态
                LanternInstanceZoneBriefInfo tmpInfoZone = GetZoneBriefInfoByIndex(lanternEndData.m_NewActivedZone);
                if (tmpInfoZone != null)
                {
                    tmpInfoZone.m_HasActivated = true;
                }

                // 依据当前关卡状态修改最高关卡
                if (m_IsSuc && m_IsChooseMainPlot)
                {
                    if (lanternEndData.m_NewActivedZone > m_MyBestZone)
                    {
                        m_MyBestZone = lanternEndData.m_NewActivedZone;
                    }
                    if (lanternEndData.m_NewActivedStage > m_MyBestStage)
                    {
                        m_MyBestStage = lanternEndData.m_NewActivedStage;
                    }
                }
            }//if
        }
    }

}
