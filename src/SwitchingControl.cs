using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;

/// <summary>
/// The switching (loading) screen shown while a scene or the login changes. Work attached with
/// AttachWaitEnd runs when the screen is hidden, or at once when no switch is going on.
/// </summary>
public class SwitchingControl
{
    private static bool s_bSwitching = false;
    private static bool s_bShowProgress = false;
    private static int s_nPercent = 0;
    private static List<Callback> s_WaitEnd = new List<Callback>();

    public static bool IsSwitching
    {
        get { return s_bSwitching; }
    }

    public static bool IsShowProgress
    {
        get { return s_bShowProgress; }
    }

    /// <summary>
    /// The progress the screen shows, 0 to 100.
    /// </summary>
    public static int Percent
    {
        get { return s_nPercent; }
    }

    /// <summary>
    /// Shows the screen and moves its progress up to nPercentCount (at most 100), a step a frame.
    /// </summary>
    public static IEnumerator ShowSwitching(bool isShowProgress, int nPercentCount)
    {
        if (!s_bSwitching)
        {
            s_bSwitching = true;
            s_nPercent = 0;
        }
        s_bShowProgress = isShowProgress;
        int target = nPercentCount > 100 ? 100 : nPercentCount;
        while (s_bSwitching && s_nPercent < target)
        {
            s_nPercent = s_nPercent + 10 < target ? s_nPercent + 10 : target;
            yield return null;
        }
    }

    public static void HideSwitching()
    {
        s_bSwitching = false;
        s_nPercent = 0;
        List<Callback> waitEnd = new List<Callback>(s_WaitEnd);
        s_WaitEnd.Clear();
        foreach (Callback cb in waitEnd)
        {
            cb();
        }
    }

    public static void AttachWaitEnd(Callback cb)
    {
        if (cb == null)
        {
            return;
        }
        if (s_bSwitching)
        {
            s_WaitEnd.Add(cb);
        }
        else
        {
            cb();
        }
    }
}
