/*
 * Supplies the "link" tag and returns a new MailContentOpenUrlBtn on each call for the factory
 * registry.
 */
using PrideLor.Client.Logic.Third;

public class MailContentOpenUrlBtnFactory : IMailContentBtnFactory
{
	public string Tag
	{
		get
		{
			return "link";
		}
	}
	
	public MailContentBtnType BtnType
	{
		get
		{
			return MailContentBtnType.OpenURL;
		}
	}
	
	public IMailContentBtn CreateMailContentBtn()
	{
		return new MailContentOpenUrlBtn();
	}
}
