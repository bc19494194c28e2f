using System;
using PrideLor.Client.Common;


public class UIItemBagExData
{
    /// <summary>
    /// Extra data for a bag entry; null means there is none.
    /// </summary>
    public Object m_ObjExData = null;
}
