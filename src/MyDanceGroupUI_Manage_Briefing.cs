/*
 * Lets the group announcement be edited. InitBriefing loads the stored text and disables the
 * change button. While the field has focus, Update recounts characters and enables the button only
 * when the text differs from the stored announcement. The button sends the new text to the group
 * controller.
 */
using UnityEngine;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.DanceGroup;


public class MyDanceGroupUI_Manage_Briefing : MonoBehaviour
{
    [SerializeField]
    MyDanceGroupUI_Control m_Control;

    [SerializeField]
    UIInput m_InputBriefing;

    [SerializeField]
    UILabel m_WordCount;

    [SerializeField]
    UIImageButton m_ChangeBtn;

    public void InitBriefing()
    {
        m_InputBriefing.text = MyDanceGroupData.m_MyGroupInfo.m_strAnnouncement;
        // curCharCount is halved and shown against a limit of 100. For example, a count of 40
        // displays as 20/100.
        m_WordCount.text = (m_InputBriefing.curCharCount / 2).ToString() + "/" + 100.ToString();
        m_ChangeBtn.isEnabled = false;
    }

    #region Unity方法
    void Update()
    {
        if (m_InputBriefing.selected)
        {
            m_WordCount.text = (m_InputBriefing.curCharCount / 2).ToString() + "/" + 100.ToString();
            // Any difference from the stored announcement enables the button. Typing the original
            // text back disables it again.
            if (m_InputBriefing.text.CompareTo(MyDanceGroupData.m_MyGroupInfo.m_strAnnouncement) != 0)
            {
                m_ChangeBtn.isEnabled = true;
            }
            else
            {
                m_ChangeBtn.isEnabled = false;
            }
        }
    }
    #endregion

    #region Event
    void OnClickChangeBtn()
    {
        m_Control.RequestChangeBriefing(m_InputBriefing.text);
    }
    #endregion
}
