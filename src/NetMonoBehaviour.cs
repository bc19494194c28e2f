/*
 * Gives a Unity component its own message observer, which is enabled and disabled with the
 * component and then cleared and dropped when it is destroyed.
 */
using PrideLor.Client.Network;
using UnityEngine;

public class NetMonoBehaviour : MonoBehaviour
{
    private NetMsgObserver m_NetObserver = new NetMsgObserver();

    public NetMonoBehaviour() { }

    public NetMsgObserver NetObserver
    {
        get { return m_NetObserver; }
    }

    protected virtual void OnEnable()
    {
        m_NetObserver.Enable();
    }

    protected virtual void OnDisable()
    {
        m_NetObserver.Disable();
    }

    protected virtual void OnDestroy()
    {
        m_NetObserver.ClearNetMsgProcessor();
        // From here on, the NetObserver property returns null.
        m_NetObserver = null;
    }
}
