/*
 * Holds one shared instance of each client data manager in a private static field and hands it out
 * through a read-only static property. Each instance is created by a static field initializer when
 * StaticData is first used, in declaration order. No initializer refers to another, so that order
 * does not change the results. Nothing in the class reassigns a field, so a given property always
 * returns the same object. Loading data into each manager happens outside this class; here the
 * managers are only constructed and exposed.
 */
namespace PrideLor.Client.Data
{
    /// <summary>
    /// Only static members are declared. Any data a manager loads is therefore visible to every
    /// caller that reads its property.
    /// </summary>
    public class StaticData
    {
        /// <summary>
        /// Created eagerly together with all the other managers, even if only one property is ever
        /// read.
        /// </summary>
        private static PrideLor.Client.Data.Item.CItemInfoManager s_ItemInfoMgr = new PrideLor.Client.Data.Item.CItemInfoManager();
        public static PrideLor.Client.Data.Item.CItemInfoManager ItemDataMgr { get { return s_ItemInfoMgr; } }
        private static PrideLor.Client.Data.Scene.CSceneInfoManager s_SceneInfoMgr = new PrideLor.Client.Data.Scene.CSceneInfoManager();
        public static PrideLor.Client.Data.Scene.CSceneInfoManager SceneDataMgr { get { return s_SceneInfoMgr; } }
        private static PrideLor.Client.Data.Model.CModelInfoManager s_ModelInfoMgr = new PrideLor.Client.Data.Model.CModelInfoManager();
        public static PrideLor.Client.Data.Model.CModelInfoManager ModelDataMgr { get { return s_ModelInfoMgr; } }
        private static PrideLor.Client.Data.Achieve.CAchieveInfoManager s_AchieveInfoMgr =new PrideLor.Client.Data.Achieve.CAchieveInfoManager();
        public static PrideLor.Client.Data.Achieve.CAchieveInfoManager AchieveInfoMgr { get { return s_AchieveInfoMgr; } }
        /// <summary>
        /// Two quest managers of different types are kept side by side, each behind its own
        /// property.
        /// </summary>
        private static PrideLor.Client.Data.Quest.CQuestMan s_QuestMgr = new PrideLor.Client.Data.Quest.CQuestMan();
        public static PrideLor.Client.Data.Quest.CQuestMan QuestMgr { get { return s_QuestMgr; } }
        private static PrideLor.Client.Data.Quest.QuestMan s_QuestNewMgr = new PrideLor.Client.Data.Quest.QuestMan();
        public static PrideLor.Client.Data.Quest.QuestMan QuestNewMgr { get { return s_QuestNewMgr; } }
        private static PrideLor.Client.Data.GeneEffect.CEffectInfoMgr s_EffectMgr = new PrideLor.Client.Data.GeneEffect.CEffectInfoMgr();
        public static PrideLor.Client.Data.GeneEffect.CEffectInfoMgr EffectInfoMgr { get { return s_EffectMgr; } }
        private static PrideLor.Client.Data.Exp.ExpDataInfoMgr s_ExpMgr = new PrideLor.Client.Data.Exp.ExpDataInfoMgr();
        public static PrideLor.Client.Data.Exp.ExpDataInfoMgr ExpDataMgr { get { return s_ExpMgr; } }
        /// <summary>
        /// This single instance backs both ChatDataMgr and ChatMotionMgr.
        /// </summary>
        private static PrideLor.Client.Data.Chat.CChatMotionMgr s_ChatDataMgr = new PrideLor.Client.Data.Chat.CChatMotionMgr();
        public static PrideLor.Client.Data.Chat.CChatMotionMgr ChatDataMgr { get { return s_ChatDataMgr; } }
        /// <summary>
        /// Returns the same object as ChatDataMgr, so anything loaded or changed through one name
        /// shows through the other.
        /// </summary>
        public static PrideLor.Client.Data.Chat.CChatMotionMgr ChatMotionMgr { get { return s_ChatDataMgr; } }
        private static PrideLor.Client.Data.Studio.CStudioInfoManager s_StudioInfoMgr = new PrideLor.Client.Data.Studio.CStudioInfoManager();
        public static PrideLor.Client.Data.Studio.CStudioInfoManager StudioInfoMgr { get { return s_StudioInfoMgr; } }
        private static PrideLor.Client.Data.Couple.CoupleIntimacyDataInfoMgr s_CoupleIntiMgr = new PrideLor.Client.Data.Couple.CoupleIntimacyDataInfoMgr();
        public static PrideLor.Client.Data.Couple.CoupleIntimacyDataInfoMgr CoupleIntiMgr { get { return s_CoupleIntiMgr; } }
        private static PrideLor.Client.Data.Couple.WeddingRoomDataInfoMgr s_WeddingRoomMgr = new PrideLor.Client.Data.Couple.WeddingRoomDataInfoMgr();
        public static PrideLor.Client.Data.Couple.WeddingRoomDataInfoMgr WeddingRoomMgr { get { return s_WeddingRoomMgr; } }
        private static PrideLor.Client.Data.Couple.WeddingRingDataInfoMgr s_WeddingRingMgr = new PrideLor.Client.Data.Couple.WeddingRingDataInfoMgr();
        public static PrideLor.Client.Data.Couple.WeddingRingDataInfoMgr WeddingRingMgr { get { return s_WeddingRingMgr; } }
        private static PrideLor.Client.Data.Amusement.AmusementDataInfoMgr s_AmusementRoomMgr = new PrideLor.Client.Data.Amusement.AmusementDataInfoMgr();
        public static PrideLor.Client.Data.Amusement.AmusementDataInfoMgr AmusementMgr { get { return s_AmusementRoomMgr; } }
        private static PrideLor.Client.Data.Lantern.LanternDataInfoMgr s_LanternMgr = new PrideLor.Client.Data.Lantern.LanternDataInfoMgr();
        public static PrideLor.Client.Data.Lantern.LanternDataInfoMgr LanternMgr { get { return s_LanternMgr; } }
        private static PrideLor.Client.Data.Couple.CoupleAnimationDataInfoMgr s_CoupleAnimationMgr = new PrideLor.Client.Data.Couple.CoupleAnimationDataInfoMgr();
        public static PrideLor.Client.Data.Couple.CoupleAnimationDataInfoMgr CoupleAnimationMgr { get { return s_CoupleAnimationMgr; } }
        private static PrideLor.Client.Data.PlayerMotion.CTransformAniMgr s_TransAniMgr = new PrideLor.Client.Data.PlayerMotion.CTransformAniMgr();
        public static PrideLor.Client.Data.PlayerMotion.CTransformAniMgr TransformAniMgr { get { return s_TransAniMgr; } }
        private static PrideLor.Client.Data.RoleName.CRoleNameMgr s_RoleNameMgr = new PrideLor.Client.Data.RoleName.CRoleNameMgr();
        public static PrideLor.Client.Data.RoleName.CRoleNameMgr RoleNameMgr { get { return s_RoleNameMgr; } }
        private static PrideLor.Client.Data.Handbook.CHandbookInfoMgr s_HandbookInfoMgr = new PrideLor.Client.Data.Handbook.CHandbookInfoMgr();
        public static PrideLor.Client.Data.Handbook.CHandbookInfoMgr HandbookInfoMgr { get { return s_HandbookInfoMgr; } }
        private static PrideLor.Client.Data.Vehicle.VehicleInfoMgr s_VehicleInfoMgr = new PrideLor.Client.Data.Vehicle.VehicleInfoMgr();
        public static PrideLor.Client.Data.Vehicle.VehicleInfoMgr VehicleMgr { get { return s_VehicleInfoMgr; } }
        private static PrideLor.Client.Data.DanceGroup.DanceGroupInfoMgr s_DanceGroupInfoMgr = new PrideLor.Client.Data.DanceGroup.DanceGroupInfoMgr();
        public static PrideLor.Client.Data.DanceGroup.DanceGroupInfoMgr DanceGroupMgr { get { return s_DanceGroupInfoMgr; } }
        /// <summary>
        /// The catwalk field is declared here, but its property comes after TransfomrInfoMgr. Where
        /// a property sits has no effect on initialization.
        /// </summary>
        private static PrideLor.Client.Data.CatWalk.CatWalkDataInfoMgr s_CatWalkDataInfoMgr = new PrideLor.Client.Data.CatWalk.CatWalkDataInfoMgr();
        private static PrideLor.Client.Data.Transform.CTransfomrInfoMgr s_TransfomrInfoMgr = new PrideLor.Client.Data.Transform.CTransfomrInfoMgr();
        public static PrideLor.Client.Data.Transform.CTransfomrInfoMgr TransfomrInfoMgr { get { return s_TransfomrInfoMgr; } }
        public static PrideLor.Client.Data.CatWalk.CatWalkDataInfoMgr CatWalkMgr { get { return s_CatWalkDataInfoMgr; } }
        /// <summary>
        /// 用户协议数据恩情
        /// </summary>
        private static PrideLor.Client.Data.UserAgreement.UserAgreementMgr s_UserAgreementMgr = new PrideLor.Client.Data.UserAgreement.UserAgreementMgr();
        /// <summary>
        /// Exposes the agreement manager created by the field initializer above.
        /// </summary>
        public static PrideLor.Client.Data.UserAgreement.UserAgreementMgr AgreementMgr { get { return s_UserAgreementMgr; } }
        private static PrideLor.Client.Data.Pose.PoseInfoMgr s_PoseInfoMgr = new PrideLor.Client.Data.Pose.PoseInfoMgr();
        public static PrideLor.Client.Data.Pose.PoseInfoMgr PoseMgr { get { return s_PoseInfoMgr; } }

        /// <summary>
        /// Until its Load reads a stream, this manager's Get methods return null or 0 rather than
        /// throwing, because each one checks its table for null first.
        /// </summary>
        private static Data.StarShow.CStarShowDataMgr s_StarShowDataMgr = new PrideLor.Client.Data.StarShow.CStarShowDataMgr();
        /// <summary>
        /// Reading this property never triggers loading; CStarShowDataMgr.Load has to be called on
        /// the returned object.
        /// </summary>
        public static PrideLor.Client.Data.StarShow.CStarShowDataMgr StarShowDataMgr { get { return s_StarShowDataMgr; } }
        /// <summary>
        /// 称号表单.
        /// </summary>
        private static PrideLor.Client.Data.Title.CTitleManager s_TitleDataMgr = new PrideLor.Client.Data.Title.CTitleManager();
        /// <summary>
        /// Exposes the title manager, created at the same time as the rest.
        /// </summary>
        public static PrideLor.Client.Data.Title.CTitleManager TitleDataMgr { get { return s_TitleDataMgr; } }
    }
}
