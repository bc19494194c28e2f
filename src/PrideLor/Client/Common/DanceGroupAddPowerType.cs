namespace PrideLor.Client.Common
{
    /// <summary>
    /// The ways to add power to the dance group activity star; the result's type bumps the
    /// matching use counter (1 normal, 2 money, 3 M coins).
    /// </summary>
    public enum DanceGroupAddPowerType : ushort
    {
        Normal = 1,
        Money = 2,
        MCoin = 3
    }
}
