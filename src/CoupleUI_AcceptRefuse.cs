using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Refuse-reason sub-panel; sends either a preset reason or free text from the input field.
/// </summary>
public class CoupleUI_AcceptRefuse : MonoBehaviour
{
    [SerializeField]
    CoupleUI_AcceptControl m_Control;
    [SerializeField]
    UILabel m_RoleName;
    [SerializeField]
    UIInput m_InputReason;
    [SerializeField]
    UICheckboxExtern m_DefaultReason;
    [SerializeField]
    List<UILabel> refuseLabel;

    bool m_IsOther = false;
    string m_Reason = string.Empty;

    void Start()
    {
        for (int i = 0; i < refuseLabel.Count; i++)
        {
            // Preset reason labels are filled from index 1 onward.
            refuseLabel[i].text = PrideLor.Client.Logic.Couple.CoupleData.GetRefuseReason(i + 1);
        }
    }

    public void InitRefuseInfo(string roleName)
    {
        m_RoleName.text = roleName;
        m_InputReason.text = string.Empty;
        // Reopening resets to the default choice so a previous selection does not carry over.
        m_DefaultReason.CheckedInstantly = true;
        CoupleUI_AcceptRefuse_ReasonType type = m_DefaultReason.gameObject.GetComponent<CoupleUI_AcceptRefuse_ReasonType>();
        if (type != null)
        {
            if (type.Other)
            {
                // For "other" the typed text is read only when confirmed, so m_Reason is left
                // unchanged.
                m_IsOther = true;
            }
            else
            {
                m_IsOther = false;
                m_Reason = type.Reason;
            }
        }
    }

    //选择拒绝原因
    void OnChooseReason(GameObject go)
    {
        if (go != null)
        {
            CoupleUI_AcceptRefuse_ReasonType type = go.GetComponent<CoupleUI_AcceptRefuse_ReasonType>();
            if (type != null)
            {
                if (type.Other)
                {
                    m_IsOther = true;
                }
                else
                {
                    m_IsOther = false;
                    m_Reason = type.Reason;
                }
            }
        }
    }

    //拒绝
    void OnClickRefuseOkBtn()
    {
        if (m_IsOther)
        {
            // Free text is sent as typed, empty included.
            m_Control.RequestRefuse(m_InputReason.text);
        }
        else
        {
            m_Control.RequestRefuse(m_Reason);
        }
    }

    //关闭
    void OnClickCloseBtn()
    {
        this.gameObject.SetActive(false);
    }
}
