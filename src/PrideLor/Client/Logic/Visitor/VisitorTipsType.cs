namespace PrideLor.Client.Logic.Visitor
{
    /// <summary>
    /// Why the guest-account bind tip is shown: after login or before a recharge.
    /// </summary>
    public enum VisitorTipsType
    {
        None = 0,
        LoginSuc,
        Recharge,
    }
}
