/*
 * Runs the ceremony window. It listens for messenger events that place praise buttons over rookies
 * and start or end a rookie showcase, counts down a praise cooldown shown as hours, minutes and
 * seconds, and sends praise and quit requests to the server. OnShowWnd registers the listeners and
 * photo callbacks, resets the countdown, praise count and flags, and starts PrepareTexture.
 * OnHideWnd removes the listeners and releases that background texture. Server handlers registered
 * in Start mark the ceremony finished or count successful praises. Quitting leaves locally only
 * after the countdown hit zero and the finish state arrived; otherwise the server is asked.
 */
using UnityEngine;
using System.Collections;
using PrideLor.Client;
using PrideLor.Client.Network;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Loader;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network.DanceGroup;

public class DanceGroup_CeremonyWnd : UIWnd
{
	#region ui control

	[SerializeField] private DanceGroup_CeremonyPraiseControl m_PraiseControl;

	[SerializeField] private DanceGroup_CeremonyPraiseShow	m_ShowControl;

	[SerializeField] private DanceGroup_CeremonyPraiseButton[] m_PraiseButtons;

	[SerializeField] private UITexture					m_TexShowBack;

	[SerializeField] private Camera						m_Camera;

	[SerializeField] private UILabel					m_LabelCDTime;

	[SerializeField] private Transform					m_TransPhotoDock;

	[SerializeField] private GameObject[]				m_GoArrayNeedHide;

	#endregion

	/// <summary>
	/// Set when the praise buttons are laid out, and lets Update refresh the countdown label.
	/// OnShowWnd does not reset it.
	/// </summary>
	private bool			m_bShowCDTime;

	/// <summary>
	/// Set by SetRemaindTime when it shows zero. It stops further label refreshes and is one of the
	/// two conditions for a local quit.
	/// </summary>
	private bool			m_bTimeUp;

	private bool m_bCeremonyFinish;

	/// <summary>
	/// Cooldown seconds left, held as a float; Update lowers it and clamps it at zero.
	/// </summary>
	private float			m_nCDTime;

	/// <summary>
	/// Successful praises since the window opened, compared with the free praise count to choose
	/// between a direct request and the praise control.
	/// </summary>
	private int				m_nPraiseCount;

	/// <summary>
	/// The same name is used to load and to release the background texture.
	/// </summary>
	private string			m_strTexName = "wt_jsx";

	public override UIFlag UIID
	{ 
		get { return UIFlag.ui_dancegroupceremony; } 
	}
	
	public override void OnShowWnd(WndData wndData)
	{
		// These listeners are removed in OnHideWnd with the same delegates, so each show and hide
		// pair stays balanced.
		Messenger.AddListener("Ceremony_ShowPraiseButton", InitAllPraiseButton);

		Messenger.AddListener("Ceremony_HidePraisePlayer", RequestHideRookie);

		Messenger<int>.AddListener("Ceremony_ShowPraisePlayer", RequestShowRookie);

		PhotoCaptureControl.AttachPhotoCapture(m_TransPhotoDock, true, OnStartPhotoCallback, OnEndPhotoCallback);

		m_PraiseControl.gameObject.SetActive(false);

		m_ShowControl.HidePraiseShow();

		HideAllPraiseBtn();

		m_nCDTime = DanceGroupCeremonyData.m_nPraiseCDTime;

		m_bTimeUp = false;

		m_bCeremonyFinish = false;

		m_LabelCDTime.text = string.Empty;

		m_nPraiseCount = 0;

		// Stopping first means a reopened window restarts the load instead of running two loads.
		StopCoroutine("PrepareTexture");

		StartCoroutine("PrepareTexture");

		base.OnShowWnd(wndData);
	}

	public override void OnHideWnd()
	{
		// Stops an unfinished load and clears the texture reference before the loader releases the
		// texture.
		StopCoroutine("PrepareTexture");
		m_TexShowBack.mainTexture = null;
		UIWndLoader.ReleaseTexture(m_strTexName);

		Messenger.RemoveListener("Ceremony_ShowPraiseButton", InitAllPraiseButton);

		Messenger.RemoveListener("Ceremony_HidePraisePlayer", RequestHideRookie);

		Messenger<int>.RemoveListener("Ceremony_ShowPraisePlayer", RequestShowRookie);

		base.OnHideWnd();
	}
	
	#region public function

