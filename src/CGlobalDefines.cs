/// <summary>
/// Program-wide constants.
/// </summary>
public class CGlobalDefines
{
    /// <summary>
    /// Activity type values; the same numbers as PrideLor.Client.Network.Activity.ActivityType.
    /// </summary>
    public enum E_ActivityType : byte
    {
        AT_None = (byte)PrideLor.Client.Network.Activity.ActivityType.None,
    }
}
