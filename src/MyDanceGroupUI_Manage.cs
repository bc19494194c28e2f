/*
 * Hosts the group management screen as a row of tab buttons, each switching to one content panel.
 * InitManage lays the tabs into the grid, enables each one according to the player's authority and
 * selects the first tab. Each tab callback hides every panel registered by SetContentGroup, then
 * activates and initialises its own panel. The Update methods are refresh hooks that reinitialise
 * a panel only while it is showing, and UpdateMemberList also re-applies tab authority when isSelf
 * is true.
 */
using System.Collections.Generic;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Network.DanceGroup;
using UnityEngine;

public class MyDanceGroupUI_Manage : UnityEngine.MonoBehaviour
{
	[UnityEngine.SerializeField]
	private UISimpleGrid m_BtnGrid;

	[UnityEngine.SerializeField]
	private UIDraggablePanel m_BtnDragPanel;

	[UnityEngine.SerializeField]
	private UICheckboxExtern[] m_BtnGroup;

	[UnityEngine.SerializeField]
	private MyDanceGroupUI_Manage_MyAuthority m_MyAuth;

	[UnityEngine.SerializeField]
	private MyDanceGroupUI_Manage_Briefing m_Briefing;

	[UnityEngine.SerializeField]
	private MyDanceGroupUI_Manage_ChangeInfo m_ChangeInfo;

	[UnityEngine.SerializeField]
	private MyDanceGroupUI_Manage_MemberControl m_MemberControl;

	[UnityEngine.SerializeField]
	private MyDanceGroupUI_Manage_Application m_Application;

	[UnityEngine.SerializeField]
	private MyDanceGroupUI_Manage_ChangeLeader m_ChangeLeader;

	[UnityEngine.SerializeField]
	private MyDanceGroupUI_Manage_Dismiss m_Dismiss;

	[UnityEngine.SerializeField]
	private MyDanceGroupUI_Record m_Record;

	[UnityEngine.SerializeField]
	private UnityEngine.Color32 m_BtnColor = UnityEngine.Color.white;

	/// <summary>
	/// Filled by SetContentGroup; HideAllContent relies on it, so InitManage must run before any
	/// tab callback can hide panels properly.
	/// </summary>
	private List<UnityEngine.GameObject> m_ContentGroup = new List<UnityEngine.GameObject>();

