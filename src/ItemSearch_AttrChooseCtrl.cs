/// <summary>
/// Holds the attribute buttons for one group and relays choices to the search UI as a toggle:
/// picking an ID chooses it, and picking the same ID again unchooses it. InitAttrChooseInfo loads
/// the group's IDs into the buttons, and UnChooseAttr clears the remembered choice and every
/// checkbox.
/// </summary>
public class ItemSearch_AttrChooseCtrl : UnityEngine.MonoBehaviour
{
    [UnityEngine.SerializeField]
    private SearchUI m_SearchCtrl;
    /// <summary>
    /// Must be nonzero; group 0 makes InitAttrChooseInfo log and skip setup.
    /// </summary>
    [UnityEngine.SerializeField]
    private byte m_nAttrGroup;
    [UnityEngine.SerializeField]
    private System.Collections.Generic.List<ItemSearch_AttrChooseItem> m_ListAttrItem = new System.Collections.Generic.List<ItemSearch_AttrChooseItem>();
    private byte m_nLastChooseAttrID;
    private System.Collections.Generic.List<byte> m_nListAttrID;

    public ItemSearch_AttrChooseCtrl()
    {
    }

    #region Property
    public byte AttributeGroup
    {
        get
        {
            return m_nAttrGroup;
        }
    }
    #endregion

    #region Public API
    public void InitAttrChooseInfo()
    {
        if (m_nAttrGroup != 0)
        {
            m_nListAttrID = PrideLor.Client.Data.StaticData.HandbookInfoMgr.GetGroupAttrIDByGroupID(m_nAttrGroup);
            // IDs and buttons pair by index up to the shorter list, and surplus buttons keep their
            // previous attribute.
            for (int idx = 0; (idx < m_nListAttrID.Count) && (idx < m_ListAttrItem.Count); idx++)
            {
                ItemSearch_AttrChooseItem attrItem = m_ListAttrItem[idx];
                if (attrItem != null)
                {
                    attrItem.InitAttrInfo(m_nListAttrID[idx]);
                }
            }
        }
        else
        {
            UnityEngine.Debug.Log("Init Attribute Choose Info Error: Attribute Group is 0!");
        }


    }

    /// <summary>
    /// Uses 0 as "no choice": after choosing 3, a second call with 3 unchooses it and stores 0, and
    /// a call with 0 while nothing is chosen takes the unchoose branch.
    /// </summary>
    public void ChooseAttr(byte attrID)
    {
        if (attrID != m_nLastChooseAttrID)
        {
            m_SearchCtrl.ChooseAttr(attrID);
            m_nLastChooseAttrID = attrID;
        }
        else
        {
            m_SearchCtrl.UnChooseAttr(attrID);
            m_nLastChooseAttrID = 0;
        }
    }

    /// <summary>
    /// Resets local state only and does not call the search UI.
    /// </summary>
    public void UnChooseAttr()
    {
        m_nLastChooseAttrID = 0;
        for (int idx = 0; idx < m_ListAttrItem.Count; idx++)
        {
            ItemSearch_AttrChooseItem attrItem = m_ListAttrItem[idx];
            if (attrItem != null)
            {
                attrItem.ResetChooseState();
            }
        }
    }

    /// <summary>
    /// Relies on InitAttrChooseInfo having filled m_nListAttrID with a nonzero group.
    /// </summary>
    public bool CheckContainsAttrID(byte attrID)
    {
        bool isContains = m_nListAttrID.Contains(attrID);
        return isContains;
    }
    #endregion
}
