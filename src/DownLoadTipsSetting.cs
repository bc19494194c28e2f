/// <summary>
/// PlayerSetting.AutoDownLoadNetWorkSetting: 0 downloads freely only on Wifi (other networks ask
/// first), 1 downloads on any network.
/// </summary>
public enum DownLoadTipsSetting : byte
{
    OnlyWifi = 0,
    AllNetWorkType = 1
}
