/*
 * Byte-sized announcement kinds, numbered 0 to 2 in declared order.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Logic.Announcement
{
    public enum AnnounceType : byte
    {
        Announce,
        Active,
        News
    }
}
