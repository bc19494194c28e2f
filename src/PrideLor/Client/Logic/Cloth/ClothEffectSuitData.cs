using PrideLor.Client.Data.Cloth;

namespace PrideLor.Client.Logic.Cloth
{
    /// <summary>
    /// One suit of the cloth effect library: its static info and the main player's handbook
    /// progress in percent.
    /// </summary>
    public class ClothEffectSuitData
    {
        public ClothEffectSuitInfo SuitInfo;
        public uint m_Progress;
    }
}
