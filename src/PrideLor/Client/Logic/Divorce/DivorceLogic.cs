/*
 * Takes three divorce messages from the server. It records each new divorce action, loads the
 * replay room and switches to its scene, and clears the divorce record when a new couple forms.
 * After each update it broadcasts a notice, so that listeners read DivorceData only once it is up
 * to date.
 */
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Divorce;

namespace PrideLor.Client.Logic.Divorce
{
    /// <summary>
    /// Keeps DivorceData from the divorce messages and enters the replay scene. The request reply
    /// (MSG_S2C_RequestDivorceSuc) is taken by MainLogic.OnRequestDivorceSuc.
    /// </summary>
    public class DivorceLogic : BaseLogic
    {
        public DivorceLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {
        }

        public static DivorceLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new DivorceLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ReciveDivorceAction, OnReciveDivorceAction);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterDivorceAnimationSuc, OnEnterDivorceAnimationSuc);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DivorceHaveNewCouple, OnDivorceHaveNewCouple);
        }

        private void OnReciveDivorceAction(GameMsgBase msg)
        {
            GameMsg_S2C_ReciveDivorceAction rsp = msg as GameMsg_S2C_ReciveDivorceAction;
            if (rsp != null)
            {
                // The message's state and signatures overwrite the stored ones before the action
                // is added to the history.
                DivorceData.ReciveDivorceAction(rsp.m_DivorceState, rsp.m_MaleHasSign, rsp.m_FemaleHasSign, rsp.m_ActInfo);
                // The broadcast comes after the data update, so listeners see the new action.
                Messenger.Broadcast("DivorceNotice");
            }
        }

        private void OnEnterDivorceAnimationSuc(GameMsgBase msg)
        {
            GameMsg_S2C_EnterDivorceAnimationSuc rsp = msg as GameMsg_S2C_EnterDivorceAnimationSuc;
            if (rsp != null)
            {
                // The room is loaded first, so its avatars already exist when the divorce scene
                // starts and copies them.
                DivorceData.SetDivorceRoom(rsp.m_DivorceRoom);
                SceneSwitchMgr.TrySwitch(new DivorceSceneSwitch());
            }
        }

        /// <summary>
        /// A new couple ends the divorce record.
        /// </summary>
        private void OnDivorceHaveNewCouple(GameMsgBase msg)
        {
            // The message's content is not read. Any message of this type clears the whole divorce
            // record and resets the music index.
            DivorceData.ClearDivorceCache();
            Messenger.Broadcast("DivorceDisNotice");
        }
    }
}