	public void InitManage()
	{
		// The list is cleared and rebuilt, so repeated InitManage calls do not add duplicate
		// panels.
		SetContentGroup();
		int btnCount = m_BtnGroup.Length;
		for (int i = 0; i < btnCount; i++)
		{
			UICheckboxExtern uICheckboxExtern = m_BtnGroup[i];
			if (uICheckboxExtern != null)
			{
				m_BtnGrid.AddItemToGrid(uICheckboxExtern.gameObject);
				uICheckboxExtern.gameObject.transform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
				MyDanceGroupUI_Manage_MyAuthType tabAuth = uICheckboxExtern.gameObject.GetComponent<MyDanceGroupUI_Manage_MyAuthType>();
				UIImageButton imageButton = uICheckboxExtern.gameObject.GetComponent<UIImageButton>();
				// Tabs with no authority component, with Auth_None, or with no UIImageButton keep
				// their current enabled state; the others are enabled by HasPower, with white text
				// when disabled and m_BtnColor when enabled.
				if (tabAuth != null && tabAuth.AuthType != PrideLor.Client.Common.AuthorityType.Auth_None && imageButton != null)
				{
					imageButton.isEnabled = MyDanceGroupData.HasPower(tabAuth.AuthType);
					UILabel btnLabel = imageButton.GetComponentInChildren<UILabel>();
					if (btnLabel != null)
					{
						if (!imageButton.isEnabled)
						{
							btnLabel.color = UnityEngine.Color.white;
						}
						else
						{
							btnLabel.color = m_BtnColor;
						}
					}
				}
			}
			else
			{
				UnityEngine.Debug.LogError("MyDanceGroupUI_Manage InitManage failed.UICheckboxExtern can not be null.");
			}
		}
		// The scroll position is reset after the buttons are added, so the list starts at its
		// beginning.
		m_BtnDragPanel.ResetPosition();
		if (m_BtnGroup.Length > 0 && m_BtnGroup[0] != null)
		{
			// If the first tab is already checked, its handler is invoked directly with true
			// through SendMessage, so its panel is still shown and initialised; otherwise the tab
			// is set to checked.
			if (m_BtnGroup[0].isChecked)
			{
				m_BtnGroup[0].eventReceiver.SendMessage(m_BtnGroup[0].functionName, true, SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				m_BtnGroup[0].CheckedInstantly = true;
			}
		}
	}

	public void UpdateDismissTime()
	{
		// These refresh hooks reinitialise a panel only while it is active; a hidden panel is
		// rebuilt when its tab is next chosen, because each tab callback calls its panel's init
		// method.
		if (m_Dismiss.gameObject.activeSelf)
		{
			m_Dismiss.InitDismiss();
		}
	}

	public void UpdateChangeInfo()
	{
		if (m_ChangeInfo.gameObject.activeSelf)
		{
			m_ChangeInfo.InitChangeInfo();
		}
	}

	public void UpdateBrief()
	{
		if (m_Briefing.gameObject.activeSelf)
		{
			m_Briefing.InitBriefing();
		}
	}

	public void UpdateMemberList(bool isSelf)
	{
		if (m_MemberControl.gameObject.activeSelf)
		{
			m_MemberControl.InitMemberControl();
		}
		// Tab authority is re-checked only when isSelf is true; otherwise only the member list is
		// refreshed.
		if (isSelf)
		{
			int btnCount = m_BtnGroup.Length;
			for (int i = 0; i < btnCount; i++)
			{
				UICheckboxExtern uICheckboxExtern = m_BtnGroup[i];
				if (uICheckboxExtern != null)
				{
					MyDanceGroupUI_Manage_MyAuthType tabAuth = uICheckboxExtern.gameObject.GetComponent<MyDanceGroupUI_Manage_MyAuthType>();
					UIImageButton imageButton = uICheckboxExtern.gameObject.GetComponent<UIImageButton>();
					if (tabAuth != null && tabAuth.AuthType != PrideLor.Client.Common.AuthorityType.Auth_None && imageButton != null)
					{
						imageButton.isEnabled = MyDanceGroupData.HasPower(tabAuth.AuthType);
						UILabel btnLabel = imageButton.GetComponentInChildren<UILabel>();
						if (btnLabel != null)
						{
							if (!imageButton.isEnabled)
							{
								// If the tab that is currently checked has just become disabled,
								// the selection falls back to the first tab.
								if (uICheckboxExtern.isChecked)
								{
									m_BtnGroup[0].CheckedInstantly = true;
								}
								btnLabel.color = UnityEngine.Color.white;
							}
							else
							{
								btnLabel.color = m_BtnColor;
							}
						}
					}
				}
				else
				{
					UnityEngine.Debug.LogError("MyDanceGroupUI_Manage UpdateMemberList failed.UICheckboxExtern can not be null.");
				}
			}
			m_BtnDragPanel.ResetPosition();
		}
	}

	public void UpdateApplyList()
	{
		if (m_Application.gameObject.activeSelf)
		{
			m_Application.InitApplication();
		}
	}

	public void UpdateRecordList(bool bAdd, DanceGroupRecordInfo info = null)
	{
		// Unlike the other hooks, this one also requires the whole management screen to be active.
		if (m_Record.gameObject.activeSelf && base.gameObject.activeSelf)
		{
			m_Record.InitRecord(bAdd, info);
		}
	}

	private void SetContentGroup()
	{
		m_ContentGroup.Clear();
		m_ContentGroup.Add(m_MyAuth.gameObject);
		m_ContentGroup.Add(m_Briefing.gameObject);
		m_ContentGroup.Add(m_ChangeInfo.gameObject);
		m_ContentGroup.Add(m_MemberControl.gameObject);
		m_ContentGroup.Add(m_Application.gameObject);
		m_ContentGroup.Add(m_ChangeLeader.gameObject);
		m_ContentGroup.Add(m_Dismiss.gameObject);
		m_ContentGroup.Add(m_Record.gameObject);
	}

	/// <summary>
	/// Null entries are logged and skipped, so one missing panel does not stop the others from
	/// hiding.
	/// </summary>
	private void HideAllContent()
	{
		int count = m_ContentGroup.Count;
		for (int i = 0; i < count; i++)
		{
			UnityEngine.GameObject gameObject = m_ContentGroup[i];
			if (gameObject != null)
			{
				gameObject.SetActive(false);
			}
			else
			{
				UnityEngine.Debug.LogError("MyDanceGroupUI_Manage HideAllContent failed.GameObject can not be null.");
			}
		}
	}

	/// <summary>
	/// Tab callbacks receive true when their tab becomes checked; only then do they hide all panels
	/// and show their own.
	/// </summary>
	private void OnClickMyAuthBtn(bool active)
	{
		if (active)
		{
			HideAllContent();
			m_MyAuth.gameObject.SetActive(true);
			m_MyAuth.InitMyAuthority();
		}
	}

	private void OnClickBriefingBtn(bool active)
	{
		if (active)
		{
			HideAllContent();
			m_Briefing.gameObject.SetActive(true);
			m_Briefing.InitBriefing();
		}
	}

	private void OnClickChangeInfoBtn(bool active)
	{
		if (active)
		{
			HideAllContent();
			m_ChangeInfo.gameObject.SetActive(true);
			m_ChangeInfo.InitChangeInfo();
		}
		else
		{
			// Deselecting the change-info tab unloads its effect; the other tab callbacks do
			// nothing when they receive false.
			m_ChangeInfo.UnloadEffect();
		}
	}

	private void OnClickMemberConBtn(bool active)
	{
		if (active)
		{
			HideAllContent();
			m_MemberControl.gameObject.SetActive(true);
			m_MemberControl.InitMemberControl();
		}
	}

	private void OnClickApplicationBtn(bool active)
	{
		if (active)
		{
			HideAllContent();
			m_Application.gameObject.SetActive(true);
			m_Application.InitApplication();
		}
	}

	private void OnClickChangeLeaderBtn(bool active)
	{
		if (active)
		{
			HideAllContent();
			m_ChangeLeader.gameObject.SetActive(true);
			m_ChangeLeader.InitChangeLeader();
		}
	}

	private void OnClickDismissBtn(bool active)
	{
		if (active)
		{
			HideAllContent();
			m_Dismiss.gameObject.SetActive(true);
			m_Dismiss.InitDismiss();
		}
	}

	private void OnClickRecordBtn(bool active)
	{
		if (active)
		{
			HideAllContent();
			m_Record.gameObject.SetActive(true);
			// When opened, the record tab calls GetRecord instead of an init method.
			m_Record.GetRecord();
		}
	}

	public void UnloadEffect()
	{
		m_ChangeInfo.UnloadEffect();
	}

	public void ChangeLogoBtnState(ushort nErrorCode)
	{
		// Forwards nErrorCode to the change-info panel whether or not that panel is showing.
		m_ChangeInfo.ChangeLogoBtnState(nErrorCode);
	}
}
