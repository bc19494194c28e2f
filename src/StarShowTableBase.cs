/*
 * Base class for tab content panels: it is keyed by TabType, is given data on show, and has an
 * optional hide hook.
 */
using PrideLor.Client.Common;
using UnityEngine;

public abstract class StarShowTableBase : NetMonoBehaviour
{
    [SerializeField] StarShowTabType m_TabType;

    public StarShowTabType TabType
    {
        get { return m_TabType; }
    }

    public abstract void OnShow(object data);

    public virtual void OnHide()
    {

    }
}
