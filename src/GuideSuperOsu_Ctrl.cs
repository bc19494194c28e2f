/*
 * Shows the StarOsu guide window. On show it keeps the GuideSwitchInfo from the window data and
 * broadcasts QuestFunction with 29, and closing returns to the world scene carrying that info.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Network.SystemSetting;
using UnityEngine;

//////////////////////////////////////////////////////////////////////////
/// StarOsu
//////////////////////////////////////////////////////////////////////////
public class GuideSuperOsu_Ctrl : UIWnd
{
    private GuideSwitchInfo m_SecondFlagData;
    public override UIFlag UIID
    {
        get
        {
            return UIFlag.ui_guidesuperosu;
        }
    }

    public override void OnShowWnd(WndData wndData)
    {
        if (wndData != null)
        {
            // Null when ExData is not a GuideSwitchInfo; it is passed to the world unchanged.
            m_SecondFlagData = wndData.ExData as GuideSwitchInfo;
        }

        // DONT_REQUIRE_LISTENER lets the broadcast go out with no listener registered.
        Messenger<uint>.Broadcast("QuestFunction", 29, MessengerMode.DONT_REQUIRE_LISTENER);
        base.OnShowWnd(wndData);
    }

    private void OnClickClose()
    {
        BackToWorldData backToWorldData = new BackToWorldData();
        backToWorldData.m_SecondFlagToWorld = m_SecondFlagData;
        SceneSwitchMgr.TrySwitch(new WorldSceneSwitch(UIFlag.ui_world, backToWorldData));
    }
}
