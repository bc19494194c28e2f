using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.MsgBox;
using UnityEngine;

/// <summary>
/// One entry of the message list; clicking it opens the option popup beside it.
/// </summary>
public class MsgBoxUI_Item : MonoBehaviour
{
    [SerializeField]
    private UILabel m_txtContent;

    private MsgBoxInfo m_CurMsgBoxInfo;
    private MsgBoxUI_OptionList m_OptionList;

    public MsgBoxInfo CurMsgBoxInfo
    {
        get { return m_CurMsgBoxInfo; }
    }

    /// <summary>
    /// Function entries carry a tip key; message entries carry their text.
    /// </summary>
    public void InitItem(MsgBoxInfo info, MsgBoxUI_OptionList optionList)
    {
        m_CurMsgBoxInfo = info;
        m_OptionList = optionList;
        if (m_txtContent != null)
        {
            m_txtContent.text = info.m_Type == MsgBoxInfoType.Function ? SystemTips.GetTipsContent(info.m_Content) : info.m_Content;
        }
    }

    private void OnClick()
    {
        if (m_OptionList != null)
        {
            m_OptionList.Refresh(transform, this);
        }
    }
}
