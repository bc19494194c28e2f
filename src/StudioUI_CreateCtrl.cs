/*
 * Drives the studio creation window. On show it asks the server which studio type the player
 * already owns, loads an NPC picture and places a guide arrow; on hide it releases the picture and
 * removes the arrow. Server replies registered in Start either update m_StudioType and mark the
 * matching StudioUI_CreateItem, or show a tip built from the error code. A click on an item passes
 * level, couple and ownership checks. It then ends either in an enter request or in
 * SendCreateStudio, which records the type in m_TempType so that OnYesCallBack later sends a
 * create request for that type.
 */
using UnityEngine;
using System.Collections;

using PrideLor.Client.Network;
using PrideLor.Client.Loader;
using System.Collections.Generic;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic.Loading;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic;

using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data.Studio;

using PrideLor.Client.Network.Studio;
using PrideLor.Client.Logic.Studio;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Common;

public class  StudioUI_CreateCtrl : UIWnd
{
    public override UIFlag UIID { get { return UIFlag.ui_studio_create; } }
	[SerializeField]
	StudioUI_CreateItem[] m_CreateItems;
	[SerializeField]
	UITexture m_TextureNpc;
	string photoName = "sheying_npc";

	/// <summary>
	/// Type of the last create attempt, set in SendCreateStudio before any dialog opens.
	/// OnYesCallBack reads it later from a confirm box, and the ownership check in OnItemClickEvent
	/// compares against it.
	/// </summary>
	StudioType m_TempType = StudioType.None;

    // 工作室类型
    StudioType m_StudioType = StudioType.None;

    [SerializeField]
    Transform m_NewGuidePhotoDock;
    [SerializeField]
    Transform m_NewGuideReturnDock;

