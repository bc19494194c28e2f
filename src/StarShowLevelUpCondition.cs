/*
 * One condition row in the level-up panel. m_Type is the key that StarShowLevelUpCtrl files the
 * row under. Show activates the row with its value text and finish mark, and all listed labels
 * stay at half alpha until the condition is met.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Data.Tips;

public class StarShowLevelUpCondition : MonoBehaviour {
    [SerializeField]
    private StarShowConditionType m_Type;
    [SerializeField]
    private UILabel m_LblValue;
    [SerializeField]
    private GameObject m_GoFinish;
    [SerializeField]
    private UILabel[] m_AllLabels;

    public StarShowConditionType ConditionType {
        get { return m_Type; }
    }

    public void Show(string value, bool isFinish) {
        this.gameObject.SetActive(true);

        if (m_LblValue != null) {
            m_LblValue.text = value;
        }

        if (m_GoFinish != null) {
            m_GoFinish.SetActive(isFinish);
        }

        if (m_AllLabels != null) {
            UILabel lbl = null;
            for (int i = 0; i < m_AllLabels.Length; i++) {
                lbl = m_AllLabels[i];
                if (lbl != null) {
                    lbl.alpha = isFinish ? 1f : 0.5f;
                }
            }
        }
    }

    public void Hide() {
        this.gameObject.SetActive(false);
    }
}
