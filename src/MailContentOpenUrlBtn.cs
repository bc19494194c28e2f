/*
 * Mail button whose label is the tag's inner text and whose click opens the ref URL with the
 * current server id added as a serverid parameter.
 */
using PrideLor.Client.Logic.Third;

public class MailContentOpenUrlBtn : IMailContentBtn
{
	private string m_Title = string.Empty;
	private string m_URL = string.Empty;
	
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
			return m_URL;
		}
	}
	
	public void Init(string content,string tagContent)
	{
		m_Title = tagContent;
		// "&" is appended unconditionally, so the ref should already carry a query string;
		// "page?a=1" with server id 5 becomes "page?a=1&serverid=5".
		m_URL = content + "&serverid=" + ThirdData.m_ServerId;
	}
	
	public void OnClick()
	{
		// Init always appends text, so m_URL is empty only before Init has run.
		if( !string.IsNullOrEmpty(m_URL))
		{
			UnityEngine.Application.OpenURL(m_URL);
		}
	}
}
