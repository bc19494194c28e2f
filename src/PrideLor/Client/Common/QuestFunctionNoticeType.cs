using PrideLor.Client.Data.Quest;

namespace PrideLor.Client.Common
{
    /// <summary>
    /// Tags sent with the "QuestFunction" event; each is the CompleteUseFunction it completes. A
    /// single draw of the magic array is the step of its guide quest.
    /// </summary>
    public enum QuestFunctionNoticeType : byte
    {
        OnceMagicArray = (byte)CompleteUseFunction.UF_MagicArrayGuide,
    }
}
