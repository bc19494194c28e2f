/*
 * Holds one chat skin row together with its unlock condition. Load reads the fixed fields, then an
 * unlock type byte, and picks a reader for that type through CreateUnlock. That reader then reads
 * the rest of the row, so the bytes a row takes depend on its unlock type. UnlockType and
 * UnlockTips pass through to the reader, giving None and null before Load has run.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Chat
{
    /// <summary>
    /// 聊天皮肤
    /// </summary>
    public class CChatSkinInfo : IStaticDataBase<short>
    {
        /// <summary>
        /// Null until Load has read the unlock type byte; the two unlock properties check for this.
        /// </summary>
        private ISkinUnlock m_Unlock;

        public short Key { get; private set; }

        public string Name { get; private set; }

        /// <summary>
        /// 皮肤所属频道
        /// </summary>
        public ChatChannel Channel { get; private set; }

        /// <summary>
        /// 小窗口文字颜色，对应颜色表
        /// </summary>
        public short SmallWindowColorId { get; private set; }

        public ChatUnlockType UnlockType
        {
            get
            {
                return m_Unlock != null ? m_Unlock.Key : ChatUnlockType.None;
            }
        }

        /// <summary>
        /// 解锁条件描述的参数，可能为 null
        /// </summary>
        public string[] UnlockTips
        {
            get
            {
                return m_Unlock != null ? m_Unlock.Tips : null;
            }
        }

        public bool IsDataValid
        {
            get
            {
                return Key > 0;
            }
        }

        public CChatSkinInfo()
        {
            Name = string.Empty;
        }

        /// <summary>
        /// The unlock condition follows the fixed fields: a byte type, then the body that type's
        /// reader takes.
        /// </summary>
        public bool Load(XQFileStream file)
        {
            if (file != null && file.IsOpen())
            {
                Key = file.ReadShort();
                Name = file.ReadString();
                Channel = (ChatChannel)file.ReadByte();
                SmallWindowColorId = file.ReadShort();
                ChatUnlockType unlockType = (ChatUnlockType)file.ReadByte();
                m_Unlock = CreateUnlock(unlockType);
                // Set here and not by CreateUnlock because Vip, Intimacy and StarShowAnn share one
                // reader class, so only this assignment tells them apart.
                m_Unlock.Key = unlockType;
                // The row's result is the reader's own Load, so a failed unlock body fails the
                // whole row.
                return m_Unlock.Load(file);
            }
            return false;
        }

        private static ISkinUnlock CreateUnlock(ChatUnlockType type)
        {
            switch (type)
            {
                case ChatUnlockType.Vip:
                case ChatUnlockType.Intimacy:
                case ChatUnlockType.StarShowAnn:
                    return new CChatUnlockUShort();
                case ChatUnlockType.UseItem:
                    return new CChatUnlockUseItem();
                case ChatUnlockType.OwnCloth:
                    return new CChatUnlockOwnCloth();
                case ChatUnlockType.Lantern:
                    return new CChatUnlockLantern();
                // Any type not listed above, None included, gets CChatUnlockVoid.
                default:
                    return new CChatUnlockVoid();
            }
        }
    }
}
