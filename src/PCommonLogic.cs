using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stand-in for the phone platform's bridge (sign-in, payment, sharing, toasts, device folders).
/// There is no platform here: the platform is "Internal" (the project's own account login),
/// platform messages do nothing, payment never completes, and logging out answers at once.
/// </summary>
public class PCommonLogic
{
    private static string s_Clipboard = string.Empty;
    private static List<PCallback<string>> s_MessageCallbacks = new List<PCallback<string>>();

    public static Platform_Type PlatformID
    {
        get { return Platform_Type.Internal; }
    }

    public static string GetStorageDir()
    {
        return Application.persistentDataPath + "/";
    }

    public static string GetAndroidSDCardDir()
    {
        return Application.persistentDataPath + "/";
    }

    public static void ShowToast(string text)
    {
        Debug.Log("Toast: " + text);
    }

    public static void CallPlatformMethod(string method, params string[] args)
    {
        Debug.Log("No platform for " + method);
    }

    public static void SendPlatformMessage(PEventMessage message)
    {
    }

    /// <summary>
    /// No platform session to close: the callback runs at once.
    /// </summary>
    public static void SendLoginOutMessage(PCallback callback)
    {
        if (callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// No platform sign-in: the callback is never called; the own account login is the way in.
    /// </summary>
    public static void SendLoginMessage(PCallback<string> callback)
    {
        Debug.Log("Not signed in through a platform.");
    }

    /// <summary>
    /// Payment through the platform: there is no payment platform, so the payment ends as one the
    /// player did not complete: nothing is paid, the server is told of nothing, and the platform's
    /// notice (a toast) says so.
    /// </summary>
    public static void SendPaymentMessage()
    {
        ShowToast("Not paid.");
    }

    public static void SendUserCenterMessage()
    {
    }

    public static void SendEnterWorldMessage()
    {
    }

    public static void SendExitWorldMessage()
    {
    }

    public static void SendAntiAddictionMessage()
    {
    }

    public static void RegisterMessageCallback(PCallback<string> callback)
    {
        if (callback != null && !s_MessageCallbacks.Contains(callback))
        {
            s_MessageCallbacks.Add(callback);
        }
    }

    public static void ClearUnusedView()
    {
    }

    /// <summary>
    /// No camera or gallery: nothing is captured and the callback is not called.
    /// </summary>
    public static void CaptureTexture(PCallback<string> callback, byte source, uint roleId, string dir)
    {
    }

    public static void ShowBirtydaySet(PCallback<string> day, PCallback<string> month, PCallback<string> year)
    {
    }

    public static void ChangeBirthdaySet(PCallback<string> day, PCallback<string> month, PCallback<string> year, string date)
    {
    }

    public static void CopyContentToClipboard(string content)
    {
        s_Clipboard = content;
    }
}
