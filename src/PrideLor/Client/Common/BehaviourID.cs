namespace PrideLor.Client.Common
{
    /// <summary>
    /// What a scene device does with the player who uses it.
    /// </summary>
    public enum BehaviourID : byte
    {
        None = 0,
        PlayerDanceOnDevice = 1,
        PlayerOneShotAnimation = 2,
        PlayerExpressLoveOnDevice = 3,
        PlayerMoveAndAnimation = 4,
        PlayerTimeEgg = 5,
    }
}
