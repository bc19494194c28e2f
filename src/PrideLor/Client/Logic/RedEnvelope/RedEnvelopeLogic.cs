/*
 * Translates five red envelope server messages into updates on the RedEnvelopeData singleton. A
 * list reply rebuilds the list and recounts what can be opened, and an anonymity update sets one
 * flag. A successful open marks an envelope received, a count update overwrites the openable
 * count, and a new-envelope notice raises the count by one and broadcasts the sender's name.
 * Several of these messages change the count, so the value reflects whichever one was handled
 * last.
 */
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Network;
using PrideLor.Client.Network.RedEnvelope;

namespace PrideLor.Client.Logic.RedEnvelope
{
    /// <summary>
    /// Keeps RedEnvelopeData in step with the list, anonymity, open results, counts and new
    /// envelope notices; a notice is passed on as "OnNewRedEnvelopeNotice" with the sender name.
    /// </summary>
    public class RedEnvelopeLogic : BaseLogic
    {
        public RedEnvelopeLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {
        }

        public static RedEnvelopeLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new RedEnvelopeLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetRedEnvelopeListResult, OnGetRedEnvelopeList);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateAnonymity, OnUpdateAnonymity);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_OpenRedEnvelopeResult, OnOpenRedEnvelope);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateCanGetRedEnevlopeNum, OnUpdateCanGetNum);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NewRedEnvelopeNotice, OnNewRedEnvelopeNotice);
        }

        private void OnGetRedEnvelopeList(GameMsgBase msg)
        {
            GameMsg_S2C_GetRedEnvelopeListResult m = msg as GameMsg_S2C_GetRedEnvelopeListResult;
            if (m != null)
            {
                RedEnvelopeData.RedEnvelopeDataInstance.SetRedEnvelopeList(m.m_IsOpen, m.m_IsAnonymity, m.m_ListRedEnvelopeInfo);
            }
        }

        private void OnUpdateAnonymity(GameMsgBase msg)
        {
            GameMsg_S2C_UpdateAnonymity m = msg as GameMsg_S2C_UpdateAnonymity;
            if (m != null)
            {
                RedEnvelopeData.RedEnvelopeDataInstance.Aonoymity = m.m_IsAnonymity;
            }
        }

        private void OnOpenRedEnvelope(GameMsgBase msg)
        {
            GameMsg_S2C_OpenRedEnvelopeResult m = msg as GameMsg_S2C_OpenRedEnvelopeResult;
            // Failed open results are dropped, so the envelope and the count change only on
            // Success.
            if (m != null && m.m_ResultType == (uint)OpenRedEnvelopeResultType.Success)
            {
                RedEnvelopeData.RedEnvelopeDataInstance.SetOpened(m.m_RedEnvelopeId, m.m_ReceivedTime);
            }
        }

        private void OnUpdateCanGetNum(GameMsgBase msg)
        {
            GameMsg_S2C_UpdateCanGetRedEnevlopeNum m = msg as GameMsg_S2C_UpdateCanGetRedEnevlopeNum;
            if (m != null)
            {
                // The server's number replaces the locally kept count outright, discarding any
                // increments or decrements made since.
                RedEnvelopeData.RedEnvelopeDataInstance.CanOpenNum = m.m_RedEnvelopeNum;
            }
        }

        private void OnNewRedEnvelopeNotice(GameMsgBase msg)
        {
            GameMsg_S2C_NewRedEnvelopeNotice m = msg as GameMsg_S2C_NewRedEnvelopeNotice;
            if (m != null)
            {
                // The notice carries no envelope entry, so the list stays as it was until the next
                // list reply; only the count moves.
                RedEnvelopeData.RedEnvelopeDataInstance.CanOpenNum++;
                // DONT_REQUIRE_LISTENER lets the broadcast go out even when no screen has
                // subscribed to it.
                Messenger<string>.Broadcast("OnNewRedEnvelopeNotice", m.m_strSenderName, MessengerMode.DONT_REQUIRE_LISTENER);
            }
        }
    }
}
