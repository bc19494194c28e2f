/*
 * Drives one message tab: its checked highlight and a new-message badge.
 */
using UnityEngine;

public class MsgBoxUI_TabItem : MonoBehaviour 
{
    [SerializeField]
    private UICheckboxExtern                m_checkboxEx;
    [SerializeField]
    private GameObject                      m_objNewMsgCount;
    [SerializeField]
    private UILabel                         m_txtNewMsgCount;


    public void EnableLight(bool isEnable)
    {
        m_checkboxEx.CheckedInstantly = isEnable;
    }


    public void SetNewMsgCount(int nCount)
    {
        // A zero count hides the badge; any other value, including a negative one, is shown as its
        // number.
        if (nCount == 0)
        {
            m_objNewMsgCount.SetActive(false);
        }
        else
        {
            m_txtNewMsgCount.text = nCount.ToString();
            m_objNewMsgCount.SetActive(true);
        }
    }
}
