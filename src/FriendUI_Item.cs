/*
 * Fills one row of a scrolling friend list from a FriendInfo, and when the row is clicked it hands
 * that friend to the shared option list. The grid calls OnCellCreate once with the item list, drag
 * panel and option list. It then calls OnCellShow whenever the row is bound to data. OnCellShow
 * reads the list's current friend type and sends the info through the Set* helpers. Label colours
 * are set before the name, so the VIP colour lookup starts from the online or offline colour.
 * Fields that are hidden for offline or blacklisted friends show the placeholder text instead.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Logic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;
public class FriendUI_Item : MonoBehaviour
{
	/// <summary>
	/// Placeholder written in place of any label value that is hidden.
	/// </summary>
	private string mDefaultTxt = "**";
	[SerializeField]
	private UILabel relationshipLabel; //关系
	[SerializeField]
	private UILabel nameUILabel; //玩家名称
	[SerializeField]
	private UISprite sexSprite; //玩家性别
	[SerializeField]
	private UILabel levelLabel; //玩家等级
	[SerializeField]
	private UILabel locationLabel; //玩家位置
	[SerializeField]
	private Color32 samelineColor = Color.white;
	[SerializeField]
	private Color32 onlineColor = Color.white;
	[SerializeField]
	private Color32 offlineColor = Color.white;
	[SerializeField]
	private UIImageButton onLineButton; //在线状态理按钮状态
	[SerializeField]
	private UISprite onLineBackground;//在线状态的背景
	[SerializeField]
	private UILabel stateLabel; //玩家状态
	[SerializeField]
	private UILabel m_LastTime; //最后一次在线
	[SerializeField]
	private UIButtonColor imageColor;

	[SerializeField]
	private UIDragPanelContents m_DragPanelContent;

	[SerializeField]
	private	Color					m_OnLineLableColor = Color.white;
	[SerializeField]
	private	Color					m_OffLineLableColor = Color.white;


	/// <summary>
	/// Friend last bound by OnCellShow; it becomes the option list's selection when the row is
	/// clicked.
	/// </summary>
	private FriendInfo			m_FriendInfo;//保存玩家数据的信息
	private FriendUI_OptionList m_OptionList; //好友功能列表
	private FriendType			m_curType;//当前好友类型
	private FriendUI_ItemList m_ItemList;
	void Start()
	{
		GlobalFunc.SetFont(gameObject);
	}

	public void SetLocation(string val, bool isShow)
	{   
		if(isShow)
		{
			locationLabel.text = val;
		}
		else
		{
			locationLabel.text = mDefaultTxt;
		}
		
	}
	public void SetRelationship(string val, bool isShow)
	{
		if(isShow)
		{
			relationshipLabel.text = val;
		}
		else
		{
			relationshipLabel.text = mDefaultTxt;
		}
	}
	/// <summary>
	/// A VIP level is passed only for friend list, mate and chat friend rows whose friend is both
	/// VIP and online; every other case looks up level 0.
	/// </summary>
	public void SetName(FriendInfo pFriendInfo)
	{
		if ( pFriendInfo == null )
		{
			Debug.Log("Set Friend Name Error: pFriendInfo is null");
			return;
		}
		
		nameUILabel.text = FriendData.GetFriendDisplayName(pFriendInfo);
		
		ushort curVipLevel = 0;
		if(m_curType == FriendType.FriendList || m_curType == FriendType.PlayerMate || m_curType == FriendType.ChatFriend)
		{
			if(pFriendInfo.m_bIsVIP && pFriendInfo.IsOnLine)
			{
				curVipLevel = pFriendInfo.m_nVIPLevel;
			}
		}
		
		// The fallback passed in is the label's current colour, which in OnCellShow is the online
		// or offline colour just set by SetLabelColor.
		nameUILabel.color = VIPData.GetVIPNameColor(curVipLevel, nameUILabel.color);
	}
	/// <summary>
	/// Uses the same VIP rule as the FriendInfo overload, but the fallback colour is opaque black
	/// rather than the label's current colour.
	/// </summary>
	public void SetName(string name , bool isVip , bool isOnline , ushort VipLvl)
	{
		nameUILabel.text = name;
		
		ushort curVipLevel = 0;
		if(m_curType == FriendType.FriendList || m_curType == FriendType.PlayerMate || m_curType == FriendType.ChatFriend)
		{
			if(isVip && isOnline)
			{
				curVipLevel=VipLvl;
			}
		}
		
		nameUILabel.color = VIPData.GetVIPNameColor(curVipLevel, new Color(0f/255f, 0f/255f, 0f/255f, 255f/255f));
	}
	public void SetLevel(string val, bool isShow)
	{
		if(isShow)
		{
			levelLabel.text = val;
		}
		else
		{
			levelLabel.text = mDefaultTxt;
		}
	}
	/// <summary>
	/// Both an unrecognised sex type and any call with isShow false get the same third sprite.
	/// </summary>
	public void SetSex(Sex_Type sType, bool isShow)
	{
		if(isShow)
		{
			switch(sType)
			{
			case Sex_Type.Male:
				sexSprite.spriteName = "dating_nan";
				break;
			case Sex_Type.Female:
				sexSprite.spriteName = "dating_nv";
				break;
			default:
				sexSprite.spriteName = "dating_huiren";
				break;
			}
		}
		else
		{
			sexSprite.spriteName = "dating_huiren";
		}
	}
	/// <summary>
	/// Same-line takes precedence over online, so a friend on the player's line gets the same-line
	/// sprites and pressed colour whether or not isOnline is set. The third set is used only when
	/// neither flag holds.
	/// </summary>
	public void SetOnlineState(bool isOnline,bool isSameLine)
	{
		if(isSameLine)
		{
			onLineButton.hoverSprite = "wt_xx_buuton_tx";
			onLineButton.normalSprite = "wt_xx_buuton_tx";
			onLineButton.pressedSprite = "wt_xx_buuton_tx";
			onLineBackground.spriteName = "wt_xx_buuton_tx";
			imageColor.pressed = samelineColor;
		}
		else if(isOnline)
		{
			onLineButton.hoverSprite = "wt_xx_buuton";
			onLineButton.normalSprite = "wt_xx_buuton";
			onLineButton.pressedSprite = "wt_xx_buuton";
			onLineBackground.spriteName = "wt_xx_buuton";
			imageColor.pressed = onlineColor;
		}
		else
		{
			onLineButton.hoverSprite = "wt_xx_buuton_a";
			onLineButton.normalSprite = "wt_xx_buuton_a";
			onLineButton.pressedSprite = "wt_xx_buuton_a";
			onLineBackground.spriteName = "wt_xx_buuton_a";
			imageColor.pressed = offlineColor;
		}
	}
	public void SetState(string val, bool isShow)
	{
		if(isShow)
		{
			stateLabel.text = val;
		}
		else
		{
			stateLabel.text = mDefaultTxt;
		}
	}
	
	/// <summary>
	/// isShow true writes "--". Otherwise the label shows the current time, as converted by
	/// CommonFunc.ConvertDateTimeToSecond, minus val, formatted by CountTime. For example, a stamp
	/// 1000 units before now passes 1000 to CountTime.
	/// </summary>
	private void SetLastTime(uint val, bool isShow)
	{
		if(isShow)
		{
			m_LastTime.text = "--";
		}
		else
		{
			DateTime curDateTime = DateTime.Now;
			
			float time1 = (float)CommonFunc.ConvertDateTimeToSecond(curDateTime);
			
			float time2 = time1 - val;
			
			m_LastTime.text = CountTime((int)time2);
		}
	}
	
	/// <summary>
	/// Relies on OnCellCreate having set m_OptionList. Stores this row's friend and the list type
	/// on the option list, then calls SetOptions with this row's transform.
	/// </summary>
	private void OnClickEvent()
	{
		if (m_OptionList != null)
		{
			m_OptionList.m_CurSelFriend = m_FriendInfo;
			m_OptionList.m_CurSelFriendType = m_curType;
			m_OptionList.SetOptions(transform);
		}
	}
	
	/// <summary>
	/// The indices must match the order of the AttachData calls in FriendUI_ItemList.Awake: item
	/// list, then draggable panel, then option list. Giving the panel to m_DragPanelContent lets a
	/// drag that starts on this row scroll the list.
	/// </summary>
	void OnCellCreate( List<object> attachData )
	{
		m_ItemList = (FriendUI_ItemList)attachData[0];
		UIDraggablePanel pDraggablePanel = (UIDraggablePanel)attachData[1];
		m_DragPanelContent.draggablePanel = pDraggablePanel;

		m_OptionList = (FriendUI_OptionList)attachData[2];
	}
	
	void OnCellAdd()
	{
		GlobalFunc.SetFont(gameObject);
	}
	
	/// <summary>
	/// refreshData must be a FriendInfo or null. A null still clears m_FriendInfo and updates the
	/// type, but it leaves every label as it was. m_ItemList must already be set by OnCellCreate.
	/// </summary>
	void OnCellShow( object refreshData )
	{
		
		FriendInfo info=(FriendInfo)refreshData;
		//对m_FriendInfo进行赋值
		m_FriendInfo = info;
		//reset current friend type
		m_curType = m_ItemList.CurFriendType;
		
		if(info != null)
		{
			bool isOnline = info.IsOnLine;
			
			// 修改为同Line显示
			bool isSameLine = false;
			// If the main player or its attributes are missing, an error is logged and the row is
			// treated as not on the same line.
			if ( CommonLogicData.MainPlayer != null
				&& CommonLogicData.MainPlayer.RoleAttr != null )
			{
				isSameLine = info.Line == CommonLogicData.MainPlayer.RoleAttr.CurLineID;
			}
			else
			{
				Debug.LogError("FriendUI_Item.OnCellShow CommonLogicData.MainPlayer.RoleAttr can not be null");
			}
			SetLabelColor(isOnline);
			SetName(info);

			// Any sex value other than Male is shown as Female. Passing isOnline means offline
			// friends get the third sprite instead.
			if(info.m_nSex == (byte)Sex_Type.Male)
			{
				//Male
				SetSex(Sex_Type.Male, isOnline);
			}
			else
			{
				//Female
				SetSex(Sex_Type.Female, isOnline);
			}
			
			string locations = string.Empty;
			string states = string.Empty;
			if(isOnline)
			{
				string mapName = string.Empty;
				string romeNumber = string.Empty;
				mapName = info.m_strLineName;
				// The location joins the line name, the room ID and the room-type tip. For
				// example, room ID 12 gives the line name, then "12", then the tip text. A room ID
				// of 0 shows only the line name.
				romeNumber = SystemTips.GetTipsContent( "All_" + info.m_nRoomType.ToString()); //房间类型
				if( info.m_nRoomID != 0)
				{
					locations = mapName + info.m_nRoomID + romeNumber;
				}
				else
				{
					locations = mapName;
				}
				
				// State value 3 selects the "All_Gaming" tip and any other value selects
				// "All_Waiting". Offline friends keep empty location and state strings, and these
				// are hidden anyway.
				if( info.m_State == 3)
				{
					states = SystemTips.GetTipsContent("All_Gaming");
				}
				else
				{
					states = SystemTips.GetTipsContent("All_Waiting");
				}
				
			}
			SetOnlineState(isOnline, isSameLine);
			// Blacklisted rows hide relationship, level, location, state and last time even when
			// the friend is online.
			bool isForDisplay = isOnline;
			if (m_curType == FriendType.BlackList)
			{
				isForDisplay = false;
			}
			
			// A relationship value of 0 means no title, so the placeholder is shown regardless of
			// display rules.
			if (info.m_bSenderCallTo == 0)
			{
				SetRelationship(mDefaultTxt, false);
			}
			else
			{
				SetRelationship(FriendData.GetRelNameTipString((FriendRelationName)info.m_bSenderCallTo), isForDisplay);
			}
			string levels = "Lv" + info.m_nLev;
			SetLevel(levels, isForDisplay);
			SetLocation(locations, isForDisplay);
			SetState(states, isForDisplay);
			
			// Blacklist, chat friend and mate rows always show "--". Other rows show "--" when
			// online and the elapsed time since m_nOfflineTime when offline.
			if(m_curType == FriendType.BlackList || m_curType == FriendType.ChatFriend || m_curType == FriendType.PlayerMate)
			{
				SetLastTime(0, true);
			}
			else
			{
				SetLastTime(info.m_nOfflineTime, isForDisplay);
			}
		}
	}

	/// <summary>
	/// Must run before SetName, because SetName uses the name label's current colour as its VIP
	/// fallback.
	/// </summary>
	private void SetLabelColor( bool isOnline)
	{
		Color col = isOnline ? m_OnLineLableColor : m_OffLineLableColor;
		relationshipLabel.color = col;
		nameUILabel.color = col;
		levelLabel.color = col;
		locationLabel.color = col;
		stateLabel.color = col;
		m_LastTime.color = col;
	}

	/// <summary>
	/// Prints only the largest unit among year, month, day, hour and minute that GameTime reports
	/// as above zero, followed by that unit's tip suffix. When all of them are zero, it shows "1"
	/// with the minute suffix rather than zero.
	/// </summary>
	public string CountTime(int times)
	{
		//计算时间
		string text = string.Empty;
		GameTime cGameTime = new GameTime(times);
		if (cGameTime.Year > 0)
		{
			text = cGameTime.Year.ToString() + SystemTips.GetTipsContent( "DanceGroup_Year");
		}
		else if (cGameTime.Mounth > 0)
		{
			text = cGameTime.Mounth.ToString() + SystemTips.GetTipsContent( "DanceGroup_Mounth");
		}
		else if (cGameTime.Day > 0)
		{
			text = cGameTime.Day.ToString() + SystemTips.GetTipsContent( "DanceGroup_Day");
		}
		else if (cGameTime.Hour > 0)
		{
			text = cGameTime.Hour.ToString() + SystemTips.GetTipsContent( "DanceGroup_Hour");
		}
		else if (cGameTime.Minute > 0)
		{
			text = cGameTime.Minute.ToString() + SystemTips.GetTipsContent( "DanceGroup_Minute");
		}
		else
		{
			//清小于60秒的情况
			text = "1" + SystemTips.GetTipsContent( "DanceGroup_Minute");
		}
		
		return text;
	}
}
