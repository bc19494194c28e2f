/*
 * Holds one static gender filter for the mall lists and decides whether a good passes it;
 * Sex_Type.None means no filter.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Logic.Cloth;

namespace PrideLor.Client.Logic.Mall
{
    public class MallGenderFilter
    {
        // 性别筛选条件
        private static Sex_Type s_GenderFilter = Sex_Type.None;

        public static Sex_Type GenderFilter
        {
            get { return s_GenderFilter; }
            set { s_GenderFilter = value; }
        }
       
        /// <summary>
        /// 清除性别过滤
        /// </summary>
        public static void ClearGenderFilter()
        {
            s_GenderFilter = Sex_Type.None;
        }

        /// <summary>
        /// 检测是否是当前性别物品
        /// </summary>
        /// <param name="nGoodSexType"> 物品性别 </param>
        /// <returns></returns>
        public static bool IsCurrentSexGood(Sex_Type nGoodSexType)
        {
            // 没有过滤性别
            if (s_GenderFilter == Sex_Type.None)
            {
                return true;
            }

            // 通用物品
            if (nGoodSexType == Sex_Type.None)
            {
                return true;
            }

            // Reached only with a filter set and a gendered good: filter Sex_Male accepts a
            // Sex_Male good and rejects a Sex_Female one.
            return nGoodSexType == s_GenderFilter;
        }

       
    }
}
