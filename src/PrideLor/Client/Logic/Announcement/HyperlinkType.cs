/*
 * Byte-sized announcement link targets; None, value 0, is the default.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Logic.Announcement
{
    public enum HyperlinkType : byte
    {
        None,
        Mall,
        Recharge
    }
}
