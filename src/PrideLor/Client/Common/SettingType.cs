namespace PrideLor.Client.Common
{
    /// <summary>
    /// The pages of the settings window.
    /// </summary>
    public enum SettingType : byte
    {
        Env = 0,
        Guide = 1,
        Down = 2
    }
}
