using UnityEngine;

/// <summary>
/// Values the player side keeps on the device, through PlayerPrefs.
/// </summary>
public class PValueLogic
{
    private const string KEY_ACCEPT_AGREEMENT = "AcceptAgreement";

    /// <summary>
    /// Whether the user agreement was accepted on this device.
    /// </summary>
    public static bool AcceptArgeement
    {
        get { return PlayerPrefs.GetInt(KEY_ACCEPT_AGREEMENT, 0) != 0; }
        set
        {
            PlayerPrefs.SetInt(KEY_ACCEPT_AGREEMENT, value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }
}
