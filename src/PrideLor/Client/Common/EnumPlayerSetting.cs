namespace PrideLor.Client.Common
{
    /// <summary>
    /// Keys of PlayerSetting.m_SomePlayerSetting (the options the server keeps per player, same
    /// numbers as GameSettingType).
    /// </summary>
    public enum EnumPlayerSetting : byte
    {
        ShowLBSIcon = 2
    }
}