    #region 响应服务器消息
    /// <summary>
    /// Handlers are registered once here, not on each OnShowWnd.
    /// </summary>
    void Start()
    {
        //监听服务器消息
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CreateStudioFail, OnStudioCreateFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TryEnterMyStudioFail, OnTryEnterMyStudioFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetMyStudioInfoSuc, OnGetMyStudioInfoSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetMyStudioInfoFail, OnGetMyStudioInfoFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StudioClosedNotification, OnStudioCloseNotification);
    }

    void OnStudioCreateFail(GameMsgBase msg)
    {
        GameMsg_S2C_CreateStudioFail gm = (GameMsg_S2C_CreateStudioFail)msg;
        CreateStudioError errorType = (CreateStudioError)gm.m_ErrorType;
        // The tip key is the prefix plus the enum member name, so each CreateStudioError value
        // needs a matching tips entry; a code with no named member puts its number into the key.
        string strKey = "Studio_CreateFail_" + errorType.ToString();
        string strContent = SystemTips.GetTipsContent(strKey);
        TipsBoxMgr.ShowOKTipsBox(strContent, null);
    }

    void OnTryEnterMyStudioFail(GameMsgBase msg)
    {
        GameMsg_S2C_TryEnterMyStudioFail gm = (GameMsg_S2C_TryEnterMyStudioFail)msg;
        TryEnterMyStudioError type = (TryEnterMyStudioError)gm.m_ErrorType;
        // Same key scheme as for create failures, using this prefix exactly as written.
        string strKey = "Stuido_EnterRoomError_" + type.ToString();
        string strInfo = SystemTips.GetTipsContent(strKey);
        TipsBoxMgr.ShowOKTipsBox(strInfo, null);
    }

    void OnGetMyStudioInfoSuc(GameMsgBase msg)
    {
        //是否拥有工作室类型
        GameMsg_S2C_GetMyStudioInfoSuc gm = (GameMsg_S2C_GetMyStudioInfoSuc)msg;
        // The theme ID is cast straight to StudioType. For example, a reply naming the Lover theme
        // selects only the Lover item and clears the others.
        m_StudioType = (StudioType)gm.m_StudioThemeID;
        //刷新工作室开启只能点击一个
        SetItemState( m_StudioType );
    }

    void OnGetMyStudioInfoFail( GameMsgBase msg )
    {
        string strInfo = SystemTips.GetTipsContent("Studio_GetStudioInfoFail");
        TipsBoxMgr.ShowOKTipsBox(strInfo, null);
    }

    void OnStudioCloseNotification( GameMsgBase msg )
    {
        // After the owned studio closes, items lose their owned mark, so the next click goes
        // through creation again.
        m_StudioType = StudioType.None;
        SetItemState(m_StudioType);
    }

    #endregion

    public override void OnShowWnd(WndData wndData)
    {
    	//是否拥有工作室类型
		GameMsg_C2S_GetMyStudioInfo getMyStudioInfo = new GameMsg_C2S_GetMyStudioInfo();
		NetworkMgr.SendMsg(getMyStudioInfo);

		// Starts waiting for either reply; the matching handler above then refreshes the items.
		MsgWaitMgr.StartWaiting(new GameMsgType[] {
			GameMsgType.MSG_S2C_GetMyStudioInfoSuc,
			GameMsgType.MSG_S2C_GetMyStudioInfoFail,
		});
        // The picture loads over several frames while the rest of the window is already shown.
        StartCoroutine(LoadNPCTexture());

        ShowNewGuideArrow();
        
    	base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        // Clears the widget's reference before the release, so the UI no longer points at the
        // released texture.
        m_TextureNpc.mainTexture = null;
        UIWndLoader.ReleaseTexture(photoName);

        HideNewGuideArrow();
        
        base.OnHideWnd();
    }

    IEnumerator LoadNPCTexture()
    {
        // Hidden until the texture is ready, and stays hidden if loading produced none.
        m_TextureNpc.gameObject.SetActive( false );

        IEnumerator itor = UIWndLoader.LoadTexture(photoName);
        // Steps the loader's enumerator by hand, yielding one frame per step.
        while (itor.MoveNext())
        {
            yield return null;
        }

        Texture tex = UIWndLoader.GetTexture(photoName);
        if (tex != null )
        {
            m_TextureNpc.mainTexture = tex;
            m_TextureNpc.gameObject.SetActive( true );
        }
    }

    /// <summary>
    /// 工作室类型是否开放过
    /// </summary>
    /// <param name="type"></param>
    void SetItemState(StudioType type)
    {
        // Marks only the items whose type equals the given type; SetState(false) on the rest
        // leaves at most the owned type selected.
        for (int i = 0; i < m_CreateItems.Length; i++)
        {
            StudioUI_CreateItem item = m_CreateItems[i];
            StudioType stype = item.GetStudioType();
            if (stype == type)
            {
                item.SetState(true);
            }
            else
            {
                item.SetState(false);
            }
        }
    }
    /// <summary>
    /// 选择
    /// </summary>
    /// <param name="type"></param>
    public void OnItemClickEvent(StudioType type,bool isActive)
    {
        PlayerBase mainPlayer = CommonLogicData.MainPlayer;

        if (mainPlayer == null)
        {
            Debug.LogError("StudioUI_CreateCtrl OnItemClickEvent, NewPlayer can not be null.");
            return;
        }

        // Defaults to 0, so a type with no theme info passes the level check. For example,
        // required level 10 and player level 8 give the Studio_LevelLow tip with 10 filled in.
        int nLevelNeed = 0;
        CStudioThemeInfo info = StudioInfoMgr.GetThemeInfoByID( (byte)type );
        
        if ( info != null )
        {
            nLevelNeed = info.m_RequiredLevel;
        }

        if (mainPlayer.RoleAttr.Level < nLevelNeed)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Studio_LevelLow", string.Empty, nLevelNeed.ToString() ), null);
            return;
        }

		// Lover studios also need an existing couple.
		if( type == StudioType.Lover )
		{
			if( !CoupleData.m_HasCouple )
			{
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Studio_NoCouple"), null);
                return;
			}
		}
        //已经存在
        if (isActive)
        {
            // An owned item enters the existing studio instead of creating one.
            GameMsg_C2S_TryEnterMyStudio msg = new GameMsg_C2S_TryEnterMyStudio();
            msg.m_StudioType = (byte)type;
            NetworkMgr.SendMsg(msg);
            return;
        }
        else if (m_StudioType != StudioType.None && m_StudioType != m_TempType )
        {
            // Reached when another type is already owned. The check is skipped when the owned type
            // equals m_TempType, the type of the last create request from this window.
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Studio_HasOpenOther"), null);
            return;
        }
        
        SendCreateStudio(type);
    }

    /// <summary>
    /// 第一次进入
    /// </summary>
    /// <param name="sType"></param>
    void SendCreateStudio( StudioType sType  )
    {
        // Stored first because OnYesCallBack reads it, possibly later from the confirm box.
        m_TempType = sType;
        CStudioThemeInfo bInfo = StudioInfoMgr.GetThemeInfoByID((byte)sType);
        // A required count of zero skips confirmation and sends the create request right away.
        if (bInfo.m_nRequiredItemCount == 0)
        {
            OnYesCallBack();
            return;
        }
        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        if (mainPlayer != null)
        {        
      
            // Counts the player's holdings of item 31020, the same ID offered for purchase below.
            uint nSelfActiveItemNum = mainPlayer.RoleItem.GetAllItemTotalCount(31020u);
            
            // With enough items, the player confirms in a yes/no box that shows the required
            // count.
            if (nSelfActiveItemNum >= bInfo.m_nRequiredItemCount)
            {
            
                string strContent = SystemTips.GetTipsContent("Studio_CreateTips", string.Empty, bInfo.m_nRequiredItemCount.ToString());
                TipsBoxMgr.ShowYesNoTipsBox(strContent,
                    new CallBKNoData(OnYesCallBack), null);
            }
            else
            {
                
                string itemname = string.Empty;
                CItemInfo iteminfo = ItemDataMgr.GetByID(31020u);
                if (iteminfo != null)
                {
                    itemname = iteminfo.m_strName;
                }
            
                string content = SystemTips.GetTipsContent("Signin_NoReSignCard", string.Empty, itemname);
                // The buy button passes the item ID, boxed as a uint, to OnGotoMallCart; the other
                // button has no callback.
                TipsBoxMgr.ShowYesNoTipsBox(content, SystemTips.GetTipsContent("All_Buy"),
                     new CallBKWithData(OnGotoMallCart), (object)31020u,
                    (CallBKWithData)null, null);
            }
        }
        else
        {
             Debug.LogError("StudioUI_CreateCtrl SendCreateStudio, NewPlayer can not be null.");
            return;
        }

    }
    void OnGotoMallCart(object idObj)
    {
        // The unboxing cast needs an exact uint, which the boxed 31020u passed above provides.
        uint dwItemType = (uint)idObj;
        CartControl.CartType type = CartControl.CartType.CartType_Studio;
        List<uint> allItemTypes = new List<uint>();
        allItemTypes.Add(dwItemType);        
        // Opens the cart in studio mode holding this single item type.
        CartControl.CallMallCart(type, allItemTypes);
    }
    /// <summary>
    /// 请求创建工作室
    /// </summary>
    void OnYesCallBack()
    {
        GameMsg_C2S_CreateStudio msg = new GameMsg_C2S_CreateStudio();
        // Uses m_TempType, so a confirm answered after another SendCreateStudio call requests the
        // newer type.
        msg.m_nStudioType = (byte)m_TempType;
        NetworkMgr.SendMsg(msg);
    }

    /// <summary>
    /// 返回场景
    /// </summary>
    void OnBackBtnClickEvent()
    {
        // Does nothing when there is no current scene or it has no WorldScene component; otherwise
        // it passes this window's UIID to LeaveBuilding.
        if (CSceneBehaviour.Current != null)
        {
            WorldScene ws = CSceneBehaviour.Current.gameObject.GetComponent<WorldScene>();
            if (ws != null)
            {
                ws.LeaveBuilding(UIID);
            }
        }

    }

    #region 新手引导
    void ShowNewGuideArrow()
    {
        // Before the SHOW_STUDIO state the arrow points at the photo dock, at exactly SHOW_STUDIO
        // it points at the return dock, and later states show none. Both cases apply only while
        // the current step is GuidePhoto.
        if (NewGuideData.m_GuideQuestState < (int)NewGuideQuestStates.SHOW_STUDIO)
        {
            if (NeedShowGuide())
            {
                DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuidePhotoDock, GuideArrowDir.RightUp);
            }
        }
        else if (NewGuideData.m_GuideQuestState == (int)NewGuideQuestStates.SHOW_STUDIO)
        {
            if (NeedShowGuide())
            {
                DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideReturnDock, GuideArrowDir.LeftDown);
            }
        }

    }

    void HideNewGuideArrow()
    {
        // Covers the same state range as both branches of ShowNewGuideArrow, so whichever arrow
        // was attached is detached.
        if (NewGuideData.m_GuideQuestState <= (int)NewGuideQuestStates.SHOW_STUDIO)
        {
            if (NeedShowGuide())
            {
                DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
            }
        }
    }

    bool NeedShowGuide()
    {
        return NewGuideData.m_CurrentGuideStep == NewGuideStep.GuidePhoto;
    }
    #endregion
}
