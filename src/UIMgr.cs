using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.Room;
using UnityEngine;

/// <summary>
/// Opens, hides and closes the windows named by UIFlag. A flag's window is the UIWnd subclass
/// whose UIID returns it; its prefab (named after the flag) is loaded through UIWndLoader and one
/// copy is kept per flag. Hidden windows stay cached until closed or destroyed.
/// </summary>
public static class UIMgr
{
    private static Dictionary<UIFlag, Type> s_WndTypes = null;
    private static Dictionary<UIFlag, UIWnd> s_Wnds = new Dictionary<UIFlag, UIWnd>();
    private static HashSet<UIFlag> s_Caching = new HashSet<UIFlag>();
    private static UIFlag s_MainUI = UIFlag.none;

    public static UIFlag MainUI
    {
        get { return s_MainUI; }
    }

    /// <summary>
    /// Flag -> window class, read once from the UIID of every UIWnd subclass.
    /// </summary>
    private static Dictionary<UIFlag, Type> WndTypes
    {
        get
        {
            if (s_WndTypes == null)
            {
                s_WndTypes = new Dictionary<UIFlag, Type>();
                Type[] types;
                try
                {
                    types = typeof(UIWnd).Assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }
                foreach (Type t in types)
                {
                    if (t == null || t.IsAbstract || t.ContainsGenericParameters || !typeof(UIWnd).IsAssignableFrom(t))
                    {
                        continue;
                    }
                    UIWnd probe = (UIWnd)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
                    UIFlag flag = probe.UIID;
                    if (flag != UIFlag.none && !s_WndTypes.ContainsKey(flag))
                    {
                        s_WndTypes.Add(flag, t);
                    }
                }
            }
            return s_WndTypes;
        }
    }

    /// <summary>
    /// The class whose UIID is the flag, else the window class that the flag's prefab holds.
    /// </summary>
    public static Type GetWndType(UIFlag flag)
    {
        Type t;
        if (!WndTypes.TryGetValue(flag, out t) && flag != UIFlag.none)
        {
            GameObject prefab = UIWndLoader.GetWnd(flag.ToString());
            UIWnd[] held = prefab != null ? prefab.GetComponents<UIWnd>() : new UIWnd[0];
            t = held.Length > 0 ? held[0].GetType() : null;
            WndTypes[flag] = t;
        }
        return t;
    }

    #region show
    public static void ShowUISync(UIFlag showID)
    {
        ShowUISync(showID, UIFlag.none, null, UIFlag.none);
    }

    public static void ShowUISync(UIFlag showID, object exData)
    {
        ShowUISync(showID, UIFlag.none, exData, UIFlag.none);
    }

    /// <summary>
    /// Hides hideID and shows showID; closing showID later shows hideID again.
    /// </summary>
    public static void ShowUISync(UIFlag showID, object exData, UIFlag hideID)
    {
        ShowUISync(showID, hideID, exData, hideID);
    }

    public static void ShowUISync(UIFlag showID, UIFlag preID, object exData)
    {
        ShowUISync(showID, preID, exData, UIFlag.none);
    }

    public static void ShowUISync(UIFlag showID, UIFlag preID, UIFlag hideID)
    {
        ShowUISync(showID, preID, null, hideID);
    }

    /// <summary>
    /// Hides hideID, then shows showID with exData and remembers preID as the window to go back to
    /// when it closes. A window already showing is refreshed instead of shown again.
    /// </summary>
    public static void ShowUISync(UIFlag showID, UIFlag preID, object exData, UIFlag hideID)
    {
        if (hideID != UIFlag.none && hideID != showID)
        {
            HideUI(hideID);
        }
        UIWnd wnd = GetOrCreateWnd(showID);
        if (wnd == null)
        {
            return;
        }
        if (preID != UIFlag.none && preID != showID)
        {
            wnd.PreWndID = preID;
        }
        if (wnd.gameObject.activeSelf)
        {
            wnd.OnRefreshWnd();
            return;
        }
        wnd.ReadyShow = false;
        wnd.gameObject.SetActive(true);
        wnd.OnShowWnd(new WndData(exData));
    }

    public static IEnumerator ShowUIAsync(UIFlag showID)
    {
        return ShowUIAsync(showID, UIFlag.none, null, UIFlag.none);
    }

