/*
 * Holds a static extra experience switch that starts off and is reset to off by
 * ClearExtraExpCache.
 */
namespace PrideLor.Client.Logic.Activity
{
    public class ExtraExpData
    {
        public ExtraExpData() { }

        public static bool m_ExtraExpOpen = false;
        public static void ClearExtraExpCache()
        {
            m_ExtraExpOpen = false;
        }
    }
}
