/*
 * Builds one effect suit's entry for the effect library by pairing its static info with the
 * completion percent read from the main player's handbook progress record, and nothing else from
 * that record.
 */
using PrideLor.Client.Data.Cloth;
using PrideLor.Client.Network.Player;

namespace PrideLor.Client.Logic.Cloth
{
    public static class ClothEffectData
    {
        /// <summary>
        /// A suit with no progress record counts as 0%.
        /// </summary>
        public static ClothEffectSuitData GetSuitData(ClothEffectSuitInfo suitInfo, ClothEffectHandbookProgress progress)
        {
            ClothEffectSuitData data = new ClothEffectSuitData();
            data.SuitInfo = suitInfo;
            data.m_Progress = progress != null ? progress.m_CompleteProgress : 0;
            return data;
        }
    }
}
