/*
 * Renders one row of the dance-group member list inside a grid. The grid calls OnCellCreate once
 * per cell, OnCellAdd when the cell is added, and OnCellShow with the row's DanceGroupMember
 * whenever the row is shown. OnCellCreate must run first, because it caches the button and color
 * components and points the member button at the owning member control. SetMemberInfo then writes
 * the sex icon, VIP-colored name, level, position title, contribution, property text and online
 * state into the widgets. Snapshot fields copied from the last member let OnCellShow skip the
 * rebuild when nothing it compares has changed.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;

public class MyDanceGroupUI_MemberItem : MonoBehaviour
{
    [SerializeField]
    private UISprite m_GirlIcon;

    [SerializeField]
    private UISprite m_BoyIcon;

    [SerializeField]
    private UILabel m_MemberName;

    [SerializeField]
    private UILabel m_MemberLevel;

    [SerializeField]
    private UILabel m_Position;

    [SerializeField]
    private UILabel m_LastOlTime;

    [SerializeField]
    private UILabel m_Contribution;

    [SerializeField]
    private UILabel m_LabelMemProperty;

    /// <summary>
    /// Sprite name used for the normal, hover and pressed states of the row button while the member
    /// is online; m_OffLineSprite plays the same role when the member is offline.
    /// </summary>
    [SerializeField]
    private string m_OnlineSprite;

    [SerializeField]
    private string m_OffLineSprite;

    /// <summary>
    /// Pressed tint of the row's UIButtonColor for online members; m_OffLineColor is the offline
    /// counterpart, and both default to white.
    /// </summary>
    [SerializeField]
    private Color32 m_OnLineColor = Color.white;

    [SerializeField]
    private Color32 m_OffLineColor = Color.white;

    [SerializeField]
    private UIButtonMessage m_MemberButton;

    [SerializeField]
    private UIDragPanelContents m_DragContent;

    /// <summary>
    /// Set by OnCellCreate from the grid's first attached object. m_Button and m_Color are fetched
    /// from this same GameObject there, so SetMemberInfo needs OnCellCreate to have run first.
    /// </summary>
    private MyDanceGroupUI_Member m_MemberControl;
    private UIImageButton m_Button;
    private UIButtonColor m_Color;

    /// <summary>
    /// Last member object drawn. OnCellShow compares it by reference, so a new object for the same
    /// member forces a redraw.
    /// </summary>
    public PrideLor.Client.Network.DanceGroup.DanceGroupMember m_MemberInfo;

    /// <summary>
    /// Copies of the values last drawn, which OnCellShow compares against the incoming member to
    /// decide whether to redraw.
    /// </summary>
    private string m_RoleName = string.Empty;
    private byte m_PosLev;
    private ushort m_Lev;
    private byte m_State;
    private string m_PosTitle = string.Empty;
    private uint m_Contri;
    private bool m_bIsVIP;
    private ushort m_nVIPLevel;

    /// <summary>
    /// Fills every widget of the row from info and only then records the snapshot fields; info must
    /// not be null.
    /// </summary>
    private void SetMemberInfo(PrideLor.Client.Network.DanceGroup.DanceGroupMember info)
    {
        // Any sex value other than Male shows the girl icon.
        bool b = (info.m_nSex == (byte)Sex_Type.Male ? true : false);
        this.m_GirlIcon.gameObject.SetActive(!b);
        this.m_BoyIcon.gameObject.SetActive(b);

        this.m_MemberName.text = info.m_strRoleName;
        // Non-VIP members get VIP level 0 for the name color even when their stored VIP level is
        // higher; opaque white is passed along as the second argument.
        ushort nVIPLevel = 0;
        if (info.m_bIsVIP)
        {
            nVIPLevel = info.m_nVIPLevel;
        }
        this.m_MemberName.color = PrideLor.Client.Logic.VIP.VIPData.GetVIPNameColor(nVIPLevel, new Color(1, 1, 1, 1));
        this.m_MemberLevel.text = "Lv " + info.m_nLevel.ToString();
        this.m_Position.text = PrideLor.Client.Logic.DanceGroup.MyDanceGroupData.GetPositionTitle(info.m_nPosition);
        this.m_Contribution.text = info.m_nTotalContibution.ToString();
        // The label text is looked up by a key built from the property number, e.g. property 2
        // reads the tip DanceGroup_MemberProperty_2.
        this.m_LabelMemProperty.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("DanceGroup_MemberProperty_" + info.m_nMemProperty.ToString());

        // Online members show -- as their last online time, while others show how long ago they
        // went offline. All three button sprite states are set in both branches, so hover and
        // press never keep the other state's sprite.
        if (info.m_nState == (byte)PrideLor.Client.Network.DanceGroup.DanceGroupMemberState.OnLine)
        {
            this.m_LastOlTime.text = "--";

            m_Button.target.spriteName = m_OnlineSprite;
            m_Button.normalSprite = m_OnlineSprite;
            m_Button.hoverSprite = m_OnlineSprite;
            m_Button.pressedSprite = m_OnlineSprite;
            m_Color.pressed = m_OnLineColor;
        }
        else
        {
            this.m_LastOlTime.text = this.CountTime((int)info.m_nLastOffLineTime);

            m_Button.target.spriteName = m_OffLineSprite;
            m_Button.normalSprite = m_OffLineSprite;
            m_Button.hoverSprite = m_OffLineSprite;
            m_Button.pressedSprite = m_OffLineSprite;
            m_Color.pressed = m_OffLineColor;
        }

        // The snapshot stores the raw VIP level even for non-VIP members, which matches what
        // OnCellShow compares.
        m_MemberInfo = info;
        m_RoleName = info.m_strRoleName;
        m_PosLev = info.m_nPosition;
        m_Lev = info.m_nLevel;
        m_State = info.m_nState;
        m_PosTitle = PrideLor.Client.Logic.DanceGroup.MyDanceGroupData.GetPositionTitle(info.m_nPosition);
        m_bIsVIP = info.m_bIsVIP;
        m_nVIPLevel = info.m_nVIPLevel;
    }

    /// <summary>
    /// Reduces a duration to one coarse unit: the largest nonzero field among year, month, day,
    /// hour and minute is used, followed by its localized unit label. For example, 0 years, 0
    /// months, 2 days and 5 hours yields "2" plus the day label. Anything under a minute still
    /// reads as 1 minute, so the label never shows zero.
    /// </summary>
    private string CountTime(int times)
    {
        string str = string.Empty;
        PrideLor.Client.Common.GameTime gameTime = new PrideLor.Client.Common.GameTime(times);

        if (gameTime.Year > 0)
        {
            str = gameTime.Year.ToString() + PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("DanceGroup_Year");
        }
        else if (gameTime.Mounth > 0)
        {
            str = gameTime.Mounth.ToString() + PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("DanceGroup_Mounth");
        }
        else if (gameTime.Day > 0)
        {
            str = gameTime.Day.ToString() + PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("DanceGroup_Day");
        }
        else if (gameTime.Hour > 0)
        {
            str = gameTime.Hour.ToString() + PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("DanceGroup_Hour");
        }
        else if (gameTime.Minute > 0)
        {
            str = gameTime.Minute.ToString() + PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("DanceGroup_Minute");
        }
        else
        {
            str = "1" + PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("DanceGroup_Minute");
        }

        return str;
    }

    /// <summary>
    /// attachData keeps the order in which the list attached its objects. Index 0 is the member
    /// control, which receives the row button's messages. Index 1 is the draggable panel, so that
    /// dragging on the row scrolls the list.
    /// </summary>
    private void OnCellCreate(List<object> attachData)
    {
        m_MemberControl = (MyDanceGroupUI_Member)attachData[0];
        this.m_MemberButton.target = this.m_MemberControl.gameObject;

        m_DragContent.draggablePanel = (UIDraggablePanel)attachData[1];

        m_Button = this.gameObject.GetComponent<UIImageButton>();
        m_Color = this.gameObject.GetComponent<UIButtonColor>();
    }

    private void OnCellAdd()
    {
        GlobalFunc.SetFont(this.gameObject);
    }

    /// <summary>
    /// refreshData must be a DanceGroupMember or null; null is ignored, and any other type makes
    /// the cast throw. The row is redrawn when the reference or any compared field differs from the
    /// snapshot, including the position title recomputed for the new position.
    /// </summary>
    private void OnCellShow(object refreshData)
    {
        PrideLor.Client.Network.DanceGroup.DanceGroupMember gtMemberInfo = (PrideLor.Client.Network.DanceGroup.DanceGroupMember)refreshData;
        if (gtMemberInfo != null)
        {
            if (m_MemberInfo != gtMemberInfo
                || !m_RoleName.Equals(gtMemberInfo.m_strRoleName)
                || m_PosLev != gtMemberInfo.m_nPosition
                || m_Lev != gtMemberInfo.m_nLevel
                || m_State != gtMemberInfo.m_nState
                || m_bIsVIP != gtMemberInfo.m_bIsVIP
                || m_nVIPLevel != gtMemberInfo.m_nVIPLevel
                || !m_PosTitle.Equals(PrideLor.Client.Logic.DanceGroup.MyDanceGroupData.GetPositionTitle(gtMemberInfo.m_nPosition))
                || m_Contri != gtMemberInfo.m_nContribution)
            {
                SetMemberInfo(gtMemberInfo);
            }
        }
    }
}
