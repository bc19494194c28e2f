namespace PrideLor.Client.Logic.Medal
{
    /// <summary>
    /// Level is pinned to 0, so each kind follows in order, for example ClothEffect is 8.
    /// </summary>
    public enum MedalConditionType : byte
    {
        /// <summary>
        /// 等级
        /// </summary>
        Level = 0,
        /// <summary>
        /// vip等级
        /// </summary>
        VIPLevel,
        /// <summary>
        /// 购买物品
        /// </summary>
        BuyItem,
        /// <summary>
        /// 消耗钱币
        /// </summary>
        UseMoney,
        /// <summary>
        /// 排名达到
        /// </summary>
        Rank,
        /// <summary>
        /// 收藏物品
        /// </summary>
        Collection,
        /// <summary>
        /// 眨眼
        /// </summary>
        Blink,

        /// <summary>
        /// 勋章积分
        /// </summary>
        MedalPoint,

        /// <summary>
        /// 获得整班效果
        /// </summary>
        ClothEffect,

        /// <summary>
        /// MAX is 9, the number of condition kinds, and serves as a bound; add new kinds above it.
        /// </summary>
        MAX
    }
}
