using PrideLor.Client.Data.Quest;

namespace PrideLor.Client.Common
{
    /// <summary>
    /// Tags sent with the "QuestFunction" event; each is the CompleteUseFunction it completes.
    /// </summary>
    public enum FuncQuestOperationType : byte
    {
        AddFriend = (byte)CompleteUseFunction.UF_AddFriend,
    }
}