    public static IEnumerator ShowUIAsync(UIFlag showID, object exData)
    {
        return ShowUIAsync(showID, UIFlag.none, exData, UIFlag.none);
    }

    public static IEnumerator ShowUIAsync(UIFlag showID, object exData, UIFlag hideID)
    {
        return ShowUIAsync(showID, hideID, exData, hideID);
    }

    /// <summary>
    /// As ShowUISync, with the window's prefab loaded first; IsUICaching is true meanwhile.
    /// </summary>
    public static IEnumerator ShowUIAsync(UIFlag showID, UIFlag preID, object exData, UIFlag hideID)
    {
        IEnumerator itor = PrepareUIAsync(showID);
        while (itor.MoveNext())
        {
            yield return null;
        }
        ShowUISync(showID, preID, exData, hideID);
        yield return null;
    }

    /// <summary>
    /// Loads the window of showID, hidden, without showing it.
    /// </summary>
    public static IEnumerator PrepareUIAsync(UIFlag showID)
    {
        if (!s_Wnds.ContainsKey(showID) && GetWndType(showID) != null)
        {
            s_Caching.Add(showID);
            IEnumerator itor = UIWndLoader.LoadWndAsync(showID.ToString());
            while (itor.MoveNext())
            {
                yield return null;
            }
            s_Caching.Remove(showID);
            UIWnd wnd = GetOrCreateWnd(showID);
            if (wnd != null && wnd.gameObject.activeSelf)
            {
                wnd.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Hides every window showing, then shows showID.
    /// </summary>
    public static IEnumerator SwitchUIAsync(UIFlag showID, object exData)
    {
        IEnumerator itor = PrepareUIAsync(showID);
        while (itor.MoveNext())
        {
            yield return null;
        }
        foreach (UIWnd wnd in new List<UIWnd>(s_Wnds.Values))
        {
            if (wnd != null && wnd.UIID != showID && wnd.gameObject.activeSelf)
            {
                HideWnd(wnd);
            }
        }
        ShowUISync(showID, exData);
        yield return null;
    }
    #endregion

    #region hide / close
    public static void HideUI(UIFlag hideID)
    {
        UIWnd wnd = GetUIWnd(hideID);
        if (wnd != null)
        {
            HideWnd(wnd);
        }
    }

    public static void HideUI(UIWnd wnd)
    {
        if (wnd != null)
        {
            HideWnd(wnd);
        }
    }

    /// <summary>
    /// Hides and destroys the window, then shows the window it came from (PreWndID), or the main
    /// window when nothing else is showing.
    /// </summary>
    public static void CloseUI(UIWnd wnd)
    {
        if (wnd == null)
        {
            return;
        }
        UIFlag flag = wnd.UIID;
        UIFlag preID = wnd.PreWndID;
        DestroyWnd(wnd);

        if (preID != UIFlag.none && preID != flag)
        {
            ShowUISync(preID);
        }
        else if (s_MainUI != UIFlag.none && s_MainUI != flag && !IsAnyUIShowing())
        {
            ShowUISync(s_MainUI);
        }
    }

    public static IEnumerator CloseUIAsync(UIWnd wnd)
    {
        CloseUI(wnd);
        yield return null;
    }

    public static void DestoryAllUI()
    {
        foreach (UIWnd wnd in new List<UIWnd>(s_Wnds.Values))
        {
            DestroyWnd(wnd);
        }
        s_Wnds.Clear();
        s_Caching.Clear();
    }

    public static IEnumerator DestoryAllUIAsync()
    {
        DestoryAllUI();
        yield return null;
    }

    private static void HideWnd(UIWnd wnd)
    {
        if (wnd.gameObject.activeSelf)
        {
            wnd.OnHideWnd();
            wnd.NotifyHideWnd();
            wnd.gameObject.SetActive(false);
        }
    }

    private static void DestroyWnd(UIWnd wnd)
    {
        if (wnd == null)
        {
            return;
        }
        UIFlag flag = wnd.UIID;
        UIWnd kept;
        if (s_Wnds.TryGetValue(flag, out kept) && kept == wnd)
        {
            s_Wnds.Remove(flag);
        }
        HideWnd(wnd);
        UnityEngine.Object.Destroy(wnd.gameObject);
    }
    #endregion

    #region query
    public static bool IsUIShowing(UIFlag flag)
    {
        UIWnd wnd = GetUIWnd(flag);
        return wnd != null && wnd.gameObject.activeSelf;
    }

    /// <summary>
    /// True while the window of flag is being loaded to be shown.
    /// </summary>
    public static bool IsUICaching(UIFlag flag)
    {
        return s_Caching.Contains(flag);
    }

    public static UIWnd GetUIWnd(UIFlag flag)
    {
        UIWnd wnd;
        if (s_Wnds.TryGetValue(flag, out wnd))
        {
            if (wnd == null)
            {
                // Destroyed from outside UIMgr (e.g. with its scene).
                s_Wnds.Remove(flag);
                return null;
            }
        }
        return wnd;
    }

    private static bool IsAnyUIShowing()
    {
        foreach (UIWnd wnd in s_Wnds.Values)
        {
            if (wnd != null && wnd.gameObject.activeSelf)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The scene's own window, shown when a window closes with nothing to go back to.
    /// </summary>
    public static void SetMainUI(UIFlag flag)
    {
        s_MainUI = flag;
    }
    #endregion

    #region match / guide
    /// <summary>
    /// Opens the match window of the room's song mode with the stage read from stageInfo.
    /// </summary>
    public static IEnumerator LoadMatch(byte[] stageInfo)
    {
        UIFlag flag = GetMatchFlag(RoomData.PlaySongMode);
        IEnumerator itor = PrepareUIAsync(flag);
        while (itor.MoveNext())
        {
            yield return null;
        }
        UIWnd wnd = GetUIWnd(flag);
        if (wnd != null && stageInfo != null)
        {
            CMatchBase[] matches = wnd.GetComponentsInChildren<CMatchBase>(true);
            if (matches.Length > 0 && matches[0].StageInfo != null)
            {
                matches[0].StageInfo.LoadStageInfo(stageInfo);
            }
        }
        itor = ShowUIAsync(flag, stageInfo);
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    /// <summary>
    /// The match resources ship with the client; nothing is fetched.
    /// </summary>
    public static IEnumerator DownLoadMatch()
    {
        yield return null;
    }

    public static IEnumerator LoadGuide(ModeGuideBase modeGuide, object exData)
    {
        if (modeGuide != null)
        {
            IEnumerator itor = ShowUIAsync(modeGuide.GuideUIFlag(), exData);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }

    /// <summary>
    /// Closes the fitting windows (mall, bag), whose hiding puts the main player's own clothes back.
    /// </summary>
    public static IEnumerator RevertCloth()
    {
        HideUI(UIFlag.ui_mall);
        HideUI(UIFlag.ui_itembag);
        yield return null;
    }

    public static UIFlag GetMatchFlag(SongMode mode)
    {
        switch (mode)
        {
            case SongMode.Taiko:
                return UIFlag.ui_taigu;
            case SongMode.Tradition:
                return UIFlag.ui_tranditional;
            case SongMode.Osu:
                return UIFlag.ui_osu;
            case SongMode.Rhythm:
                return UIFlag.ui_rhythm;
            case SongMode.HeartBeat:
                return UIFlag.ui_heartbeat;
            case SongMode.Audition:
                return UIFlag.ui_audition;
            case SongMode.Rainbow:
                return UIFlag.ui_rainbow;
            case SongMode.SuperOsu:
                return UIFlag.ui_superosu;
        }
        return UIFlag.none;
    }
    #endregion

    private static UIWnd GetOrCreateWnd(UIFlag flag)
    {
        UIWnd wnd = GetUIWnd(flag);
        if (wnd != null)
        {
            return wnd;
        }
        Type t = GetWndType(flag);
        if (t == null)
        {
            Debug.LogError("UIMgr: no window class for " + flag);
            return null;
        }
        GameObject prefab = UIWndLoader.GetWnd(flag.ToString());
        GameObject go = prefab != null ? (GameObject)UnityEngine.Object.Instantiate(prefab) : new GameObject();
        go.name = flag.ToString();
        wnd = go.GetComponent(t) as UIWnd;
        if (wnd == null)
        {
            wnd = go.AddComponent(t) as UIWnd;
        }
        wnd.m_OpenedAs = flag;
        // A new window waits hidden until ShowUISync shows it with its data.
        go.SetActive(false);
        s_Wnds[flag] = wnd;
        return wnd;
    }
}
