/*
 * Handles clicks in the ordinary member list. Clicking another member copies that member into a
 * FriendInfo and opens the friend option list, with options chosen by friend and blacklist status.
 */
using UnityEngine;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Logic;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Logic.Friend;

public class MyDanceGroupUI_Member : MonoBehaviour
{
    [SerializeField]
    private MyDanceGroupUI_MemberList   m_MemberList;
    [SerializeField]
    private FriendUI_OptionList     m_OptionList;

    public void InitMemberList()
    {
        m_MemberList.InitMemberList();
        m_OptionList.HideObject();
    }

    private void OnClickMemberItem(GameObject go)
    {
        if (go != null)
        {
            MyDanceGroupUI_MemberItem item = go.GetComponent<MyDanceGroupUI_MemberItem>();
            // The main player's own row opens nothing.
            if (item != null && !CommonLogicData.IsMainPlayer(item.m_MemberInfo.m_nRoleId))
            {
                FriendInfo info = new FriendInfo();
                info.m_nRoleID = item.m_MemberInfo.m_nRoleId;
                info.m_strRoleName = item.m_MemberInfo.m_strRoleName;
                info.m_nSex = item.m_MemberInfo.m_nSex;
                info.m_bIsVIP = item.m_MemberInfo.m_bIsVIP;
                info.m_nVIPLevel = item.m_MemberInfo.m_nVIPLevel;
                m_OptionList.m_CurSelFriend = info;
                // Friend status is checked first, so a role in both lists gets the friend options.
                // Friends lose Add, blacklisted roles lose Private and Forbid, and everyone else
                // gets all four options.
                if (FriendData.IsInFriendList(item.m_MemberInfo.m_nRoleId))
                {
                    m_OptionList.Show(new OptionType[] { OptionType.Scan, OptionType.Private, OptionType.Forbid}, item.transform);
                }
                else if (FriendData.IsInBlackList(item.m_MemberInfo.m_nRoleId))
                {
                    m_OptionList.Show(new OptionType[] { OptionType.Scan, OptionType.Add }, item.transform);
                }
                else
                {
                    m_OptionList.Show(new OptionType[] { OptionType.Scan, OptionType.Private, OptionType.Add, OptionType.Forbid }, item.transform);    
                }
            }
        }
    }
}
