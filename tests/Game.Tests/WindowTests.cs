/*
 * Checks how UIMgr manages windows, using the mail writer window's flag. Showing a window passes
 * its data in, showing it again reuses the same window, hiding keeps the window, and closing
 * destroys it and ends its net observer. The class also checks that tip text gets its arguments
 * filled in and that the yes/no box runs only the callback that was clicked. xUnit creates a new
 * instance for each test, so the constructor and Dispose reset EngineLoop and destroy all windows
 * around every test.
 */
using System;
using System.IO;
using System.Reflection;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Mail;
using PrideLor.Client.Logic.Tips;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class WindowTests : IDisposable
{
    public WindowTests()
    {
        // Clears state left by other test classes so each test starts with no windows.
        EngineLoop.Reset();
        UIMgr.DestoryAllUI();
    }

    public void Dispose()
    {
        // Tears down windows and the frame loop so the next test class starts empty.
        UIMgr.DestoryAllUI();
        EngineLoop.Reset();
    }

    /// <summary>
    /// Reads a field of any visibility by reflection. A wrong name makes GetField return null, and
    /// the call then throws.
    /// </summary>
    private static object Field(object o, string name)
    {
        return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
    }

    [Fact]
    public void ShowOpensTheWindowOfTheFlagWithTheData()
    {
        MailWriterParam param = new MailWriterParam();
        param.m_RoleId = 7;
        UIMgr.ShowUISync(UIFlag.ui_mailwriter, param);

        UIWnd wnd = UIMgr.GetUIWnd(UIFlag.ui_mailwriter);
        Assert.IsType<WriteMail>(wnd);
        Assert.True(UIMgr.IsUIShowing(UIFlag.ui_mailwriter));
        // The window keeps the same parameter object that was passed to ShowUISync.
        Assert.Same(param, Field(wnd, "m_Param"));
    }

    [Fact]
    public void ShowingAgainRefreshesTheSameWindow()
    {
        UIMgr.ShowUISync(UIFlag.ui_mailwriter, new MailWriterParam());
        UIWnd first = UIMgr.GetUIWnd(UIFlag.ui_mailwriter);
        // A second show with new data refreshes the existing window instead of creating another,
        // so only one WriteMail exists.
        UIMgr.ShowUISync(UIFlag.ui_mailwriter, new MailWriterParam());
        Assert.Same(first, UIMgr.GetUIWnd(UIFlag.ui_mailwriter));
        Assert.Single(UnityEngine.Object.FindObjectsOfType<WriteMail>());
    }

    [Fact]
    public void HideAndCloseTakeTheWindowOffShowing()
    {
        UIMgr.ShowUISync(UIFlag.ui_mailwriter, null);
        // Hiding only takes the window off showing and keeps it, whereas CloseUI below also
        // removes it from UIMgr.
        UIMgr.HideUI(UIFlag.ui_mailwriter);
        Assert.False(UIMgr.IsUIShowing(UIFlag.ui_mailwriter));
        Assert.NotNull(UIMgr.GetUIWnd(UIFlag.ui_mailwriter));

        UIMgr.ShowUISync(UIFlag.ui_mailwriter, null);
        Assert.True(UIMgr.IsUIShowing(UIFlag.ui_mailwriter));
        UIMgr.CloseUI(UIMgr.GetUIWnd(UIFlag.ui_mailwriter));
        Assert.False(UIMgr.IsUIShowing(UIFlag.ui_mailwriter));
        Assert.Null(UIMgr.GetUIWnd(UIFlag.ui_mailwriter));
    }

    [Fact]
    public void ClosingAWindowEndsItsNetObserver()
    {
        UIMgr.ShowUISync(UIFlag.ui_mailwriter, null);
        UIWnd wnd = UIMgr.GetUIWnd(UIFlag.ui_mailwriter);
        EngineLoop.RunFrame();
        PrideLor.Client.Network.NetMsgObserver observer = wnd.NetObserver;
        int received = 0;
        observer.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_SYSTEM_Connect, msg => received++);
        PrideLor.Client.Network.NetMsgObserver.Dispatch(new PrideLor.Client.Network.Login.GAMEMSG_SYSTEM_connect());
        Assert.Equal(1, received);

        UIMgr.CloseUI(wnd);
        // After the close and a frame, a new dispatch no longer reaches the processor, so the
        // count stays at 1 and NetObserver is null.
        EngineLoop.RunFrame();
        PrideLor.Client.Network.NetMsgObserver.Dispatch(new PrideLor.Client.Network.Login.GAMEMSG_SYSTEM_connect());
        Assert.Equal(1, received);
        Assert.Null(wnd.NetObserver);
    }

    [Fact]
    public void TipArgumentsAreFilledIn()
    {
        // The extra arguments fill the tip's placeholders: the result contains "Ann" and no
        // unreplaced "{1}".
        string text = SystemTips.GetTipsContent("DanceGroup_EnterGroup", string.Empty, "Ann");
        Assert.Contains("Ann", text);
        Assert.DoesNotContain("{1}", text);
        // A known key yields its tip text, not the key itself.
        Assert.NotEqual("DanceGroup_EnterGroup", SystemTips.GetTipsContent("DanceGroup_EnterGroup"));
    }

    [Fact]
    public void YesNoBoxCallsYesOnlyOnYes()
    {
        // The box component sits on a placeholder object, and clicks are simulated by SendMessage
        // with the handler names.
        GameObject go = EngineLoop.CreatePlaceholder("TipsBox");
        TipsBoxControl box = go.AddComponent<TipsBoxControl>();
        int yes = 0;
        int no = 0;

        TipsBoxMgr.ShowYesNoTipsBox("sure?", delegate { yes++; }, delegate { no++; });
        box.SendMessage("OnClickNo");
        Assert.Equal(0, yes);
        Assert.Equal(1, no);

        // Each show arms a new pair of callbacks, and a click runs only the matching one, so the
        // counts end at one yes and one no.
        TipsBoxMgr.ShowYesNoTipsBox("sure?", delegate { yes++; }, delegate { no++; });
        box.SendMessage("OnClickYes");
        Assert.Equal(1, yes);
        Assert.Equal(1, no);
        UnityEngine.Object.Destroy(go);
    }
}
