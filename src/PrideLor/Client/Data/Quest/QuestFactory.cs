/*
 * Maps quest condition types and quest completion types to constructor delegates, so loading code
 * can turn a type value read from data into the matching object. Each factory is a lazily created
 * singleton whose private constructor fills a dictionary by calling its Add method once per
 * supported type. Create looks the type up, invokes the delegate and checks that the new object
 * reports the type it was requested under. Both factories report problems through Debug.LogError
 * rather than throwing: a duplicate registration overwrites the earlier delegate, and an unknown
 * type yields null.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PrideLor.Client.Data.Quest
{
    /// <summary>
    /// The shared registry for condition types. It can only be reached through Instance, because
    /// the constructor is private.
    /// </summary>
    public class QuestConditionFactory
    {
        /// <summary>
        /// The signature that every condition class's static Create matches: no arguments,
        /// returning a new IQuestCondition.
        /// </summary>
        public delegate IQuestCondition CreateQuestCondition();

        /// <summary>
        /// Type-to-delegate table filled by the constructor. Only Instance creates the factory, so
        /// there is one table in use.
        /// </summary>
        Dictionary<Quest_Condition_Type, CreateQuestCondition> s_DicCondition = new Dictionary<Quest_Condition_Type, CreateQuestCondition>();

        /// <summary>
        /// Stays null until the first access to Instance, so the registrations run on first use.
        /// </summary>
        static QuestConditionFactory m_Instance = null;
        public static QuestConditionFactory Instance
        {
            get
            {
                // The first call builds the factory and runs every registration. Later calls
                // return the same object.
                if (m_Instance == null)
                {
                    m_Instance = new QuestConditionFactory();
                }
                return m_Instance;
            }
        }

        /// <summary>
        /// Registers one delegate per condition type. A type left out here makes Create log an
        /// error and return null, so a new condition class also needs a line here with its enum
        /// value.
        /// </summary>
        private QuestConditionFactory()
        {
            AddQuestCondition(Quest_Condition_Type.Quest_Condition_LevelMin,
                new CreateQuestCondition(QuestConditionLevelMin.Create));
            AddQuestCondition(Quest_Condition_Type.Quest_Condition_VipLevel,
                new CreateQuestCondition(QuestConditionVipLevel.Create));
            AddQuestCondition(Quest_Condition_Type.Quest_Condition_Sex,
                new CreateQuestCondition(QuestConditionSex.Create));
            AddQuestCondition(Quest_Condition_Type.Quest_Condition_XingZuo,
                new CreateQuestCondition(QuestConditionXingZuo.Create));
            AddQuestCondition(Quest_Condition_Type.Quest_Condition_HasLover,
                new CreateQuestCondition(QuestConditionHasLover.Create));
            AddQuestCondition(Quest_Condition_Type.Quest_Condition_HasMarried,
                new CreateQuestCondition(QuestConditionHasMarried.Create));
            AddQuestCondition(Quest_Condition_Type.Quest_Condition_Intimacy,
                new CreateQuestCondition(QuestConditionIntimacy.Create));
            AddQuestCondition(Quest_Condition_Type.Quest_Condition_PreQuest,
                new CreateQuestCondition(QuestConditionPreQuest.Create));
            AddQuestCondition(Quest_Condition_Type.Quest_Condition_ObtainItem,
                new CreateQuestCondition(QuestConditionObtainItem.Create));
            AddQuestCondition(Quest_Condition_Type.Quest_Condition_UseItem,
                new CreateQuestCondition(QuestConditionUseItem.Create));
            AddQuestCondition(Quest_Condition_Type.Quest_Condition_HasDanceGroup,
                new CreateQuestCondition(QuestConditionHasDanceGroup.Create));
            AddQuestCondition(Quest_Condition_Type.Quest_Condition_DanceGroupContribution,
                new CreateQuestCondition(QuestConditionDanceGroupContribution.Create));
            AddQuestCondition(Quest_Condition_Type.Quest_Condition_DanceGroupLevel,
                new CreateQuestCondition(QuestConditionDanceGroupLevel.Create));
            AddQuestCondition(Quest_Condition_Type.Quest_Condition_Item,
                new CreateQuestCondition(QuestConditionItem.Create));
            AddQuestCondition(Quest_Condition_Type.Quest_Condition_ChargeVersion,
                new CreateQuestCondition(QuestConditionChargeVersion.Create));
            // This FashionValue is a Quest_Condition_Type member. QuestCompleteFactory registers a
            // member with the same name from a different enum, so the two do not collide.
            AddQuestCondition(Quest_Condition_Type.FashionValue, 
                new CreateQuestCondition(QuestConditionFashionValue.Create));
            AddQuestCondition(Quest_Condition_Type.MagicLampDance,
                new CreateQuestCondition(QuestConditionMagicLampDance.Create));
            AddQuestCondition(Quest_Condition_Type.LanternBuyVit,
                new CreateQuestCondition(QuestConditionLanternBuyVit.Create));
            AddQuestCondition(Quest_Condition_Type.LanternCostVit,
                new CreateQuestCondition(QuestConditionLanternCostVit.Create));
            AddQuestCondition(Quest_Condition_Type.LanternGetVit,
                new CreateQuestCondition(QuestConditionLanternGetVit.Create));
            AddQuestCondition(Quest_Condition_Type.ActivedMainlineParclose,
                new CreateQuestCondition(QuestConditionActivedMainlineParclose.Create));
            AddQuestCondition(Quest_Condition_Type.ActivedMagicLampShop,
                new CreateQuestCondition(QuestConditionActivedMagicLampShop.Create));
            AddQuestCondition(Quest_Condition_Type.PassMianlineParclose,
                new CreateQuestCondition(QuestConditionPassMianlineParclose.Create));
            AddQuestCondition(Quest_Condition_Type.PassThemeParclose,
                new CreateQuestCondition(QuestConditionPassThemeParclose.Create));
            AddQuestCondition(Quest_Condition_Type.LanternTenChallenge,
                new CreateQuestCondition(QuestConditionLanternTenChallenge.Create));
            AddQuestCondition(Quest_Condition_Type.LanternBuyTenChallenge,
                new CreateQuestCondition(QuestConditionLanternBuyTenChallenge.Create));
            AddQuestCondition(Quest_Condition_Type.LanternGetDust,
                new CreateQuestCondition(QuestConditionLanternGetDust.Create));
            AddQuestCondition(Quest_Condition_Type.LanternCostDust,
                new CreateQuestCondition(QuestConditionLanternCostDust.Create));
            AddQuestCondition(Quest_Condition_Type.LanternHasStar,
                new CreateQuestCondition(QuestConditionLanternHasStar.Create));
        }

        /// <summary>
        /// Stores cm under nType. The method is public, so entries can also be added or replaced
        /// after construction.
        /// </summary>
        public void AddQuestCondition(Quest_Condition_Type nType, CreateQuestCondition cm)
        {
            // A repeat is logged but not rejected. For example, if LevelMin were registered twice,
            // the second call logs once and its delegate replaces the first.
            if (s_DicCondition.ContainsKey(nType))
            {
                Debug.LogError("register repeat questcodition create func, Quest_Condition_Type type: " + nType);
            }
            // Uses indexer assignment, which overwrites an existing key, rather than
            // Dictionary.Add, which would throw on a duplicate.
            s_DicCondition[nType] = cm;
        }

        /// <summary>
        /// Builds a new condition for nType, or returns null when no delegate is registered for it.
        /// </summary>
        public IQuestCondition Create(Quest_Condition_Type nType)
        {
            IQuestCondition kCondition = null;
            if (s_DicCondition.ContainsKey(nType))
            {
                CreateQuestCondition cm = s_DicCondition[nType];
                // Invokes the stored delegate on each call, so every result is a new object.
                kCondition = cm();
                // Catches a delegate stored under the wrong key. For example,
                // QuestConditionSex.Create registered under VipLevel would build a Sex condition
                // here and log an error, but that object is still returned.
                if (kCondition.ConditionType != nType)
                {
                    Debug.LogError("register invalid questcodition create func, Quest_Reward_Type type: " + nType);
                }
            }
            else
            {
                // Reached for any enum value never passed to AddQuestCondition. kCondition stays
                // null.
                Debug.LogError("register none questcodition create func, Quest_Condition_Type type: " + nType);
            }
            // Callers receive null for unregistered types and must check for it before using the
            // result.
            return kCondition;
        }
    } //public class QuestConditionFactory 

    /// <summary>
    /// The same registry pattern as QuestConditionFactory, keyed by Quest_Complete_Type and
    /// producing IQuestComplete objects.
    /// </summary>
    public class QuestCompleteFactory
    {
        /// <summary>
        /// Matched by each completion class's static Create: no arguments, returning a new
        /// IQuestComplete.
        /// </summary>
        public delegate IQuestComplete CreateQuestComplete();

        Dictionary<Quest_Complete_Type, CreateQuestComplete> m_DicComplete = new Dictionary<Quest_Complete_Type, CreateQuestComplete>();

        static QuestCompleteFactory m_Instance = null;
        /// <summary>
        /// Lazily builds the single factory on first access, the same way as the condition factory.
        /// </summary>
        public static QuestCompleteFactory Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new QuestCompleteFactory();
                }
                return m_Instance;
            }
        }
        /// <summary>
        /// Registers the completion types. Each enum member is paired with the class whose name has
        /// the same suffix, including the Music_Complete members, which map to MusicComplete
        /// classes.
        /// </summary>
        private QuestCompleteFactory()
        {
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_Level,
                new CreateQuestComplete(QuestCompleteLevel.Create));
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_FriendCount,
                new CreateQuestComplete(QuestCompleteFriendCount.Create));
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_VipLevel,
                new CreateQuestComplete(QuestCompleteVipLevel.Create));
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_HasLover,
                new CreateQuestComplete(QuestCompleteHasLover.Create));
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_HasMarried,
                new CreateQuestComplete(QuestCompleteHasMarried.Create));
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_Intimacy,
                new CreateQuestComplete(QuestCompleteIntimacy.Create));
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_HasDanceGroup,
                new CreateQuestComplete(QuestCompleteHasDanceGroup.Create));
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_DanceGroupContribution,
                new CreateQuestComplete(QuestCompleteDanceGroupContribution.Create));
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_DanceGroupTotalContribution,
                new CreateQuestComplete(QuestCompleteDanceGroupTotalContribution.Create));
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_DanceGroupTotalHonor,
                new CreateQuestComplete(QuestCompleteDanceGroupTotalHonor.Create));
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_UseCloth,
                new CreateQuestComplete(QuestCompleteUseCloth.Create));
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_UseItem,
                new CreateQuestComplete(QuestCompleteUseItem.Create));
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_ObtainItem,
                new CreateQuestComplete(QuestCompleteObtainItem.Create));
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_OpenWeb,
                new CreateQuestComplete(QuestCompleteOpenWeb.Create));
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_UseFunction,
                new CreateQuestComplete(QuestCompleteUseFunction.Create));
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_UseMusic,
                new CreateQuestComplete(QuestCompleteUseMusic.Create));
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_Item,
                new CreateQuestComplete(QuestCompleteItem.Create));
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_OpenComponent,
                new CreateQuestComplete(QuestCompleteOpenComponent.Create));
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_MatchMusicEnd,
                new CreateQuestComplete(QuestCompleteMatchMusicEnd.Create));
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_Magiclamp,
                new CreateQuestComplete(QuestCompleteMagiclamp.Create));
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_BuyItem,
                new CreateQuestComplete(QuestCompleteBuyItem.Create));
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_ClothEffectReplace,
                new CreateQuestComplete(QuestCompleteClothEffectReplace.Create));
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_ClothEffectLevelUp,
                new CreateQuestComplete(QuestCompleteClothEffectLevelUp.Create));
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_MagicArrayGold,
                new CreateQuestComplete(QuestCompleteMagicArrayGold.Create));
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_MagicArrayMCoin,
                new CreateQuestComplete(QuestCompleteMagicArrayMCoin.Create));
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_HasItems,
                new CreateQuestComplete(QuestCompleteHasItems.Create));
            // The music-related types start here. They live in the same dictionary, so their enum
            // values must not collide with the quest completion types above.
            AddQuestComplete(Quest_Complete_Type.Music_Complete_Scene,
                new CreateQuestComplete(MusicCompleteScene.Create));
            AddQuestComplete(Quest_Complete_Type.Music_Complete_Diff,
                new CreateQuestComplete(MusicCompleteDiff.Create));
            AddQuestComplete(Quest_Complete_Type.Music_Complete_SceneHuman,
                new CreateQuestComplete(MusicCompleteSceneHuman.Create));
            AddQuestComplete(Quest_Complete_Type.Music_Complete_SceneFriend,
                new CreateQuestComplete(MusicCompleteSceneFriend.Create));
            AddQuestComplete(Quest_Complete_Type.Music_Complete_HasLover,
                new CreateQuestComplete(MusicCompleteHasLover.Create));
            AddQuestComplete(Quest_Complete_Type.Music_Complete_DanceGroup,
                new CreateQuestComplete(MusicCompleteDanceGroup.Create));
            AddQuestComplete(Quest_Complete_Type.Music_Complete_Rank,
                new CreateQuestComplete(MusicCompleteRank.Create));
            AddQuestComplete(Quest_Complete_Type.Music_Complete_EvalLevel,
                new CreateQuestComplete(MusicCompleteEvalLevel.Create));
            AddQuestComplete(Quest_Complete_Type.Music_Complete_Free,
                new CreateQuestComplete(MusicCompleteFree.Create));
            AddQuestComplete(Quest_Complete_Type.Music_Complete_Team,
                new CreateQuestComplete(MusicCompleteTeam.Create));
            AddQuestComplete(Quest_Complete_Type.Music_Complete_Score,
                new CreateQuestComplete(MusicCompleteScore.Create));
            AddQuestComplete(Quest_Complete_Type.Music_Complete_Perfect,
                new CreateQuestComplete(MusicCompletePerfect.Create));
            AddQuestComplete(Quest_Complete_Type.Music_Complete_ConPerfect,
                new CreateQuestComplete(MusicCompleteConPerfect.Create));
            AddQuestComplete(Quest_Complete_Type.Music_Complete_Combo,
                new CreateQuestComplete(MusicCompleteCombo.Create));
            AddQuestComplete(Quest_Complete_Type.Music_Complete_MissMax,
                new CreateQuestComplete(MusicCompleteMissMax.Create));
            AddQuestComplete(Quest_Complete_Type.Music_Complete_Model,
                new CreateQuestComplete(MusicCompleteModel.Create));
            // The completion-side FashionValue, separate from the Quest_Condition_Type member of
            // the same name.
            AddQuestComplete(Quest_Complete_Type.FashionValue,
                new CreateQuestComplete(QuestCompleteFashionValue.Create));
            AddQuestComplete(Quest_Complete_Type.LanternChallenge,
                new CreateQuestComplete(QuestCompleteLanternChallenge.Create));
            AddQuestComplete(Quest_Complete_Type.LanternBuyVit,
                new CreateQuestComplete(QuestCompleteLanternBuyVit.Create));
            AddQuestComplete(Quest_Complete_Type.LanternUnlockShop,
                new CreateQuestComplete(QuestCompleteLanternUnlockShop.Create));
            AddQuestComplete(Quest_Complete_Type.PassMainlineParlose,
                new CreateQuestComplete(QuestCompletePassMainlineParlose.Create));
            AddQuestComplete(Quest_Complete_Type.PlayMainlineParlose,
                new CreateQuestComplete(QuestCompletePlayMainlineParlose.Create));
            AddQuestComplete(Quest_Complete_Type.PassThemeParlose,
                new CreateQuestComplete(QuestCompletePassThemeParlose.Create));
            AddQuestComplete(Quest_Complete_Type.PlayThemeParlose,
                new CreateQuestComplete(QuestCompletePlayThemeParlose.Create));
            AddQuestComplete(Quest_Complete_Type.RubMagicLamp,
                new CreateQuestComplete(QuestCompleteRubMagicLamp.Create));
            AddQuestComplete(Quest_Complete_Type.LanternGetDust,
                new CreateQuestComplete(QuestCompleteLanternGetDust.Create));
            AddQuestComplete(Quest_Complete_Type.LanternCostDust,
                new CreateQuestComplete(QuestCompleteLanternCostDust.Create));
            AddQuestComplete(Quest_Complete_Type.LanternTenChallenge,
                new CreateQuestComplete(QuestCompleteLanternTenChallenge.Create));
            AddQuestComplete(Quest_Complete_Type.LanternBuyTenChallenge,
                new CreateQuestComplete(QuestCompleteLanternBuyTenChallenge.Create));
            AddQuestComplete(Quest_Complete_Type.LanternCostVit,
                new CreateQuestComplete(QuestCompleteLanternCostVit.Create));
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_FairyLand,
                new CreateQuestComplete(QuestCompleteFairyLand.Create));
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_FairyBuyCount,
                new CreateQuestComplete(QuestCompleteFairyBuyCount.Create));
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_FairyPassStage,
                new CreateQuestComplete(QuestCompleteFairyPassStage.Create));
            // The last two registrations end the table. Any completion type not listed in this
            // constructor makes Create return null.
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_DanceGroupMoneyFire,
                new CreateQuestComplete(QuestCompleteDanceGroupMoneyFire.Create));    
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_DanceGroupMBFire,
                new CreateQuestComplete(QuestCompleteDanceGroupMBFire.Create));    
        }

        /// <summary>
        /// Handles duplicates the same way as AddQuestCondition: the error is logged and the later
        /// delegate wins.
        /// </summary>
        public void AddQuestComplete(Quest_Complete_Type nType, CreateQuestComplete cm)
        {
            if (m_DicComplete.ContainsKey(nType))
            {
                Debug.LogError("register repeat questcomplete create func, Quest_Complete_Type type: " + nType);
            }
            m_DicComplete[nType] = cm;
        }

        /// <summary>
        /// Returns a new IQuestComplete for nType, or null with a logged error when nothing is
        /// registered.
        /// </summary>
        public IQuestComplete Create(Quest_Complete_Type nType)
        {
            IQuestComplete kComplete = null;
            if (m_DicComplete.ContainsKey(nType))
            {
                CreateQuestComplete cm = m_DicComplete[nType];
                // Each call builds a new object through the registered delegate.
                kComplete = cm();
                // Compares the new object's CompleteType with the requested key. A mismatch is
                // only logged, and the mismatched object is still returned.
                if (kComplete.CompleteType != nType)
                {
                    Debug.LogError("register invalid questcomplete create func, Quest_Complete_Type type: " + nType);
                }
            }
            else
            {
                // kComplete stays null on this path.
                Debug.LogError("register none questcomplete create func, Quest_Complete_Type type: " + nType);
            }
            // Null is returned for unregistered types, so callers need to check the result before
            // using it.
            return kComplete;
        }
    } //public class QuestCompleteFactory
}
