/*
 * Routes three server messages to the static FresherQuestData store. A full list rebuilds the
 * quest tables, a reward success marks one quest as rewarded, and unrewarded progress updates one
 * quest's count and state.
 */
using PrideLor.Client.Network;
using PrideLor.Client.Network.Quest;

namespace PrideLor.Client.Logic.Quest
{
    public class FresherQuestLogic : BaseLogic
    {
        public FresherQuestLogic(NetMsgObserver netObserver) : base(netObserver)
        {
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();

            // The handlers run only after this registration has added them to the observer.
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendFresherQuest, OnGetFresherQuest);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetFresherQuestRewardSuc, OnGetFresherQuestRewardSuc);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UnRewardFresherQuest, OnUnRewardFresherQuest);

        }

        public static FresherQuestLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new FresherQuestLogic(netObserver);
        }

        private void OnGetFresherQuest(GameMsgBase msg)
        {
            GameMsg_S2C_SendFresherQuest msgList = msg as GameMsg_S2C_SendFresherQuest;
            FresherQuestData.AddQuest(msgList);
        }

        private void OnGetFresherQuestRewardSuc(GameMsgBase msg)
        {
            GameMsg_S2C_GetFresherQuestRewardSuc Msg = msg as GameMsg_S2C_GetFresherQuestRewardSuc;
            FresherQuestData.SetQuestState(Msg.m_nQuestID, (byte)PrideLor.Client.Data.Quest.QuestState.HaveAward);
        }

        private void OnUnRewardFresherQuest(GameMsgBase msg)
        {
            GameMsg_S2C_UnRewardFresherQuest Msg = msg as GameMsg_S2C_UnRewardFresherQuest;
            // UpdateQuest first stores the count and a state derived from it. SetQuestState then
            // replaces that state with the server's value and sets the first target's complete
            // count to its required count.
            FresherQuestData.UpdateQuest(Msg.m_nQuestID, Msg.nCompleteCount);
            FresherQuestData.SetQuestState(Msg.m_nQuestID, Msg.m_nQuestState);
        }
    }
}
