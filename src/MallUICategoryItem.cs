/*
 * A button that sends its serialized mall category to the registered handler when clicked, and
 * ignores clicks until a handler is registered.
 */
using PrideLor.Client.Common;
using UnityEngine;

public class MallUICategoryItem : MonoBehaviour
{
    [SerializeField]
    MallUICategory                m_Type;

    private IOnMallUICategoryHandle m_Handle = null;

    public void RegistHandle(IOnMallUICategoryHandle handle)
    {
        m_Handle = handle;
    }

    void OnClick()
    {
        if (m_Handle != null)
        {
            m_Handle.OnMallUICategoryChange(m_Type);
        }
    }  
}
