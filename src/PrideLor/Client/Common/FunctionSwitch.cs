/*
 * Numbers the functions the server can switch on or off, each name after the first being one more
 * than the one before it, so inserting or reordering names shifts every later value.
 */
namespace PrideLor.Client.Common
{
    /// <summary>
    /// The functions that the server can switch on and off (SystemManager.GetFunctionState).
    /// </summary>
    public enum FunctionSwitch : int
    {
        /// <summary>
        /// No name takes 0; for example, HideForIos is 2 and BuffBar is 27.
        /// </summary>
        Recharge = 1,
        HideForIos,
        Vehicle,
        Handbook,
        Voice,
        StarShow,
        MagicLamp,
        LBS,
        DanceGroupCeremony,
        PetSystem,
        NewDivorce,
        Medal,
        Homosexual,
        Goddess,
        DanceGroupFairy,
        DanceGroupBigMama,
        CatWalk,
        WeddingHall,
        SpecialMall,
        Share,
        Ranking,
        MagicLampTheme,
        MagicArray,
        LuckyDraw,
        Destory,
        ClothEffect,
        BuffBar
    }
}
