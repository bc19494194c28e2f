/*
 * One entry in the bag tab drop-down; a click asks the owning tab control to switch to the stored
 * type.
 */
using UnityEngine;
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network.CatWalk;

public class CatWalkBagUI_TabItem : MonoBehaviour {

    [SerializeField]
    private CatWalkBagUI_Tab m_Control;
    [SerializeField]
    private UILabel m_txtLabel;

    /// <summary>
    /// Stays BagType.MAX until InitTabItem assigns a real tab.
    /// </summary>
    private BagType m_tabType = BagType.MAX;

    public void InitTabItem(string strName, BagType tabType)
    {
        m_txtLabel.text = strName;
        m_tabType = tabType;
    }

    private void OnClickBtn()
    {
        if(null != m_Control)
        {
            m_Control.CallTabChange(m_tabType);
        }
    }
}
