namespace PrideLor.Client.Network.Chat
{
    /// <summary>
    /// 表情
    /// </summary>
    public class ChatEmotionInfo
    {
        /// <summary>
        /// 表情编号
        /// </summary>
        public int m_nEmotionID;

        /// <summary>
        /// 在整个字符中的位置，m_nIndex = 0表高表情在字符的最前面
        /// </summary>
        public int m_nIndex;
        /// <summary>
        /// 表情位置x
        /// </summary>
        public float m_fPosX;
        /// <summary>
        /// 表情位置Y
        /// </summary>
        public float m_fPosY;
        /// <summary>
        /// 表情行
        /// </summary>
        public int m_nLine;
        /// <summary>
        /// 表情在第几列
        /// </summary>
        public int m_nCharIndex;
        /// <summary>
        /// 小屏幕情况下行
        /// </summary>
        public int m_nSmallScreenLine;
        /// <summary>
        /// 小屏幕情况下列
        /// </summary>
        public int m_nSmallScreenCharIndex;
        /// <summary>
        /// 表情在list中的渲染的列表
        /// </summary>
        public int m_nListIndex;

        /// <summary>
        /// Plain layout data for chat emoticons. No network decoding is done here.
        /// </summary>
        public ChatEmotionInfo() { }
    }
    /// <summary>
    /// 聊天内容
    /// </summary>
    public class ChatContentInfo
    {
        ///内容
        public string m_str;
        /// <summary>
        /// 字符的位置信息X
        /// </summary>
        public float m_fLocalPosition;
        /// <summary>
        /// 字符的宽度
        /// </summary>
        public float m_fWidth;
        /// <summary>
        /// 字符的宽度在list中渲染的列表中
        /// </summary>
        public int m_nListIndex;

        /// <summary>
        /// Position and width of a run of chat text, used to lay it out beside the emoticons.
        /// </summary>
        public ChatContentInfo() { }
    }
}
