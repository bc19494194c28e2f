using PrideLor.Client.Common;

/// <summary>
/// The kind of account a login came from (ThirdData.CurUserType).
/// </summary>
public static class LoginUserType
{
    public const int Visitor = (int)UserType.VisitorUser;
}
