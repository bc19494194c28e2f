/*
 * Plays a scripted dialogue sequence in a window. When shown with parameters, it builds one model
 * per NPC id in LanternData.m_StroyNpcList across several frames, then shows
 * LanternData.m_StroyLineList one line per click with the speaker's name, text and half-body
 * portrait. The models live in m_NpcDic and the current speaker in curNpc; hiding the window
 * destroys both. Skipping, or clicking past the last line, clears the story data and moves to
 * another UI chosen by m_Param.m_StroyType. Story type 2 waits on a server reply, which the
 * handlers registered in Start complete.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Lantern;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;
using UnityEngine;

public class LanternStroyUI_Control : UIWnd
{
	[SerializeField]
	private UILabel m_NpcName = null;

	[SerializeField]
	private UILabel m_StroyLine = null;

	[SerializeField]
	private Camera m_ShowCamera = null;

	[SerializeField]
	private Transform m_NpcShowBoxTL = null;

	[SerializeField]
	private Transform m_NpcShowBoxBR = null;

	[SerializeField]
	private Transform m_PlayerShowBoxTL = null;

	[SerializeField]
	private Transform m_PlayerShowBoxBR = null;

	private LanternStroyWndParam m_Param = null;

	/// <summary>
	/// Models built by PrepareNpc, keyed by NPC id and emptied by DestroyNpc. They are added with
	/// Dictionary.Add, so the ids in the NPC list must be distinct.
	/// </summary>
	private Dictionary<byte, PlayerBase> m_NpcDic = new Dictionary<byte, PlayerBase>();

	/// <summary>
	/// Speaker whose portrait is shown: either an NPC model from m_NpcDic or the main player. It
	/// keeps its old value when a line names an NPC that has no model.
	/// </summary>
	private PlayerBase curNpc;

	/// <summary>
	/// Position in LanternData.m_StroyLineList. PrepareLine resets it to 0 and each "next" click
	/// adds one.
	/// </summary>
	private int m_LineIndex = 0;

	public override UIFlag UIID
	{
		get
		{
			return UIFlag.ui_lanternstory;
		}
	}

	/// <summary>
	/// These handlers receive the success and failure replies to the zone-info request sent by the
	/// story-type-2 branch of OnClickSkipBtn.
	/// </summary>
	private void Start()
	{
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendInstanceZoneInfo, OnGetInstanceZoneInfo);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendInstanceZoneInfoFail, OnGetInstanceZoneInfoFail);
	}

	/// <summary>
	/// A show without ExData does nothing, so no models are built and ReadyShow stays as it was.
	/// ReadyShow is set only once PrepareNpc finishes.
	/// </summary>
	public override void OnShowWnd(WndData wndData)
	{
		if ((wndData != null) && (wndData.ExData != null))
		{
			// If ExData is another type, the cast yields null and OnClickSkipBtn later only logs.
			m_Param = wndData.ExData as LanternStroyWndParam;
			StartCoroutine(PrepareNpc());
		}
	}

	public override void OnHideWnd()
	{
		m_NpcName.text = string.Empty;
		m_StroyLine.text = string.Empty;

		DestroyNpc();

		base.OnHideWnd();
	}

	/// <summary>
	/// Ends the story, whether from the skip button or from SetLine running past the last line.
	/// Type 1 reopens the UI the story came from. Type 2 either hides or asks the server for zone
	/// info. Type 3 hides and requests stage info, or opens the world and zone pages. Type 4 opens
	/// the world map. Any other type only clears the story data.
	/// </summary>
	private void OnClickSkipBtn()
	{
		if (m_Param == null)
		{
			Debug.Log("On Click Skip Btn Error: param is null");
			return;
		}

		// Story data is cleared before routing, so every branch, including an unknown type, drops
		// the lines and NPC list.
		LanternData.ClearLanternStoryData();

		if (m_Param.m_StroyType == 1)
		{
			LanternData.m_StarDustStroy = false;
			UIMgr.ShowUISync(m_Param.m_UIFrom.UIID, m_Param.m_StroyType, this.UIID);
		}
		else if (m_Param.m_StroyType == 2)
		{
            LanternInstanceZoneBriefInfo zone = LanternData.GetZoneBriefInfoByIndex(LanternData.m_ChoosedZone);
            if (zone != null)
            {
                // Marks the chosen zone as having no story.
                zone.m_HasStory = false;
            }

            if (LanternData.m_IsChooseMainPlot)
            {
                UIMgr.HideUI(this.UIID);
            }
            else
            {
                GameMsg_C2S_RequestInstanceZoneInfo requestMsg = new GameMsg_C2S_RequestInstanceZoneInfo
                {
                    m_IsMainStage = LanternData.m_IsChooseMainPlot,
                    m_ZoneIndex = LanternData.m_ChoosedZone
                };
                NetworkMgr.SendMsg(requestMsg);

                // Waits for either the success or the failure message; OnGetInstanceZoneInfo or
                // OnGetInstanceZoneInfoFail then continues.
                MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_SendInstanceZoneInfo, GameMsgType.MSG_S2C_SendInstanceZoneInfoFail);
            }
		}
		else if (m_Param.m_StroyType == 3)
		{
            if (LanternData.m_IsChooseMainPlot)
            {
                UIMgr.HideUI(this.UIID);

                // 请求当前政令三区信息
                GameMsg_C2S_RequestZoneStageInfo reqInfo = new GameMsg_C2S_RequestZoneStageInfo()
                {
                    m_IsMainStage = LanternData.m_IsChooseMainPlot,
                    m_ZoneIndex = m_Param.m_ZoneID,
                    m_StageIndex = m_Param.m_StageID,
                };
                NetworkMgr.SendMsg(reqInfo);
                MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_SendZoneStageInfo, GameMsgType.MSG_S2C_SendZoneStageInfoFail);
            }
            else
            {
                UIMgr.ShowUISync(UIFlag.ui_lanternworld);
                UIMgr.ShowUISync(UIFlag.ui_lanternzone, m_Param.m_Param, this.UIID);
            }
		}
        else if (m_Param.m_StroyType == 4)
        {
            // 打开世界地图界面
            UIMgr.ShowUISync(UIFlag.ui_lanternworld);
            //  如果是主题剧情，打开相应的政令区页面
            if (LanternData.m_IsChooseThemedPlot)
            {
                UIMgr.ShowUISync(UIFlag.ui_lanternzone, m_Param.m_Param, this.UIID);
            }
        }
    }

	/// <summary>
	/// With 3 lines, the third click raises the index to 3, which is out of range, so SetLine ends
	/// the story.
	/// </summary>
	private void OnClickNext()
	{
		m_LineIndex++;
		SetLine(m_LineIndex);
	}

	private void PrepareLine()
	{
		m_LineIndex = 0;
		SetLine(m_LineIndex);
	}

    /// <summary>
    /// A valid index shows that line. Any index outside 0..Count-1 ends the story through
    /// OnClickSkipBtn. A null entry leaves the previous line on screen.
    /// </summary>
    private void SetLine(int index)
	{
		if (index >= 0 && index < LanternData.m_StroyLineList.Count)
		{
			var stroyData = LanternData.m_StroyLineList[index];
			if (stroyData != null)
			{
				// Every portrait camera, the current speaker's and each NPC's, is removed before
				// one is created for the new speaker.
				if (curNpc != null)
				{
					curNpc.DestroyUIHalfBodyCamera();
				}
				foreach (var itemNpc in m_NpcDic)
				{
					if (itemNpc.Value != null)
					{
						itemNpc.Value.DestroyUIHalfBodyCamera();
					}
				}

                string npcName = string.Empty;
                // A nonzero id is an NPC looked up in the static table, and its lines get their
                // own label colours. An id of 0 is the main player, shown in white with a black
                // outline.
                if (stroyData.m_NpcID != 0)
                {
                    LanternNpcData curNpcData = StaticData.LanternMgr.GetLanternNpcInfoByID(stroyData.m_NpcID);
                    if (curNpcData != null)
                    {
                        m_NpcName.color = new Color(95f / 255f, 245f / 255f, 1f, 1f);
                        m_NpcName.effectColor = new Color(0f, 30f / 255f, 108f / 255f, 1f);
                        m_StroyLine.color = new Color(95f / 255f, 245f / 255f, 1f, 1f);
                        m_StroyLine.effectColor = new Color(0f, 30f / 255f, 108f / 255f, 1f);
                        npcName = curNpcData.m_NpcName;
                        // curNpc changes only if a model was built for this id; otherwise the
                        // previous speaker's portrait is recreated under the new name.
                        if (m_NpcDic.ContainsKey(stroyData.m_NpcID))
                        {
                            curNpc = m_NpcDic[stroyData.m_NpcID];
                        }
                    }
                }
                else if (stroyData.m_NpcID == 0)
                {
                    m_NpcName.color = Color.white;
                    m_NpcName.effectColor = Color.black;
                    m_StroyLine.color = Color.white;
                    m_StroyLine.effectColor = Color.black;
                    PlayerBase curPlayer = CommonLogicData.MainPlayer;
                    if (curPlayer != null)
                    {
                        npcName = curPlayer.RoleAttr.RoleName;
                        curNpc = curPlayer;
                    }
                    else
                    {
                        Debug.LogError("LanternStroyUI_Control SetLine, PlayerBase can not be null.");
                    }
                }
				m_NpcName.text = npcName;

                // 根据当前说话人是不是主角，创建不同的头像
                if (curNpc != null)
                {
                    // 不是主角
                    if (!CommonLogicData.IsMainPlayer(curNpc.RoleAttr.RoleID))
                    {
						curNpc.CreateUIHalfBodyCamera(m_NpcShowBoxTL.position
	                        , m_NpcShowBoxBR.position, m_ShowCamera, 5f);
					}
					// 是主角
					else
					{
					    curNpc.CreateUIHalfBodyCamera(m_PlayerShowBoxTL.position
	                        , m_PlayerShowBoxBR.position, m_ShowCamera, -5f);

					}
				}


                m_StroyLine.text = stroyData.m_StroyLine;
			}
		}
		else
		{
            // 完结就结束剧情
            OnClickSkipBtn();
		}
	}

	/// <summary>
	/// For each id that has static NPC data, it creates a logic player from a BriefAttr and steps
	/// its CreatePhysics enumerator one step per frame. Ids without data are skipped. After every
	/// model is ready, it shows the first line and sets ReadyShow.
	/// </summary>
	private IEnumerator PrepareNpc()
	{
		IEnumerator itor = null;
		List<byte> npcList = LanternData.m_StroyNpcList;
		int npcListCount = npcList.Count;
		for (int i = 0; i < npcListCount; ++i)
		{
			byte id = npcList[i];
			LanternNpcData npcInfo = StaticData.LanternMgr.GetLanternNpcInfoByID(id);
			if (npcInfo != null)
			{
				// 创建NPC
				PlayerBase npc = null;
				BriefAttr attr = new BriefAttr();
				attr.m_strRoleName = npcInfo.m_NpcName;
				byte sex = npcInfo.m_NpcSex;
				// An m_NpcSex of 1 gives a boy model; any other value gives a girl.
				attr.m_bIsBoy = sex == 1 ? true : false;

				npc = PlayerManager.CreateLogic(attr);
				itor = npc.CreatePhysics(false, PhysicsType.Lanternstroy, id);
				while (itor.MoveNext())
				{
					yield return null;
				}

				Vector3 vec = npc.cachedTransform.position;
				// Each model is placed at x = id * 10; for example, id 3 sits at x = 30.
				vec.x = id * 10;
				npc.cachedTransform.position = vec;
				m_NpcDic.Add(id, npc);
			}
		}

		PrepareLine();
		ReadyShow = true;
	}

	/// <summary>
	/// curNpc may be the main player. Its portrait camera is removed here, but the player itself is
	/// not destroyed, because it never enters m_NpcDic.
	/// </summary>
	private void DestroyNpc()
	{
		if (curNpc != null)
		{
			curNpc.DestroyUIHalfBodyCamera();
			curNpc = null;
		}

		foreach (var item in m_NpcDic)
		{
			var npc = item.Value;

			if (npc != null)
			{
				// DestroyPlayer runs on the shared MainCoroutine rather than on this window, so
				// the teardown does not depend on this component staying active.
				MainCoroutine.mainCoroutine.StartCoroutine(npc.DestroyPlayer());
			}
		}
		m_NpcDic.Clear();
	}

	private void OnGetInstanceZoneInfo(GameMsgBase msg)
	{
		GameMsg_S2C_SendInstanceZoneInfo reqMsg = msg as GameMsg_S2C_SendInstanceZoneInfo;

		if (reqMsg != null)
		{
            // Stores the zone and current stage from the reply into LanternData before opening the
            // world map with the story type and this window's id.
            LanternData.m_ChoosedZone = reqMsg.m_ZoneInfo.m_ZoneIndex;
            LanternData.m_ChoosedStage = reqMsg.m_ZoneInfo.m_CurStageIndex;
            UIMgr.ShowUISync(UIFlag.ui_lanternworld, m_Param.m_StroyType, this.UIID);
		}
	}

	private void OnGetInstanceZoneInfoFail(GameMsgBase msg)
	{
		GameMsg_S2C_SendInstanceZoneInfoFail reqMsg = msg as GameMsg_S2C_SendInstanceZoneInfoFail;
        if(reqMsg != null)
        {
            // The reply's error key is turned into tip text and shown in an OK box.
            string tips = SystemTips.GetTipsContent(reqMsg.m_strError);
            TipsBoxMgr.ShowOKTipsBox(tips, null);
        }
    }
}
