namespace PrideLor.Client.Network
{
    /// <summary>
    /// Base of the feature modules: a module handles its messages on the observer it is built on
    /// and subscribes them in RegistNetMessage.
    /// </summary>
    public class BaseLogic
    {
        private NetMsgObserver m_NetObserver;

        public BaseLogic(NetMsgObserver netObserver)
        {
            m_NetObserver = netObserver;
        }

        public NetMsgObserver NetObserver
        {
            get { return m_NetObserver; }
        }

        public virtual void RegistNetMessage()
        {
        }
    }
}
