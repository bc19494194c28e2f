namespace PrideLor.Client.Common
{
    /// <summary>
    /// Dance group rights: the Auth_ groups shown in the management screen and the AT_ single rights.
    /// </summary>
    public enum AuthorityType : byte
    {
        Auth_None = 0,
        Auth_Application,
        Auth_MemberControl,
        Auth_ChangeInfo,
        Auth_Briefing,
        Auth_Upgrade,
        AT_ChangeGroupName,
        AT_ChangeGroupWord,
        AT_ChangeAnnounce,
        AT_AssignLeader,
        AT_AssignOperator,
        AT_AssignJuniorMan,
        AT_FireMember,
        AT_FireViceLeader
    }
}
