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
    /// No camera or gallery: a blank picture stands for what was taken. It is written as the small
    /// and the big picture (roleId_0.jpg, roleId_1.jpg) in the folder, and the callback gets the
    /// picture's name, as the phone's album and camera do.
    /// </summary>
    public static void CaptureTexture(PCallback<string> callback, byte source, uint roleId, string dir)
    {
        System.IO.Directory.CreateDirectory(dir);
        foreach (PrideLor.Client.Common.PhotoType type in new PrideLor.Client.Common.PhotoType[] { PrideLor.Client.Common.PhotoType.Small, PrideLor.Client.Common.PhotoType.Big })
        {
            System.IO.File.WriteAllBytes(dir + roleId + "_" + (byte)type + ".jpg", s_BlankPicture);
        }
        callback(roleId + "_" + (byte)PrideLor.Client.Common.PhotoType.Big);
    }

    /// <summary>
    /// A blank 1x1 picture (PNG).
    /// </summary>
    private static readonly byte[] s_BlankPicture = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg==");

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
