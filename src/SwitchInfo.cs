/*
 * Pair of UI flags for a window switch: the window switched from and the window switched to. Both
 * are set only in the constructor and are read through From and To.
 */
using UnityEngine;

using PrideLor.Client;
using PrideLor.Client.Common;

public class SwitchInfo
{
	UIFlag m_SwitchFrom;
	UIFlag m_SwitchTo;
		
	public SwitchInfo( UIFlag switchFrom, UIFlag switchTo )
	{
		m_SwitchFrom = switchFrom;
		m_SwitchTo = switchTo;
	}
		
	public UIFlag From
	{
		get
		{
			return m_SwitchFrom;
		}
	}
		
	public UIFlag To
	{
		get
		{
			return m_SwitchTo;
		}
	}
}
