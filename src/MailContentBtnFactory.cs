/*
 * Turns tagged mail text into a clickable button. One factory is registered per button type.
 * Content is tested against each type's tag pattern, and the first match builds a button
 * initialised with the ref value and the enclosed text. If nothing matches, the method returns
 * null.
 */
using System.Text.RegularExpressions;
using System.Collections.Generic;

public class MailContentBtnFactory
{
    private Dictionary<MailContentBtnType, IMailContentBtnFactory> m_DicMailContentBtn = new Dictionary<MailContentBtnType, IMailContentBtnFactory>();
	
	public MailContentBtnFactory()
	{
		m_DicMailContentBtn.Add(MailContentBtnType.OpenURL,new MailContentOpenUrlBtnFactory());
        m_DicMailContentBtn.Add(MailContentBtnType.Copy, new MailContentCopyBtnFactory());
	}
	
	public IMailContentBtn CreateMailContentBtn(string content)
	{
		IMailContentBtn mailContentBtn = null;
		// Dictionary enumeration order is not guaranteed, so which type wins when content holds
		// both tags is not specified.
		foreach(MailContentBtnType type in m_DicMailContentBtn.Keys)
		{
			// The lookbehind needs "<tag ref=...>" before the match and the lookahead needs
			// "</tag>" after it, so Value is only the inner text; "<copy ref=ABC>Code</copy>"
			// yields "Code".
			string regExpressionStr = string.Format(@"(?<=<{0}\sref=(.*?)>)(.*?)(?=</{1}>)",m_DicMailContentBtn[type].Tag,m_DicMailContentBtn[type].Tag);
			
			Regex reg =new Regex(regExpressionStr);
			Match m = reg.Match(content);
			
			// Empty inner text, as in "<copy ref=X></copy>", counts as no match and that type is
			// skipped.
			if(m.Value != string.Empty && m.Value != null)
			{
				// Takes the text from the first "ref=" in the whole content up to the next '>';
				// for "<copy ref=ABC>Code</copy>", startIndex is 6, the start is 10, endIndex is
				// 13, and the length 3 gives "ABC".
				int startIndex = content.IndexOf("ref=");
				int endIndex = content.IndexOf('>', startIndex);
				
				int numStartIndex = startIndex + 4;
				int numEndIndex = endIndex - numStartIndex;
				string refContent = content.Substring(numStartIndex,numEndIndex);
				
				 mailContentBtn = m_DicMailContentBtn[type].CreateMailContentBtn();
                 mailContentBtn.Init(refContent, m.Value);
				break;
			}
		}
		
		return mailContentBtn;
	}
}
