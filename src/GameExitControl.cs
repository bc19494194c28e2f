/*
 * Persistent singleton dialog with a yes-only and a yes/no button set, plus a tip label or one of
 * two network texts. Every show path first calls HandleTipsCB, which clears all callbacks and
 * hides every button and text. It then enables the requested parts, stores callbacks and shows the
 * root. Each click handler copies its callback, resets and hides the box, and only then invokes
 * it, so the callback can open a new box. The static entry points do nothing while no instance
 * exists.
 */
using UnityEngine;
using PrideLor.Client.Common;

//游戏退出
public class GameExitControl : MonoBehaviour 
{
	[SerializeField]
	private GameObject m_YesBtns;
	[SerializeField]
	private GameObject m_YesNoBtns;
	[SerializeField]
	private UILabel m_TipsLabel;

	[SerializeField]
	private GameObject m_txtNeedUpdate;
	[SerializeField]
	private GameObject m_txtNeedDownLoad;

	[SerializeField]
	private GameObject m_HideObject;

	public Callback m_YesCB;
	public Callback m_NoCB;
	public Callback m_CancelCB;

	private static GameExitControl m_Instance = null;
	/// <summary>
	/// With the Default type the label is shown with whatever text it last held. The network types
	/// show their preset texts instead.
	/// </summary>
	public static void ShowYesNoBox(GameExitBoxType type, Callback yesCallback, Callback noCallback)
	{
		if(m_Instance != null)
		{
			m_Instance.ShowYNBox(type, yesCallback, noCallback);
		}
	}

	private void ShowYNBox(GameExitBoxType type, Callback yesCallback, Callback noCallback)
	{
		HandleTipsCB();

		m_YesNoBtns.SetActive(true);
		switch(type)
		{
		case GameExitBoxType.Default:
		{
			m_TipsLabel.gameObject.SetActive(true);
			break;
		}
		case GameExitBoxType.NetDownLoad:
		{
			m_txtNeedDownLoad.SetActive(true);
			break;
		}
		case GameExitBoxType.NetUpdate:
		{
			m_txtNeedUpdate.SetActive(true);
			break;
		}

		}
		m_YesCB = yesCallback;
		m_NoCB = noCallback;

		m_HideObject.SetActive(true);
	}

	/// <summary>
	/// The string version writes the tip text and hides the yes-only buttons explicitly.
	/// </summary>
	public static void ShowYesNoBox(string strTip, Callback yesCallback, Callback noCallback )
	{
		if (m_Instance != null) {
			m_Instance.HandleTipsCB ();
			m_Instance.m_HideObject.SetActive (true);
			m_Instance.m_YesNoBtns.SetActive (true);
			m_Instance.m_YesBtns.SetActive (false);
						
			m_Instance.m_TipsLabel.text = strTip;
			m_Instance.m_TipsLabel.gameObject.SetActive (true);

			m_Instance.m_YesCB = yesCallback;
			m_Instance.m_NoCB = noCallback;
		}
	}

	public static void ShowYesBox(string strTip, Callback yesCallback)
	{
		if(m_Instance != null)
		{
			m_Instance.HandleTipsCB();
			m_Instance.m_HideObject.SetActive(true);
			m_Instance.m_YesBtns.SetActive(true);
			m_Instance.m_YesNoBtns.SetActive(false);

			m_Instance.m_TipsLabel.text = strTip;
			m_Instance.m_TipsLabel.gameObject.SetActive(true);

			m_Instance.m_YesCB = yesCallback;
			// Cancel reuses the yes callback, so cancelling this box acts like pressing yes.
			m_Instance.m_CancelCB = yesCallback;
		}

	}


	public static void ShowYesBox(GameExitBoxType type, Callback yesCallback)
	{
		if(m_Instance != null)
		{
			m_Instance.ShowYBox(type, yesCallback);
		}
	}

	public void ShowYBox(GameExitBoxType type, Callback yesCallback)
	{
		HandleTipsCB();
		m_YesBtns.SetActive(true);
		switch(type)
		{
		case GameExitBoxType.Default:
		{
			m_TipsLabel.gameObject.SetActive(true);
			break;
		}
		case GameExitBoxType.NetDownLoad:
		{
			m_txtNeedDownLoad.SetActive(true);
			break;
		}
		case GameExitBoxType.NetUpdate:
		{
			m_txtNeedUpdate.SetActive(true);
			break;
		}
			
		}
		m_YesCB = yesCallback;
		
		m_HideObject.SetActive(true);
	}

	void Awake()
	{
		m_Instance = this;
		DontDestroyOnLoad(this.gameObject);
		PCommonLogic.ClearUnusedView ();
	}
	void Start()
	{
		GlobalFunc.SetFont(this.gameObject);
		// Start runs after Awake, so a box opened between the two is hidden again here.
		m_HideObject.SetActive(false);
	}
	void OnDestroy()
	{
		m_Instance = null;
	}
	/// <summary>
	/// Only the string ShowYesBox stores a cancel callback. After any other show, cancel just
	/// closes the box.
	/// </summary>
	private void OnCancelClickEvent()
	{
		Callback cb = m_CancelCB;
		HandleTipsCB();

		m_HideObject.SetActive(false);
		if(cb != null)
		{
			cb.Invoke();
		}
	}

	private void OnYesClickEvent()
	{
		// Copied first because HandleTipsCB nulls every callback field.
		Callback cb = m_YesCB;

		HandleTipsCB();
		
		m_HideObject.SetActive(false);
		if(cb != null)
		{
			cb.Invoke();
		}
	}



	private void OnSureClickEvent()
	{
		Callback cb = m_YesCB;
		
		HandleTipsCB();
		m_HideObject.SetActive(false);
		if(cb != null)
		{
			cb.Invoke();
		}
	}
	

	private void OnNoClickEvent()
	{
		Callback cb = m_NoCB;
		
		HandleTipsCB();
		m_HideObject.SetActive(false);
		if(cb != null)
		{
			cb.Invoke();
		}
	}


	
	/// <summary>
	/// Resets to the empty state that every show path starts from: no callbacks, no buttons, no
	/// texts. The root object is left as it is.
	/// </summary>
	private void HandleTipsCB()
	{
		m_YesCB = null;
		m_NoCB = null;
		m_CancelCB = null;

		m_YesNoBtns.SetActive(false);
		m_YesBtns.SetActive(false);

		m_TipsLabel.gameObject.SetActive(false);

		m_txtNeedUpdate.SetActive(false);
		m_txtNeedDownLoad.SetActive(false);
	}

}
