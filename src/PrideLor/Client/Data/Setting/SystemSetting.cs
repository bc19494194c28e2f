using System.Collections.Generic;

namespace PrideLor.Client.Data.Setting
{
    /// <summary>
    /// Client-side game settings: the stock parts a role wears when nothing is equipped, the
    /// timing values of the match modes and the cloth effect levels offered.
    /// </summary>
    public class SystemSetting
    {
        public const int AdjustRound = 2;

        private static readonly Dictionary<string, int> s_ClothEffectLevel = new Dictionary<string, int>
        {
            { "Low", 0 },
            { "Middle", 50 },
            { "High", 100 }
        };

        /// <summary>
        /// Recharge screens may open; paying itself goes through the platform stand-in, which
        /// never pays.
        /// </summary>
        public static bool IsOpenCharge()
        {
            return true;
        }

        /// <summary>
        /// No resource download over WWW: the data ships whole.
        /// </summary>
        public static bool IsWWWDownLoadOpen
        {
            get { return false; }
        }

        public static string GetDefaultResEquip(string part, bool isBoy)
        {
            return (isBoy ? "boy_" : "girl_") + part + "_default";
        }

        public static string GetInitEquip(string part, bool isBoy)
        {
            return (isBoy ? "boy_" : "girl_") + part + "_init";
        }

        public static float Model3PerfectOffset()
        {
            return 0f;
        }

        public static float Model3MaxRingSize()
        {
            return 3f;
        }

        /// <summary>
        /// The effect level of a style, or -1 for a style that is not offered.
        /// </summary>
        public static int GetClothEffectLevel(string style)
        {
            int level;
            if (style != null && s_ClothEffectLevel.TryGetValue(style, out level))
            {
                return level;
            }
            return -1;
        }
    }
}
