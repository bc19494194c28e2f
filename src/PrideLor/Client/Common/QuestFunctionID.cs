using PrideLor.Client.Data.Quest;

namespace PrideLor.Client.Common
{
    /// <summary>
    /// Tags sent with the "QuestFunction" event. Matching equipment has no CompleteUseFunction of
    /// its own, so its tag completes no quest.
    /// </summary>
    public enum QuestFunctionID : byte
    {
        FUNID_MatchingEquipment = (byte)CompleteUseFunction.UF_None,
    }
}
