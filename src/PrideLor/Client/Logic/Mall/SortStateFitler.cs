/*
 * Holds the mall's current sort choice in one static field; it starts as SortType_Normal, while
 * ResetDefault sets SortType_Begin.
 */
namespace PrideLor.Client.Logic.Mall
{
    public class SortStateFitler
    {
        // 排序状态
        private static SortType s_SortState = SortType.SortType_Normal;

        public static SortType SortState
        {
            get { return s_SortState; }
            set { s_SortState = value; }
        }

        /// <summary>
        /// 重置商城默认排序
        /// </summary>
        public static void ResetDefault()
        {
            s_SortState = SortType.SortType_Begin;
        }
    }
}
