/*
 * Holds one row of the emoticon group table, filled by Load. A new instance has empty strings and
 * Key 0, so IsDataValid stays false until a row with a positive key is read.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Chat
{
    /// <summary>
    /// 聊天表情组
    /// </summary>
    public class CChatEmoticonGroupInfo : IStaticDataBase<short>
    {
        public short Key { get; private set; }

        public ChatEmoticonType EmoticonType { get; private set; }

        /// <summary>
        /// 表情所在图集
        /// </summary>
        public string Atlas { get; private set; }

        /// <summary>
        /// 组页签图标
        /// </summary>
        public string Thumb { get; private set; }

        public bool IsDataValid
        {
            get
            {
                return Key > 0;
            }
        }

        public CChatEmoticonGroupInfo()
        {
            Atlas = string.Empty;
            Thumb = string.Empty;
        }

        /// <summary>
        /// Reads the fields in a fixed order: short key, type byte, atlas string, thumb string. A
        /// null or closed stream returns false and reads nothing.
        /// </summary>
        public bool Load(XQFileStream file)
        {
            if (file != null && file.IsOpen())
            {
                Key = file.ReadShort();
                EmoticonType = (ChatEmoticonType)file.ReadByte();
                Atlas = file.ReadString();
                Thumb = file.ReadString();
                return true;
            }
            return false;
        }
    }
}
