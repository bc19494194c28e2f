namespace PrideLor.Client.Common
{
    /// <summary>
    /// The control panel shown while a scene device is in use.
    /// </summary>
    public enum BehaviourUIType
    {
        None = 0,
        OnDeviceUI = 1,
        OneShotAniUI = 2,
    }
}
