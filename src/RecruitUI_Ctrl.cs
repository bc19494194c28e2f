/*
 * Drives the recruit window: it shows the invite code and invited-people count from RecruitData,
 * opens the reward and rule panels, and builds a share image. On show it hides its three
 * sub-panels and waits for RecruitUI_SharePhotoCtrl to load its poster before marking the window
 * ready. Sharing captures the poster through RecruitData.CaptureSharePhoto, writes it as a PNG,
 * passes the path to MainLogic.SharePhoto and releases the captured texture. A server success
 * message for a claimed reward is routed to RecruitUI_RewardCtrl so the matching reward row can
 * refresh.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using PrideLor.Client.Logic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Logic.Capture;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Third;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Loader;

public class RecruitUI_Ctrl : UIWnd
{
	[SerializeField]
	private UILabel m_InvitationCodeLabel;

	[SerializeField]
	private UILabel m_InvitationPeopleLabel;

	[SerializeField]
	private RecruitUI_RewardCtrl m_RewardCtrl;

	[SerializeField]
	private Glob_HelpCtrl m_PuzzleHelp;

	[SerializeField]
	private RecruitUI_SharePhotoCtrl m_SharePhotoCtrl;

	/// <summary>
	/// Appended directly to the capture's parent path, so that path must already end with a
	/// separator.
	/// </summary>
	private string m_FileName = "LWTS_Invitation.png";
	private string m_FilePathTemp = string.Empty;

	public override UIFlag UIID
	{
		get { return UIFlag.ui_recruit; }
	}

	void Start()
	{
        GlobalFunc.SetFont(this.gameObject);
        // Registered once when the component starts, so replies to claims sent from
        // RecruitUI_RewardItem reach the reward list.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetInvitationInviterRewardSuc, new NetMsgProcessor(OnGetInvitationRewardSuc));
    }

	public override void OnShowWnd(WndData wndData)
	{
		m_RewardCtrl.gameObject.SetActive(false);
		m_PuzzleHelp.gameObject.SetActive(false);
		m_SharePhotoCtrl.gameObject.SetActive(false);

		m_InvitationCodeLabel.text = RecruitData.m_strInviteCode;
		m_InvitationPeopleLabel.text = RecruitData.m_nInvitePeopNum.ToString();
		StartCoroutine(InitSharePhoto());
	}

	/// <summary>
	/// Steps the photo iterator once per frame and discards whatever it yields, so each inner step
	/// costs exactly one frame. ReadyShow is set only after the poster texture is loaded, or at
	/// once if there is no main player.
	/// </summary>
	IEnumerator InitSharePhoto()
	{
		IEnumerator itor = m_SharePhotoCtrl.InitSharePhoto();
		while (itor.MoveNext())
		{
			yield return null;
		}

		ReadyShow = true;
	}

	public override void OnHideWnd()
	{
		// The shared capture reference is cleared before its texture is released, so RecruitData
		// never points at a released texture.
		m_SharePhotoCtrl.ReleaseBGTexture();
		CaptureCameraData captureData = RecruitData.m_CurrentCaptureData;
		if (captureData != null)
		{
			RecruitData.m_CurrentCaptureData = null;
			captureData.ReleaseTexture();
		}

		base.OnHideWnd();
	}

#region Net message process
	private void OnGetInvitationRewardSuc(GameMsgBase bMsg)
	{
		GameMsg_S2C_GetInvitationInviterRewardSuc msg = bMsg as GameMsg_S2C_GetInvitationInviterRewardSuc;
		if (msg != null)
		{
			m_RewardCtrl.RefreshReward((RecruitRewardType)msg.m_nType,msg.m_nLevel);
		}
	}
#endregion

#region Button process
	private void OnCloseClickEvent()
	{
		UIMgr.CloseUI(this);
	}

	private void OnAccumulateClickEvent()
	{
		m_RewardCtrl.gameObject.SetActive(true);
		m_RewardCtrl.InitRewards(RecruitRewardType.Acclumulate);
	}

	private void OnInviteRuleClickEvent()
	{
		m_PuzzleHelp.gameObject.SetActive(true);
		m_PuzzleHelp.SetHelp(SystemTips.GetTipsContent("Recruit_InviteRule"),RecruitData.m_strInviteRule);
		m_PuzzleHelp.Show();
	}

	private void OnShareToWeixinClickEvent()
	{
		Camera shareCamera = m_SharePhotoCtrl.GetSharePhotoCamera();
		if (shareCamera != null)
		{
			MainCoroutine.mainCoroutine.StartCoroutine(OnSharePhoto(shareCamera, m_SharePhotoCtrl.GetRoleCamTopLeftDock(), m_SharePhotoCtrl.GetRoleCamBottomRightDock(), 0));
		}
		else
		{
			Debug.LogWarning("Share photo camera can not be null.Please check it.");
		}
	}

    private void OnClickQzone()
    {
        byte platForm = 0;
        SharePhoto(platForm);
    }

    private void OnClickSina()
    {
        byte platForm = 1;
        SharePhoto(platForm);
    }

    private void OnClickWeChat()
    {
        byte platForm = 2;
        SharePhoto(platForm);
    }

    private void SharePhoto(byte platForm)
    {
        Camera shareCamera = m_SharePhotoCtrl.GetSharePhotoCamera();
        if (shareCamera != null)
        {
            MainCoroutine.mainCoroutine.StartCoroutine(OnSharePhoto(shareCamera, m_SharePhotoCtrl.GetRoleCamTopLeftDock(), m_SharePhotoCtrl.GetRoleCamBottomRightDock(), platForm));
        }
        else
        {
            Debug.LogWarning("Share photo camera can not be null.Please check it.");
        }
    }

	IEnumerator OnSharePhoto(Camera bgCamera, Vector3 roleCamTopLeft, Vector3 roleCamBottomRight, byte platformType)
	{
		// The loading indicator is turned off again on both the saved-photo and the null-capture
		// branches below.
		LoadingMgr.ShowLoading(true);

		m_SharePhotoCtrl.gameObject.SetActive(true);
		IEnumerator itor = RecruitData.CaptureSharePhoto(bgCamera, roleCamTopLeft, roleCamBottomRight);
		while (itor.MoveNext())
		{
			yield return null;
		}

		CaptureCameraData data = RecruitData.m_CurrentCaptureData;
		if (data != null)
		{
			// Plain concatenation: a parent path such as "dir/" gives "dir/" followed by the file
			// name, with no separator added.
			m_FilePathTemp = data.m_AbsoluteParentPath + m_FileName;
			//保存截图文件
			try
			{
				if (!Directory.Exists(data.m_AbsoluteParentPath))
				{
					Directory.CreateDirectory(data.m_AbsoluteParentPath);
				}
				
				byte[] bytes = data.m_Texture.EncodeToPNG();
				File.WriteAllBytes(m_FilePathTemp, bytes);
				
				// Success is reported by calling showToast on the current player activity through
				// Unity's Java bridge.
				using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				{
					using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
					{
						jo.Call("showToast", SystemTips.GetTipsContent("CapturePhoto_Tip_Suc",string.Empty,data.m_AbsoluteParentPath));
					}
				}
			}
			catch (System.Exception ex)
			{
				// Failures in directory creation, encoding, writing or the success toast land
				// here; a failing failure-toast is caught on its own so the original error is
				// still logged.
				try
				{
					using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
					{
						using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
						{
	                        jo.Call("showToast", SystemTips.GetTipsContent("CapturePhoto_Tip_Fail"));
						}
					}
				}
				catch (System.Exception toastEx)
				{
					Debug.LogWarning("Show toast failed." + toastEx);
				}
				Debug.LogWarning("Save screenShot image failed." + ex);
			}
			
			// Cleanup and sharing run whether or not the save succeeded, so MainLogic.SharePhoto
			// receives the path even after a failed write.
			RecruitData.m_CurrentCaptureData = null;
			data.ReleaseTexture();
			m_SharePhotoCtrl.gameObject.SetActive(false);
			LoadingMgr.ShowLoading(false);
			string shareContent = string.Empty;
			PlayerBase player = CommonLogicData.MainPlayer;
			// Without a main player and role attributes the share text stays empty, but the photo
			// is still shared.
			if(player != null && player.RoleAttr!= null)
			{
				shareContent = SystemTips.GetTipsContent("Share_InvitationPhoto_Txt",string.Empty,RecruitData.m_strInviteCode,ThirdData.m_ServerName);
			}

			// The platform byte travels as its decimal string, e.g. 1 becomes "1".
			MainLogic.SharePhoto(m_FilePathTemp, shareContent, platformType.ToString(), "0");

		}
		else
		{
			m_SharePhotoCtrl.gameObject.SetActive(false);
			LoadingMgr.ShowLoading(false);
			Debug.LogWarning("Share invitation photo failed.Photo data is null.");
		}
	}

#endregion

#region 平台分享接口
    // 按钮响应
    void OnClickMail()
    {
        // Each of these three buttons forwards the invite code label text to a named platform
        // method and does nothing while the label is empty.
        if(!string.IsNullOrEmpty(m_InvitationCodeLabel.text)){
            PCommonLogic.CallPlatformMethod("krShareEmail", m_InvitationCodeLabel.text);
        }
    }
    // 按钮响应
    void OnClickLine()
    {
        if(!string.IsNullOrEmpty(m_InvitationCodeLabel.text)){
            PCommonLogic.CallPlatformMethod("krShareLine", m_InvitationCodeLabel.text);
        }
    }
    // 按钮响应
    void OnClickTalk()
    {
        if(!string.IsNullOrEmpty(m_InvitationCodeLabel.text)){
            PCommonLogic.CallPlatformMethod("krShareKakao", m_InvitationCodeLabel.text);
        }
    }
#endregion
}
