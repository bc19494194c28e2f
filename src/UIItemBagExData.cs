/*
 * Holder for an extra object and two UI flags, all defaulting to empty.
 */
using System;
using PrideLor.Client.Common;


public class UIItemBagExData
{
    public Object m_ObjExData = null;
    public UIFlag m_FromUIFlag = UIFlag.ui_none;
    public UIFlag m_InitFlag = UIFlag.ui_none;
}
