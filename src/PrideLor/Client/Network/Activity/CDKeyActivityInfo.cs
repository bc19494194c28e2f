/*
 * Decodes the CD-key activity section. The base class reads the shared activity header. Two
 * prefixed strings, title then content, follow only when the decoded type is the CD-key activity.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Activity
{
	public class CDKeyActivityInfo : CActivityCommonInfo
	{
		public string m_Title = string.Empty;
		public string m_Content = string.Empty;

		public override void doDecode(NetReadBuffer DataIn)
		{
			base.doDecode(DataIn);

			if (CheckSelfActivityType())
			{
				m_Title = DataIn.GetPerfixString();
				m_Content = DataIn.GetPerfixString();
			}
		}

		public override bool CheckSelfActivityType()
		{
			return m_ActivityType == (byte)ActivityType.CDKeyActivity;
		}
	}
}
