/*
 * Pooled UI cell that shows a mail button's title and passes clicks on to that button; clicks
 * before InitItem do nothing.
 */
using UnityEngine;

public class MailContentBtnMono : CacheItemBase
{
    
    [SerializeField]
    private UILabel m_LabelTitle;
    private IMailContentBtn m_MailContentBtn;
	
	public void InitItem(IMailContentBtn mailBtn)
	{
        m_LabelTitle.text = mailBtn.Title;
		m_MailContentBtn = mailBtn;
	}
	
	private void OnClick()
	{
		if(null != m_MailContentBtn)
		{
			m_MailContentBtn.OnClick();
		}
	}
	
}
