/*
 * Reads one chat colour row, a short key and a packed colour, and turns the colour into a Unity
 * Color.
 */
using UnityEngine;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Chat
{
    /// <summary>
    /// 聊天文字颜色
    /// </summary>
    public class CChatColorInfo : IStaticDataBase<short>
    {
        public short Key { get; private set; }

        public Color ARGBColor { get; private set; }

        public bool IsDataValid
        {
            get
            {
                // A zero or negative key marks the row as unusable; this includes the 0 that a
                // read past the end gives.
                return Key > 0;
            }
        }

        public CChatColorInfo()
        {
            ARGBColor = Color.white;
        }

        /// <summary>
        /// The colour is stored as one uint, 0xAARRGGBB.
        /// </summary>
        public bool Load(XQFileStream file)
        {
            if (file != null && file.IsOpen())
            {
                Key = file.ReadShort();
                uint argb = file.ReadUInt();
                // Each channel is cut out by shifting and truncating to a byte. For example,
                // 0x80FF0000 gives r 255, g 0, b 0 and a 128.
                ARGBColor = new Color32((byte)(argb >> 16), (byte)(argb >> 8), (byte)argb, (byte)(argb >> 24));
                return true;
            }
            return false;
        }
    }
}