	public void RequestPraiseRookie(CeremonyPlayerShowInfo playerInfo)
	{
		if (playerInfo != null)
		{
			if (playerInfo.m_nPlayerID != 0 && playerInfo.m_nRookieIndex != 0)
			{
				// Example: with a free count of 3, the first three successful praises each send a
				// one-count request; after that the praise control opens for this player instead.
				if (m_nPraiseCount < DanceGroupCeremonyData.m_nFreePraiseCount)
				{
					GameMsg_C2S_RequestPraiseRookie msg = new GameMsg_C2S_RequestPraiseRookie();

					msg.m_nRoleID = playerInfo.m_nPlayerID;

					msg.m_nRookieIndex = playerInfo.m_nRookieIndex;

					msg.m_nCount = 1;

					NetworkMgr.SendMsg(msg);
				}
				else
				{
					m_PraiseControl.gameObject.SetActive(true);

					m_PraiseControl.InitPraiseCtrl(playerInfo);
				}
			}
		}
	}

	#endregion

	#region net event

	private void Start()
	{               
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncCeremonyState, OnSyncCeremonyState);
		
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestPraiseRookieRes, OnGetPraiseRookieRes);
	}
	
	void Update()
	{
		if (m_nCDTime > 0f)
		{
			m_nCDTime -= Time.deltaTime;

			if (m_nCDTime <= 0f)
			{
				m_nCDTime = 0f;
			}
		}

		// Update lowers the timer every frame but rebuilds the label only every fifteenth frame,
		// so at 60 fps the label changes four times a second.
		if (m_bShowCDTime && !m_bTimeUp && Time.frameCount % 15 == 0)
		{
			SetRemaindTime(m_nCDTime);
		}
	}

	#endregion

	#region server event

	private void OnSyncCeremonyState(GameMsgBase msg)
	{
		PlayerBase owner = CommonLogicData.MainPlayer;
		// Acts only when the synced state belongs to the main player's current line and equals
		// zero. SetRemaindTime(0) then sets m_bTimeUp, so both quit conditions hold.
		if(owner != null && owner.RoleAttr != null
		   && DanceGroupCeremonyData.m_nMyGroupCeremonyLineID == owner.RoleAttr.CurLineID
		   && DanceGroupCeremonyData.m_nMyGroupCeremonyState == 0) 
		{
			HideAllPraiseBtn();
			SetRemaindTime(0f);
			m_bCeremonyFinish = true;
		}
	}

	private void OnGetPraiseRookieRes(GameMsgBase msg)
	{
		GameMsg_S2C_RequestPraiseRookieRes res = msg as GameMsg_S2C_RequestPraiseRookieRes;

		if (res != null)
		{
			// The tip key is built from the error code, so error 2 reads
			// "Ceremony_PraiseRookieRes_2". The box is shown on success too.
			string tips = SystemTips.GetTipsContent("Ceremony_PraiseRookieRes_" + res.m_nErrorType);

			TipsBoxMgr.ShowOKTipsBox(tips, null);

			if (res.m_nErrorType == (int)ERequestPraiseRookieError.Success)
			{
				// Only successes count toward the free limit, and the praise control is closed
				// after either kind of praise.
				m_nPraiseCount += 1;

				m_PraiseControl.gameObject.SetActive(false);
			}
		}
	}

	#endregion

	#region ui event private

	private void HideAllPraiseBtn()
	{
		for (int i = 0; i < m_PraiseButtons.Length; ++i)
		{
			m_PraiseButtons[i].gameObject.SetActive(false);
		}
	}

	private void OnStartPhotoCallback()
	{
		// Hides the listed UI and player titles while a photo is taken; OnEndPhotoCallback makes
		// all of them active again.
		for (int i = 0; i < m_GoArrayNeedHide.Length; ++i)
		{
			m_GoArrayNeedHide[i].SetActive(false);
		}

		DanceGroupCeremonyData.ShowPlayerTitle(false);
	}

	private void OnEndPhotoCallback()
	{
		for (int i = 0; i < m_GoArrayNeedHide.Length; ++i)
		{
			m_GoArrayNeedHide[i].SetActive(true);
		}

		DanceGroupCeremonyData.ShowPlayerTitle(true);
	}

	private void RequestHideRookie()
	{
		m_ShowControl.FinishPraiseShow();
	}

	private void RequestShowRookie(int index)
	{
		// Nothing is shown when no player has this index. The guest name falls back to empty, and
		// the introduction falls back to the no-introduction tip.
		PlayerBase playerBase = DanceGroupCeremonyData.GetCeremonyPlayerByIndex(index);

		if (playerBase != null)
		{
			string guestName = string.Empty;

			string intruduction = SystemTips.GetTipsContent("Ceremony_NoIntruduce");

			CeremonyPlayerShowInfo guestInfo = DanceGroupCeremonyData.GetCeremonyGuestByIndex(index);

			if (guestInfo != null)
			{
				guestName = guestInfo.m_strPlayerName;
			}

			CeremonyRookieInfo rookieInfo = DanceGroupCeremonyData.GetRookieInfoByIndex(index);

			if (rookieInfo != null)
			{
				if (!string.IsNullOrEmpty(rookieInfo.m_strIntruduction))
				{
					intruduction = rookieInfo.m_strIntruduction;
				}
			}

			m_ShowControl.StartPraiseShow(guestName, intruduction, playerBase);
		}
	}

	private void InitAllPraiseButton()
	{
		m_bShowCDTime = true;

		if (CSceneBehaviour.Current != null)
		{
			CeremonyInScene scene = CSceneBehaviour.Current.gameObject.GetComponent<CeremonyInScene>();

			if (scene != null)
			{
				// nBtnIndex advances only for rookies that have a scene player, so the used
				// buttons stay packed from zero. The button array must be at least as long as the
				// rookie list.
				int nBtnIndex = 0;

				DanceGroupCeremonyData.SortRookieList();

				for (int i = 0; i < DanceGroupCeremonyData.m_ListRookieInfos.Count; ++i)
				{
					uint nRookieID = DanceGroupCeremonyData.m_ListRookieInfos[i].m_nPlayerID;

					PlayerBase rookieBase = DanceGroupCeremonyData.GetRookiePlayerById(nRookieID);

					if (rookieBase != null)
					{
						// The rookie's position goes through the scene's screen projection, then
						// the UI camera maps it into UI world space, and z is flattened onto the
						// UI plane.
						Vector3 scenePos = m_Camera.ScreenToWorldPoint(scene.GetTransScreenPos(rookieBase.transform.position));

						scenePos.z = 0;

						m_PraiseButtons[nBtnIndex].gameObject.SetActive(true);

						m_PraiseButtons[nBtnIndex].transform.position = scenePos;

						m_PraiseButtons[nBtnIndex].InitPraiseButton(DanceGroupCeremonyData.m_ListRookieInfos[i]);

						nBtnIndex += 1;
					}
				}
			}
		}
	}
	
	private void SetRemaindTime(float times)
	{
		if (times > 0)
		{
			GameTime gameTime = new GameTime(times);
			
			// Days are folded into hours, so a span of 1 day, 1 hour, 1 minute and 1 second reads
			// 25:01:01.
			m_LabelCDTime.text = (gameTime.Hour + gameTime.Day * 24).ToString("D2") + ":" + gameTime.Minute.ToString("D2") + ":" + gameTime.Second.ToString("D2");
		}
		else
		{
			// Reaching zero sets m_bTimeUp, which stops Update from refreshing the label.
			m_bTimeUp = true;
			
			m_LabelCDTime.text = "00:00:00";
		}
	}

	private IEnumerator PrepareTexture()
	{
		m_TexShowBack.gameObject.SetActive(false);

		IEnumerator itor = UIWndLoader.LoadTexture(m_strTexName);

		// Advances the loader's enumerator one step per frame, spreading the load over several
		// frames.
		while(itor.MoveNext())
			yield return null;

		Texture tempTex = UIWndLoader.GetTexture(m_strTexName);

		// The background stays hidden when the texture could not be loaded.
		if(tempTex != null)
		{
			m_TexShowBack.mainTexture = tempTex;
			m_TexShowBack.gameObject.SetActive(true);
		}
		else
		{
			Debug.LogError("Load Texture Fail. Texture Name : " + m_strTexName);
		}
	}
	
	#endregion
	
	#region ui event

	private void OnClickBackBtn()
	{
		string tips = SystemTips.GetTipsContent("Ceremony_QuitCeremony");

		TipsBoxMgr.ShowYesNoTipsBox(tips, DoQuitCeremony);
	}

	private void DoQuitCeremony()
	{
		// Needs both the timer at zero and the finish sync. The room is then left toward the city
		// on MainCoroutine rather than on this window; otherwise a quit request goes to the
		// server.
		if (m_bTimeUp && m_bCeremonyFinish)
		{
			MainCoroutine.mainCoroutine.StartCoroutine(DanceGroupCeremonyData.QuitCeremonyRoom(
				(byte)ECeremonyRoomQuitReason.NORMAL_LEAVE,
				0,
				ECeremonyRoomQuitTo.ECT_CITY));
		}
		else
		{
			GameMsg_C2S_RequestQuitCeremony msg = new GameMsg_C2S_RequestQuitCeremony();
			NetworkMgr.SendMsg(msg);
		}
	}
	
	#endregion
}
