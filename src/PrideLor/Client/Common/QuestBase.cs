using PrideLor.Client.Data.Quest;

namespace PrideLor.Client.Common
{
    /// <summary>
    /// Holds the tags the VIP screen sends with the "QuestFunction" event.
    /// </summary>
    public static class QuestBase
    {
        public enum QuestFunctionType : byte
        {
            ReceiveVIPDailyGrowth = (byte)CompleteUseFunction.UF_ReceiveVIP,
        }
    }
}
