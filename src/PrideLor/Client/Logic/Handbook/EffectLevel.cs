/*
 * Byte-sized effect levels: None is 0, Lv1 to Lv6 are 1 to 6, and All is 7.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Handbook;
using PrideLor.Client.Logic.Cloth;

namespace PrideLor.Client.Logic.Handbook
{
    public enum EffectLevel : byte
    {
        None = 0,
        Lv1,
        Lv2,
        Lv3,
        Lv4,
        Lv5,
        Lv6,
        All
    }
}
