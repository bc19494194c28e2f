/*
 * Text-input dialog: callers set Title, Explain, Hint and IsPassword, then call ShowInput with a
 * callback and a data object. The OK handler passes the typed text and that object back to the
 * callback without closing the dialog, while cancel hides it. Hiding drops the callback and data,
 * so a later OK press cannot reach an earlier caller.
 */
using PrideLor.Client.Common;
using UnityEngine;

public class GlobInputCtrl : MonoBehaviour
{
    [SerializeField]
    private UIInput m_Input;
    [SerializeField]
    private UILabel m_LblTitle;
    [SerializeField]
    private UILabel m_LblExplain;

    private Callback<string, object> m_OnClickOk;
    private object m_ObjData;

    public bool IsShow
    {
        set
        {
            gameObject.SetActive(value);
            if (!value)
            {
                m_OnClickOk = null;
                m_ObjData = null;
            }
        }
    }

    public string Title
    {
        set
        {
            if (m_LblTitle != null)
            {
                m_LblTitle.text = value;
            }
        }
    }

    public string Explain
    {
        set
        {
            if (m_LblExplain != null)
            {
                m_LblExplain.text = value;
            }
        }
    }

    public string Hint
    {
        set
        {
            if (m_Input != null)
            {
                m_Input.defaultText = value;
            }
        }
    }

    public bool IsPassword
    {
        set
        {
            if (m_Input != null)
            {
                m_Input.isPassword = value;
            }
        }
    }

    /// <summary>
    /// Clears the previous text first so the dialog opens empty; setting IsShow to true clears
    /// nothing, so the callback and data stored afterwards survive.
    /// </summary>
    public void ShowInput(Callback<string, object> onClickOk, object data)
    {
        m_Input.text = null;
        IsShow = true;
        m_OnClickOk = onClickOk;
        m_ObjData = data;
    }

    void OnClickOk()
    {
        if (m_OnClickOk != null && m_Input != null)
        {
            m_OnClickOk(m_Input.text, m_ObjData);
        }
    }

    void OnClickCancel()
    {
        IsShow = false;
    }
}
