using System.Collections.Generic;

namespace PrideLor.Client.Network
{
    /// <summary>
    /// A set of message processors. Only enabled observers receive messages; each processor added
    /// for a type is called with every message of that type.
    /// </summary>
    public class NetMsgObserver
    {
        private static List<NetMsgObserver> s_EnabledObservers = new List<NetMsgObserver>();

        private List<NetMsgProcessorPair> m_Processors = new List<NetMsgProcessorPair>();

        public void AddNetMsgProcessor(GameMsgType msgType, NetMsgProcessor processor)
        {
            m_Processors.Add(new NetMsgProcessorPair(msgType, processor));
        }

        public void ClearNetMsgProcessor()
        {
            m_Processors.Clear();
        }

        public void Enable()
        {
            if (!s_EnabledObservers.Contains(this))
            {
                s_EnabledObservers.Add(this);
            }
        }

        public void Disable()
        {
            s_EnabledObservers.Remove(this);
        }

        public bool IsEnabled
        {
            get { return s_EnabledObservers.Contains(this); }
        }

        private bool HasProcessor(GameMsgType msgType)
        {
            for (int i = 0; i < m_Processors.Count; i++)
            {
                if (m_Processors[i].getMsgType() == msgType)
                {
                    return true;
                }
            }
            return false;
        }

        private void Process(GameMsgBase msg)
        {
            NetMsgProcessorPair[] pairs = m_Processors.ToArray();
            for (int i = 0; i < pairs.Length; i++)
            {
                if (pairs[i].getMsgType() == msg.MsgType && pairs[i].getProcessor() != null)
                {
                    pairs[i].getProcessor()(msg);
                }
            }
        }

        /// <summary>
        /// True when some enabled observer has a processor for the type.
        /// </summary>
        public static bool IsObserved(GameMsgType msgType)
        {
            for (int i = 0; i < s_EnabledObservers.Count; i++)
            {
                if (s_EnabledObservers[i].HasProcessor(msgType))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Hands the message to the observers enabled now; one disabled meanwhile is skipped.
        /// </summary>
        public static void Dispatch(GameMsgBase msg)
        {
            NetMsgObserver[] observers = s_EnabledObservers.ToArray();
            for (int i = 0; i < observers.Length; i++)
            {
                if (s_EnabledObservers.Contains(observers[i]))
                {
                    observers[i].Process(msg);
                }
            }
        }
    }
}
