using System.Collections;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Scene;

/// <summary>
/// What MainLogic hands to the platform: sharing a photo, and the notice that the visitor
/// account was bound to a platform account.
/// </summary>
public partial class MainLogic : NetMonoBehaviour
{
    // Raised when the platform reports the account bound (OnMessageBindUser).
    public static event Callback OnZalmeviaBindSuccess;

    private static void RaiseZalmeviaBindSuccess()
    {
        if (OnZalmeviaBindSuccess != null)
        {
            OnZalmeviaBindSuccess();
        }
    }

    /// <summary>
    /// Stand-in for the platform's share of a photo file with its text to a social platform
    /// (platform and share window given as numbers). No social platform is present here, so
    /// nothing is posted (the log tells the text) and no share reward follows.
    /// </summary>
    public static void SharePhoto(string filePath, string content, string platform, string shareUI)
    {
        Debug.LogWarning("MainLogic SharePhoto: no social platform, " + filePath + " not shared to " + platform + ": " + content);
    }

    /// <summary>
    /// Into the catwalk PK scene with the fight already set in CatWalkBattleData (a replay).
    /// </summary>
    public static IEnumerator SwitchToCatWalk()
    {
        SceneSwitchMgr.TrySwitch(new CatWalkSceneSwitch());
        yield break;
    }
}
