/*
 * Holds one emoticon row, tied to its group by GroupId and filled by Load. Until a row with a
 * positive key is read, Key stays 0 and IsDataValid is false.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Chat
{
    /// <summary>
    /// 聊天表情
    /// </summary>
    public class CChatEmoticonInfo : IStaticDataBase<short>
    {
        public short Key { get; private set; }

        /// <summary>
        /// 所属表情组
        /// </summary>
        public short GroupId { get; private set; }

        public string SpriteName { get; private set; }

        /// <summary>
        /// 互动表情在面板上显示的图片
        /// </summary>
        public string ActionSpriteName { get; private set; }

        public bool IsDataValid
        {
            get
            {
                return Key > 0;
            }
        }

        public CChatEmoticonInfo()
        {
            SpriteName = string.Empty;
            ActionSpriteName = string.Empty;
        }

        /// <summary>
        /// Reads short key, short group id, sprite name and action sprite name, in that order. A
        /// null or closed stream leaves every field unchanged and returns false.
        /// </summary>
        public bool Load(XQFileStream file)
        {
            if (file != null && file.IsOpen())
            {
                Key = file.ReadShort();
                GroupId = file.ReadShort();
                SpriteName = file.ReadString();
                ActionSpriteName = file.ReadString();
                return true;
            }
            return false;
        }
    }
}
