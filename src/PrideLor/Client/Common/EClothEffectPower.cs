namespace PrideLor.Client.Common
{
    /// <summary>
    /// Powers a cloth effect suit can grant; the values are the power IDs the server lists in
    /// PlayerClothEffectSuit.
    /// </summary>
    public enum EClothEffectPower : byte
    {
        None = 0,
        CreateRoom = 1,
    }
}
