/*
 * Shows the player's position title and ticks one checkbox for each authority the player holds,
 * read from MyDanceGroupData when InitMyAuthority is called.
 */
using UnityEngine;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Common;

public class MyDanceGroupUI_Manage_MyAuthority : MonoBehaviour
{
    [SerializeField]
    private UILabel                 m_MyPos;
    [SerializeField]
    private UICheckboxExtern        m_CbChangeInfo;
    [SerializeField]
    private UICheckboxExtern        m_CbMemberCrol;
    [SerializeField]
    private UICheckboxExtern        m_CbApplication;
    [SerializeField]
    private UICheckboxExtern        m_CbBriefing;
    [SerializeField]
    private UICheckboxExtern        m_CbUpgradeGroup;

    public void InitMyAuthority()
    {
        m_MyPos.text = MyDanceGroupData.GetPositionTitle(MyDanceGroupData.m_MyPosition);
        // Each of the five checkboxes is set straight from HasPower; the checkboxes only reflect
        // state, and nothing here writes back.
        m_CbChangeInfo.CheckedInstantly = MyDanceGroupData.HasPower(AuthorityType.Auth_ChangeInfo);
        m_CbMemberCrol.CheckedInstantly = MyDanceGroupData.HasPower(AuthorityType.Auth_MemberControl);
        m_CbApplication.CheckedInstantly = MyDanceGroupData.HasPower(AuthorityType.Auth_Application);
        m_CbBriefing.CheckedInstantly = MyDanceGroupData.HasPower(AuthorityType.Auth_Briefing);
        m_CbUpgradeGroup.CheckedInstantly = MyDanceGroupData.HasPower(AuthorityType.Auth_Upgrade);
    }
}
