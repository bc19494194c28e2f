/*
 * Shows one pending join application in the dance group's management list and passes its checkbox
 * and button on to the parent application panel. The list calls AttachData once to link the parent
 * panel, then calls RefreshData with each data record. RefreshData redraws the labels through
 * SetMemberInfo only when the record object has changed, and it registers the item with the parent
 * on every call. The parent reads RoleID and IsChecked back and can set the checkbox through
 * SetItemState.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using static PrideLor.Client.Logic.CommonLogic;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Network.DanceGroup;

public class MyDanceGroupUI_Manage_ApplyItem : DragpanelItem
{
    /// <summary>
    /// 女生图片
    /// </summary>
    [SerializeField]
    UISprite m_GirlIcon;

    /// <summary>
    /// 男生图片
    /// </summary>
    [SerializeField]
    UISprite m_BoyIcon;

    /// <summary>
    /// 玩家名称
    /// </summary>
    [SerializeField]
    UILabel m_MemberName;

    /// <summary>
    /// 玩家等级
    /// </summary>
    [SerializeField]
    UILabel m_MemberLevel;

    /// <summary>
    /// 申请加入时间
    /// </summary>
    [SerializeField]
    UILabel m_ApplyTime;

    /// <summary>
    /// 选择框
    /// </summary>
    [SerializeField]
    UICheckboxExtern m_CheckBox;

    /// <summary>
    /// 查看玩家信息按钮
    /// </summary>
    [SerializeField]
    UIButtonMessage m_MemberButton;

    /// <summary>
    /// 上级控件
    /// </summary>
    MyDanceGroupUI_Manage_Application m_MemberControl;

    /// <summary>
    /// Reads from m_ApplyInfo, so it is only valid after RefreshData has set a record.
    /// </summary>
    public uint RoleID
    {
        get { return m_ApplyInfo.m_nRoleID; }
    }

    public bool IsChecked
    {
        get { return m_CheckBox.isChecked; }
    }

    /// <summary>
    /// The last record shown. RefreshData compares it by reference to skip redrawing the same
    /// record.
    /// </summary>
    public ApplyMemberInfo m_ApplyInfo;

    #region Unity方法
    void Start()
    {
        GlobalFunc.SetFont(gameObject);
    }
    #endregion

    public void SetItemState(bool isChecked)
    {
        m_CheckBox.CheckedInstantly = isChecked;
    }

    void SetMemberInfo(ApplyMemberInfo info)
    {
        // The flag is true when the sex equals Sex_Type.Male. So the boy icon shows for Male and
        // the girl icon shows for any other value.
        bool isGirl = (info.m_nSex == (byte)Sex_Type.Male) ? true : false;
        m_GirlIcon.gameObject.SetActive(!isGirl);
        m_BoyIcon.gameObject.SetActive(isGirl);

        m_MemberName.text = info.m_strRoleName;
        // Non-VIP members get level 0 for the name colour, even if m_nVIPLevel holds a value.
        ushort vipLev = 0;
        if (info.m_bIsVIP)
        {
            vipLev = info.m_nVIPLevel;
        }
        m_MemberName.color = VIPData.GetVIPNameColor(vipLev);
        m_MemberLevel.text = "Lv " + info.m_nLevel.ToString();
        m_ApplyTime.text = CountTime((int)info.m_nExpiredTime);
        m_ApplyInfo = info;
    }

    /// <summary>
    /// 根据剩余时间，计算出天、小时、分钟数
    /// </summary>
    /// <param name="times"></param>
    /// <returns></returns>
    string CountTime(int times)
    {
        // Days, hours and minutes are each added with their localized suffix only when above zero.
        // When all three are zero, the label is empty.
        string actValue = string.Empty;
        GameTime time = new GameTime(times);
        if (time.Day > 0)
        {
            actValue += time.Day.ToString() + PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("ItemBag_Day");
        }
        if (time.Hour > 0)
        {
            actValue += time.Hour.ToString() + PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("ItemBag_Hour");
        }
        if (time.Minute > 0)
        {
            actValue += time.Minute.ToString() + PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("ItemBag_Minute");
        }

        return actValue;
    }

    #region DragPanelItem
    /// <summary>
    /// 控件赋值
    /// </summary>
    /// <param name="attachData"></param>
    public void AttachData(List<object> attachData)
    {
        // The first attached element is expected to be the parent application panel. Every later
        // use of m_MemberControl depends on it.
        m_MemberControl = attachData[0] as MyDanceGroupUI_Manage_Application;
        // Sends the view-info button's message to the parent panel instead of to this item.
        m_MemberButton.target = m_MemberControl.gameObject;

        m_HasInit = true;
    }

    /// <summary>
    /// 刷新数据
    /// </summary>
    /// <param name="refreshData"></param>
    public void RefreshData(object refreshData)
    {
        ApplyMemberInfo info = (ApplyMemberInfo)refreshData;
        if (info != null)
        {
            // This is a reference comparison. The same record object is not redrawn, but the item
            // still registers with the parent below.
            if (m_ApplyInfo != info)
            {
                SetMemberInfo(info);
            }
            // Runs on every refresh with a non-null record, even an unchanged one, and needs
            // AttachData to have run first.
            m_MemberControl.AddApplyItem(this);
        }
    }
    #endregion

    #region Event
    void OnCheckClickEvent(bool isMarking)
    {
        // The mark is keyed by the applicant's role id, not by this list item.
        m_MemberControl.SetItemMark(m_ApplyInfo.m_nRoleID, isMarking);
    }
    #endregion
}
