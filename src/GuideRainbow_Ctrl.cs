/*
 * Tutorial window that records the switch info passed in when it opens, broadcasts a quest
 * function event, and on close returns to the world scene with that info.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic.Scene;

public class GuideRainbow_Ctrl : UIWnd
{
  private GuideSwitchInfo m_SecondFlagData;

  public override UIFlag UIID
  {
    get
    {
      return UIFlag.ui_guiderainbow;
    }
  }

  public override void OnShowWnd(WndData wndData)
  {
    // A missing or non-GuideSwitchInfo payload leaves the stored info null, and that null is
    // passed on to the world scene.
    if (wndData != null)
      this.m_SecondFlagData = wndData.ExData as GuideSwitchInfo;
    Messenger<uint>.Broadcast("QuestFunction", 28U, MessengerMode.DONT_REQUIRE_LISTENER);
    base.OnShowWnd(wndData);
  }

  private void OnClickClose()
  {
    BackToWorldData worldData = new BackToWorldData();
    worldData.m_SecondFlagToWorld = this.m_SecondFlagData;
    SceneSwitchBase scene = new WorldSceneSwitch(UIFlag.ui_world, worldData);
    SceneSwitchMgr.TrySwitch(scene);
  }
}
