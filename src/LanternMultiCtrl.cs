/*
 * Drives the chooser for multi-stage lantern zones. Showing the window asks the server for the
 * zone info of the current room zone and runs Init, which loads the background, slides the content
 * between two anchors and then enables the blocker. The zone info reply fills the labels, lock
 * state, arrows and stage map through RefreshZone and LanternMultiLevel. Prepare puts the content
 * back at its start position on Awake and on hide, so each showing replays the slide. The prev and
 * next arrows request neighbouring zones through the same request-and-wait path.
 */
using UnityEngine;
using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Room;

public class LanternMultiCtrl : UIWnd 
{
	[SerializeField]
	UILabel				m_LblZoneName;
	[SerializeField]
	UILabel				m_LblZoneSubName;
	[SerializeField]
	UILabel				m_LblFashion;
	[SerializeField]
	GameObject			m_GoLock;
	[SerializeField]
	GameObject			m_GoUnlock;
	[SerializeField]
	GameObject			m_GoPrevZone;
	[SerializeField]
	GameObject			m_GoNextZone;
	[SerializeField]
	UITexture			m_TexBg;
	[SerializeField]
	string				m_StrBg;
	[SerializeField]
	LanternMultiLevel	m_Level;
	[SerializeField]
	GameObject			m_Bloking;

	[SerializeField]
	GameObject			m_GoContent;
	[SerializeField]
	GameObject[]		m_GoHideWhenTween;
	[SerializeField]
	Transform			m_TransTweenFrom;
	[SerializeField]
	Transform			m_TransTweenTo;
	[SerializeField]
	float				m_TweenTime					= 0.0f;
	[SerializeField]
	iTween.EaseType		m_TweenType					= iTween.EaseType.linear;

	public override UIFlag UIID
	{
		get
		{ return UIFlag.ui_lantern_multi_choose; }
	}

    protected override void Awake()
    {
        base.Awake();
		Prepare();
    }

	public override void OnShowWnd(WndData wndData)
	{
		SendRequestInstanceZoneInfoMsg(RoomData.CurZoneID);

		StartCoroutine(Init());
	}

	public override void OnHideWnd()
	{
		base.OnHideWnd();

		// Hiding undoes the slide and frees the background loaded by Init. It then stops the
		// level's SetPhoto coroutine by name before releasing the host photo.
		Prepare();
		UIWndLoader.ReleaseTexture(m_StrBg);

		m_Level.StopCoroutine("SetPhoto");
		m_Level.ReleasePhoto();
	}

