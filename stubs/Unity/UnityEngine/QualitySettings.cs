// Stand-in for the engine's UnityEngine.QualitySettings: keeps the vertical-sync count it is given.
namespace UnityEngine
{
    public sealed class QualitySettings
    {
        public static int vSyncCount { get; set; }
    }
}
