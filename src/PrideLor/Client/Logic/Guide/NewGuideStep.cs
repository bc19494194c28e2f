namespace PrideLor.Client.Logic.Guide
{
    public enum NewGuideStep : byte
    {
        /// <summary>
        /// None is 0; the steps after it run 1 to 12 in declaration order, so inserting one
        /// renumbers the rest.
        /// </summary>
        None,
        /// <summary>
        /// 同步并通知新功能
        /// </summary>
        GuideWelcome,
        GuideGetWelfare,
        GuideMall,
        GuideDress,
        GuideDance,
        GuideMagicArray,
        GuideHorn,
        GuideAddFriend,
        GuideViewGuideTradition,
        GuideTradition,
        GuideNewFunction,
        GuideGoodBye,
        /// <summary>The studio photo guide, after the plaza guide.</summary>
        GuidePhoto,
        // No guide step to follow, as callers name it.
        NeedNot = None,
        EGUIDE_STEP_NONE = None
    }
}
