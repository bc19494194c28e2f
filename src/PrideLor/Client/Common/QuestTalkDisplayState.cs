using PrideLor.Client.Data.Quest;

namespace PrideLor.Client.Common
{
    /// <summary>
    /// Tags the mall cart sends with the "QuestFunction" event; each is the CompleteUseFunction it
    /// completes. A paid cart completes the buy-item step.
    /// </summary>
    public enum QuestTalkDisplayState : byte
    {
        MallIsPaySucceed = (byte)CompleteUseFunction.UF_BuyItem,
    }
}
