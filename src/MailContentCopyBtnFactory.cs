/// <summary>
/// Supplies the "copy" tag and returns a new MailContentCopyBtn on each call, so a &lt;copy
/// ref=...&gt;text&lt;/copy&gt; span copies its ref value.
/// </summary>
public class MailContentCopyBtnFactory : IMailContentBtnFactory
{
    public string Tag
    {
        get
        {
            return "copy";
        }
    }

    public MailContentBtnType BtnType
    {
        get
        {
            return MailContentBtnType.Copy;
        }
    }

    public IMailContentBtn CreateMailContentBtn()
    {
        return new MailContentCopyBtn();
    }
}
