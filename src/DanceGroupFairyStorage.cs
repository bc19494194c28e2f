/*
 * Small panel that shows the fairy storage count from DanceGroupFairyData and opens a rule popup
 * with the storage rule text.
 */
using UnityEngine;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.DanceGroup;

public class DanceGroupFairyStorage : MonoBehaviour
{
    #region SerializeField

    [SerializeField]
    private UILabel m_LblStorageCount;

    [SerializeField]
    private Glob_RuleCtrl m_Rule;

    #endregion

    #region GameLogic

    /// <summary>
    /// Activates the panel and refreshes the count every time it is shown.
    /// </summary>
    public void Show()
    {
        gameObject.SetActive(true);
        m_LblStorageCount.text = SystemTips.GetTipsContent("FairyStorage_Count", null, DanceGroupFairyData.m_nStorageCount.ToString());
    }

    #endregion

    #region GameCallback

    private void OnClickClose()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The rule text is set before the rule control is activated.
    /// </summary>
    private void OnClickRule()
    {
        m_Rule.SetRule(DanceGroupFairyData.m_StrStorageRule);
        m_Rule.gameObject.SetActive(true);
    }

    #endregion
}
