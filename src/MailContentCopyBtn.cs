/// <summary>
/// Mail button whose title is the tag's inner text and whose click copies the ref value to the
/// clipboard through PCommonLogic. Init takes the payload first and the label second, and a click
/// does nothing when the payload is null or empty.
/// </summary>
public class MailContentCopyBtn : IMailContentBtn
{
    private string m_Title = string.Empty;
    private string m_Content = string.Empty;

    public string Title
    {
        get
        {
            return m_Title;
        }
    }

    public string Content
    {
        get
        {
            return m_Content;
        }
    }

    public void Init(string content, string tagContent)
    {
        m_Title = tagContent;
        m_Content = content;
    }

    public void OnClick()
    {
        if (!string.IsNullOrEmpty(m_Content))
        {
            PCommonLogic.CopyContentToClipboard(m_Content);
        }
    }
}
