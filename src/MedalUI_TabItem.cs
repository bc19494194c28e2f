/*
 * A tab button that passes its configured tab to MedalUI_Ctrl.ChangeTab. The default of MAX makes
 * ChangeTab hide every page and check no tab.
 */
using UnityEngine;

public class MedalUI_TabItem : MonoBehaviour
{
    [SerializeField] private MedalUI_Ctrl m_Contorl;
    [SerializeField] private MedalUI_Ctrl.TabEnum m_tabType = MedalUI_Ctrl.TabEnum.MAX;

    public void OnClickTab()
    {
        if (m_Contorl != null)
        {
            m_Contorl.ChangeTab(m_tabType);
        }
        else
        {
            Debug.LogError("Medal_TabItem OnClickTab,m_Contorl == null");
        }
    }
}
