using PrideLor.Client.Common;

/// <summary>
/// Account kinds as the platform reports them (ThirdData.CurUserType). A test account is the guest
/// (visitor) account: it cannot pay and is offered the visitor tips instead.
/// </summary>
public static class EnumUserType
{
    public const int TEST = (int)UserType.VisitorUser;
}