	void Start() 
	{
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendInstanceZoneInfo,	OnSendInstanceZoneInfo);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendInstanceZoneInfoFail,OnSendInstanceZoneInfoFail);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendZoneStageInfo,		OnSendZoneStageInfo);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendZoneStageInfoFail,	OnSendZoneStageInfoFail);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeLanternStageInfoSuc,	OnChangeLanternStageInfoSuc);
	}

	void Prepare()
	{
		if(null != m_GoContent)
		{
			// Resetting to the tween start lets Init slide the content in again on the next show.
			// The objects in m_GoHideWhenTween stay hidden until that slide completes.
			m_GoContent.transform.position	= m_TransTweenFrom.position;
		}
		if(null != m_Bloking)
		{
			m_Bloking.SetActive(false);
		}

		ShowHideWhenTween(false);
		iTween.Stop(m_GoContent);
	}

	void ShowHideWhenTween(bool show)
	{
		if(null != m_GoHideWhenTween)
		{
			GameObject item		= null;
			for(int i = 0; i < m_GoHideWhenTween.Length; i++)
			{
				item			= m_GoHideWhenTween[i];
				if(null != item)
				{
					item.SetActive(show);
				}
			}
		}
	}

	void OnFinishTween()
	{
		ShowHideWhenTween(true);
	}

	IEnumerator Init()
	{
		// The loader enumerator is stepped here one step per frame, so loading has finished before
		// GetTexture is read below.
		IEnumerator itor		= UIWndLoader.LoadTexture(m_StrBg);
		while(itor.MoveNext())
		{
			yield return null;
		}

		Texture gtTex			= UIWndLoader.GetTexture(m_StrBg);
		if(null != m_TexBg)
		{
			m_TexBg.mainTexture		= gtTex;
			m_TexBg.transform.localScale	= CommonFunc.GetTextureScale(gtTex);
		}

		if(null != m_GoContent)
		{
			// The position argument is the target Transform. On completion iTween calls
			// OnFinishTween on this window's game object, which reveals the objects hidden during
			// the slide.
			iTween.MoveTo(m_GoContent, iTween.Hash (
				"position", m_TransTweenTo,
				"time", m_TweenTime, 
				"easetype", m_TweenType, 
				"oncomplete", "OnFinishTween",
				"oncompletetarget", gameObject
				) );
		}

		ReadyShow				= true;

		yield return null;

		if(null != m_Bloking)
		{
			m_Bloking.SetActive(true);
		}
	}

	void RefreshZone()
	{
		LanternInstanceZoneCompleteInfo zoneInfo	= LanternData.m_CurZoneInfo;
		// Reads the zone from LanternData.m_CurZoneInfo rather than from the message, so it shows
		// whatever zone that field holds when the reply handler runs.
		if(null != zoneInfo)
		{
			int fashionValue	= zoneInfo.m_ZoneFashionValue;
			uint myFashion		= 0;
			bool active			= zoneInfo.IsActive;

			m_LblZoneName.text	= zoneInfo.m_ZoneName;
			m_LblZoneSubName.text = zoneInfo.m_ZoneSubName;
			// The prev arrow is hidden on the first zone and the next arrow on the last zone, as
			// reported by LanternData.
			m_GoPrevZone.SetActive(!LanternData.IsFirstZone());
			m_GoNextZone.SetActive(!LanternData.IsLastZone());
			m_GoLock.SetActive(!active);
			m_GoUnlock.SetActive(active);
			m_Level.RefreshLevels(zoneInfo.m_StageList);

			if(null != CommonLogicData.MainPlayer && null != CommonLogicData.MainPlayer.RoleAttr)
			{
				myFashion		= CommonLogicData.MainPlayer.RoleAttr.FashionValue;
			}
			else
			{
				Debug.LogError("LanternMultiCtrl.RefreshZone. CommonLogicData.MainPlayer.RoleAttr can not be null");
			}
			// The tip template gets the player's fashion value as its second argument and the
			// zone's fashion value as its third. myFashion stays 0 when no main player attributes
			// are available.
			m_LblFashion.text	= SystemTips.GetTipsContent("Lantern_Multi_FashionValue", 
			                                                new string[]{null, myFashion.ToString(), fashionValue.ToString()});
		}
		else
		{
			Debug.LogError("LanternMultiCtrl.RefreshZone. info can not be null");
		}
	}

	void OnChangeLanternStageInfoSuc(GameMsgBase Msg)
	{
		m_Level.RefreshSelect();
	}

    void OnSendZoneStageInfoFail(GameMsgBase Msg)
    {
		GameMsg_S2C_SendZoneStageInfoFail failInfo	= Msg as GameMsg_S2C_SendZoneStageInfoFail;
		if(null != failInfo)
		{
			string text		= SystemTips.GetTipsContent(failInfo.m_strError);
			TipsBoxMgr.ShowOKTipsBox(text, null);
		}
    }

    void OnSendZoneStageInfo(GameMsgBase Msg)
    {
		// A successful stage-info reply, which a LanternMultiItem click requests, opens the stage
		// info window and passes this window's UIID.
		UIMgr.ShowUISync(UIFlag.ui_lantern_stage_info, UIID);
    }

    void OnSendInstanceZoneInfo(GameMsgBase Msg)
    {
		RefreshZone();
    }

	void OnSendInstanceZoneInfoFail(GameMsgBase msg)
	{
		GameMsg_S2C_SendInstanceZoneInfoFail failInfo	= msg as GameMsg_S2C_SendInstanceZoneInfoFail;
		if(null != failInfo)
		{
			string text		= SystemTips.GetTipsContent(failInfo.m_strError);
			TipsBoxMgr.ShowOKTipsBox(text, null);
		}
	}

	/// <summary>
	/// Sends a main-stage zone request for the given index, then starts waiting on both the success
	/// and the failure reply types.
	/// </summary>
	void SendRequestInstanceZoneInfoMsg(byte index)
	{
		NetworkMgr.SendMsg(new GameMsg_C2S_RequestInstanceZoneInfo()
			{
				m_IsMainStage   = true,
				m_ZoneIndex     = index
			}
		);
		
		MsgWaitMgr.StartWaiting
		(
		 new GameMsgType[]{
			 GameMsgType.MSG_S2C_SendInstanceZoneInfo,
			 GameMsgType.MSG_S2C_SendInstanceZoneInfoFail
		 }
		 );
	}

	void OnClickPrevZone()
	{
		SendRequestInstanceZoneInfoMsg(LanternData.PrevZoneIndex());
	}

	void OnClickNextZone()
	{
		SendRequestInstanceZoneInfoMsg(LanternData.NextZoneIndex());
	}

	void OnClickBack()
	{
		UIMgr.CloseUI(this);
	}
}
