/*
 * Singleton yes/no prompt for updates and downloads. The static ShowYesNoTipsBox forwards to the
 * live instance, which shows the matching text, stores both callbacks and activates the display
 * camera. Either click hides the camera and runs its stored callback. The instance registers in
 * Start, so calls before Start or after destroy do nothing.
 */
using UnityEngine;
using PrideLor.Client.Common;
/// <summary>
/// 检查更新、下载弹出框
/// </summary>
public class DownLoadTipsBoxControl : MonoBehaviour {

	[SerializeField]
	private GameObject m_ShowCamera;
	
	[SerializeField]
	private GameObject m_txtNeedUpdate;
	[SerializeField]
	private GameObject m_txtNeedDownLoad;

	//回调
	private Callback m_YesCallback;               //Yes,OK按钮的回调函数
	private Callback m_NoCallback;
	
	private static DownLoadTipsBoxControl s_TipsBoxControl = null;

	void Start () 
	{
		s_TipsBoxControl = this;
		DontDestroyOnLoad(this.gameObject);
		GlobalFunc.SetFont(this.gameObject);
		m_ShowCamera.SetActive(false);

	}
	void OnDestroy() 
	{
		s_TipsBoxControl = null;
	}
	
	//在接受的时候显示 
	public static void ShowYesNoTipsBox(DownLoadTipsBoxType dlbt, Callback yesCallback,  
	                                    Callback noCallback)
	{
		if (s_TipsBoxControl != null) {
			s_TipsBoxControl.ShowYesNoBox (dlbt,yesCallback,
			                               noCallback);
		}
	}


	//Yes/NO按钮
	private void ShowYesNoBox(DownLoadTipsBoxType dlbt, Callback yesCallback, Callback noCallback)
	{
		// A type other than Update or DownLoad leaves both texts hidden.
		bool bShowUpdateText = dlbt == DownLoadTipsBoxType.Update;
		m_txtNeedUpdate.gameObject.SetActive(bShowUpdateText);		

		bool bShowDownLoadText = dlbt == DownLoadTipsBoxType.DownLoad;
		m_txtNeedDownLoad.gameObject.SetActive(bShowDownLoadText);

		// Overwrites any earlier pair, so only the latest callbacks run. They are not cleared
		// after a click.
		m_YesCallback = yesCallback;				
		m_NoCallback = noCallback;

		EnableTipsBox(true);
	}
	
	
	private void EnableTipsBox(bool isEnable)
	{
		m_ShowCamera.SetActive(isEnable);
	}

	#region ON_CLICK_EVENT
	//yes,sure,ok
	private void OnClickYes()
	{
		// Hides before invoking, so the callback can show the box again with new callbacks.
		EnableTipsBox(false);
		if(m_YesCallback != null)
		{
			m_YesCallback.Invoke();
		}


	}
	
	//no,cancel;
	private void OnClickNo()
	{
		EnableTipsBox(false);
		if(m_NoCallback != null)
		{
			m_NoCallback.Invoke();
		}


	}
	#endregion
}
