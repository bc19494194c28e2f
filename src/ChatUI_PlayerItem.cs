/*
 * Fills one row of a friend list from a FriendInfo record and, when the row is clicked, passes
 * that friend to a shared option list. Show sets the name, level, sex icon and online sprites,
 * then stores the option list, friend type and friend info. It recolours the name last, because
 * UpdatePlayerVIPNameColor reads m_CurFriendInfo and does nothing while it is null.
 */
using UnityEngine;

public class ChatUI_PlayerItem : MonoBehaviour
{
	
	/// <summary>
	/// Pressed tint that SetOnlineState gives imageColor, picked by the friend's online state.
	/// </summary>
	[SerializeField] private UnityEngine.Color32 onlineColor = Color.white;
	[SerializeField] private UnityEngine.Color32 offlineColor = Color.white;

	[SerializeField] private UILabel levelLable;
	[SerializeField] private UILabel nameLabel;
	[SerializeField] private UISprite sexSprite;
	[SerializeField] private UIImageButton onLineButton;
	[SerializeField] private UISprite onLineBackground;
	[SerializeField] private UIButtonColor imageColor;

	/// <summary>
	/// These three fields are filled by Show and copied into the option list when the row is
	/// clicked.
	/// </summary>
	[HideInInspector] public FriendUI_OptionList m_OptionList;
	[HideInInspector] public PrideLor.Client.Network.Friend.FriendInfo m_CurFriendInfo;
	[HideInInspector] public PrideLor.Client.Logic.Friend.FriendType m_CurFriendType;

	private void Start() 
	{
		GlobalFunc.SetFont (gameObject);
	}

	public void SetLevel(string level)
	{
		levelLable.text = level;
	}

	public void SetName(string mName)
	{
		nameLabel.text = mName;
	}
	public void SetSex(byte sex)
	{
		// Any sex value other than Male keeps this default sprite, so unknown values show the same
		// icon as Female.
		string sexStr = "dating_nv";

		switch(sex)
		{
		case (byte)PrideLor.Client.Common.Sex_Type.Male:
			sexStr = "dating_nan";
			break;
		case (byte)PrideLor.Client.Common.Sex_Type.Female:
			sexStr = "dating_nv";
			break;
		}
		sexSprite.spriteName = sexStr;
	}
	public void SetOnlineState(bool isOnline)
	{
		// Every button sprite slot and the background get the same sprite name, so hovering or
		// pressing does not swap the image; only the pressed tint differs.
		if(isOnline)
		{
			onLineButton.hoverSprite = "chat_hy_button";
			onLineButton.normalSprite = "chat_hy_button";
			onLineButton.pressedSprite = "chat_hy_button";
			onLineBackground.spriteName = "chat_hy_button";
			imageColor.pressed = onlineColor;
		}
		else
		{
			onLineButton.hoverSprite = "chat_hy_button_a";
			onLineButton.normalSprite = "chat_hy_button_a";
			onLineButton.pressedSprite = "chat_hy_button_a";
			onLineBackground.spriteName = "chat_hy_button_a";
			imageColor.pressed = offlineColor;
		}
	}

	private void OnClickEvent()
	{
		// Before Show supplies an option list, a click does nothing.
		if(m_OptionList != null)
		{
			m_OptionList.m_CurSelFriend = m_CurFriendInfo;
			m_OptionList.m_CurSelFriendType = m_CurFriendType;
			m_OptionList.SetOptions(transform);
		}
	}

	public void UpdatePlayerVIPNameColor()
	{
		if(m_CurFriendInfo != null)
		{
			ushort showVIPLevel = 0;
			// The level stays 0 unless the friend is both VIP and online, so an offline VIP gets
			// the same colour as a non-VIP.
			if(m_CurFriendInfo.m_bIsVIP && m_CurFriendInfo.IsOnLine == true)
			{
				showVIPLevel = m_CurFriendInfo.m_nVIPLevel;
			}
			nameLabel.color = PrideLor.Client.Logic.VIP.VIPData.GetVIPNameColor(showVIPLevel, new Color(0f, 0f, 0f, 1f));
		}
	}

	public void Show(PrideLor.Client.Network.Friend.FriendInfo mfriendInfo, FriendUI_OptionList friendOptionList, PrideLor.Client.Logic.Friend.FriendType sType)
	{
		this.SetName(PrideLor.Client.Logic.Friend.FriendData.GetFriendDisplayName(mfriendInfo));
		// Appending string.Empty turns the numeric level into text, so a level of 25 becomes "25".
		this.SetLevel(mfriendInfo.m_nLev + string.Empty);
		this.SetSex(mfriendInfo.m_nSex);
        this.SetOnlineState(mfriendInfo.IsOnLine);
        this.m_OptionList = friendOptionList;
		m_CurFriendType = sType;
		m_CurFriendInfo = mfriendInfo;
		UpdatePlayerVIPNameColor();
	}
}
