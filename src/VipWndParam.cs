/*
 * Bundles the opening UI flag, a byte reward source and optional extra data.
 */
using PrideLor.Client.Common;

public class VipWndParam
{
	public UIFlag m_UIFrom;

	public byte m_nGetRewardFrom;

	public object m_obExtraData;

	public VipWndParam(UIFlag uiFrom, byte openFrom)
	{
		this.m_UIFrom = uiFrom;
		this.m_nGetRewardFrom = openFrom;
	}
}
