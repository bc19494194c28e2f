namespace PrideLor.Client.Logic.Mall
{
    /// <summary>
    ///  排序
    /// </summary>
    public enum SortType : byte
    {
        /// <summary>
        /// SortType_Begin and SortType_Default both equal 0, so they compare equal and ToString may
        /// return either name.
        /// </summary>
        SortType_Begin,

        /// <summary>
        /// 默认
        /// </summary>
        SortType_Default = 0,

        /// <summary>
        /// 价格由高到底
        /// </summary>
        SortType_Price_UP,

        /// <summary>
        /// 价格由低到高
        /// </summary>
        SortType_Price_Down,

        /// <summary>
        /// 时装由高
        /// </summary>
        SortType_Fashion_UP,

        /// <summary>
        /// 时装由低
        /// </summary>
        SortType_Fashion_Down,

        /// <summary>
        /// SortType_End is 5, one past Fashion_Down, so Begin to End-1 covers every real sort.
        /// </summary>
        SortType_End,

        // Other names callers give the default order.
        SortType_Normal = SortType_Default,
        SortType_Defalut = SortType_Default,
    }
}
