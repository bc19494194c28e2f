/*
 * Runs a scripted dance tutorial in which an NPC's dialogue box walks through 15 localized lines
 * (indices 0 to 14), loaded when the window opens. OnClickNext either advances to the next line
 * or, at certain indices, hands control away: to an NPC dance, to a click or slide demonstration
 * driven by the PlayMaker FSM, or to a practice round on the match control. SetDescripIndex
 * resumes the dialogue after a round, and OnClickContinue resumes it after a hand demonstration or
 * the settings panel. Leaving the tutorial always goes through GuideToWorld, which reports
 * completion, destroys the NPC and switches to the world scene.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Guide;
using UnityEngine;

public class GuideOsuUI_Control : UIWnd
{
  [SerializeField]
  private GuideOsuMatch m_MatchControl;
  [SerializeField]
  private BoxCollider m_DialogBlock;
  [SerializeField]
  private GameObject m_DialogBox;
  [SerializeField]
  private GameObject m_DialogHand;
  [SerializeField]
  private UILabel m_NpcName;
  [SerializeField]
  private UILabel m_Description;
  [SerializeField]
  private PlayMakerFSM m_Fsm;
  [SerializeField]
  private GameObject m_ClickHand;
  [SerializeField]
  private GameObject m_SlideHand;
  [SerializeField]
  private GameObject m_GuideBtnSetting;
  [SerializeField]
  private GameObject m_GuideSetting;
  private List<string> m_DescripList = new List<string>();
  private byte m_DescripIndex = 0;
  /// <summary>
  /// Practice round in progress: 0 before any round, 1 for the click round, 2 for the slide round;
  /// chooses where SetDescripIndex(0) resumes.
  /// </summary>
  private byte m_Round = 0;
  /// <summary>
  /// Switch info received on show and passed on unchanged to the world scene when the tutorial
  /// ends.
  /// </summary>
  private GuideSwitchInfo m_SecondFlagData;

  public override UIFlag UIID
  {
    get
    {
      return UIFlag.ui_guideosu;
    }
  }

  public override void OnShowWnd(WndData wndData)
  {
    // wndData.ExData is cast with "as", so a different or absent payload leaves m_SecondFlagData
    // null.
    if (wndData != null)
      this.m_SecondFlagData = wndData.ExData as GuideSwitchInfo;
    this.m_NpcName.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Guide_NpcName");
    this.m_GuideBtnSetting.SetActive(false);
    this.m_GuideSetting.SetActive(false);
    this.GetAllGuideDescription();
    this.m_DescripIndex = 0;
    this.SetDescription();
    this.StartCoroutine(this.m_MatchControl.PlayGuideMusic());
    Messenger<uint>.Broadcast("QuestFunction", 25U, MessengerMode.DONT_REQUIRE_LISTENER);
    base.OnShowWnd(wndData);
  }

  public void SetDescripIndex(byte descripIndex)
  {
    if (descripIndex == 0)
    {
      if (this.m_Round == 1)
        this.m_DescripIndex = 8;
      else if (this.m_Round == 2)
        this.m_DescripIndex = 11;
    }
    else
      this.m_DescripIndex = descripIndex;
    this.SetDescription();
  }

  private void GetAllGuideDescription()
  {
    this.m_DescripList.Clear();
    string roleName = string.Empty;
    PlayerBase mainPlayer = CommonLogicData.MainPlayer;
    if ((UnityEngine.Object) mainPlayer != (UnityEngine.Object) null)
      roleName = mainPlayer.RoleAttr.RoleName;
    string firstDescription = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Guide_Descrip_Osu_0", new string[2]{ string.Empty, roleName });
    this.m_DescripList.Add(firstDescription);
    for (int index = 1; index < 15; ++index)
      this.m_DescripList.Add(PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Guide_Descrip_Osu_" + index.ToString()));
  }

  private void SetDescription()
  {
    if (this.m_DescripIndex == 5)
      this.m_Fsm.SendEvent("OnShowClickBubble");
    else if (this.m_DescripIndex == 7)
      this.m_Fsm.SendEvent("OnHideClickBubble");
    else if (this.m_DescripIndex == 9)
      this.m_Fsm.SendEvent("OnShowSlideBubble");
    else if (this.m_DescripIndex == 10)
      this.m_Fsm.SendEvent("OnHideSlideBubble");
    this.m_DialogBox.SetActive(true);
    this.m_Description.text = this.m_DescripList[this.m_DescripIndex];
  }

  private void OnClickNext()
  {
    if (this.m_DescripIndex == 1)
    {
      this.m_DialogBox.SetActive(false);
      this.m_MatchControl.NpcShowDance();
    }
    else if (this.m_DescripIndex == 6)
    {
      this.m_DialogHand.SetActive(false);
      this.m_Fsm.SendEvent("OnShowClickOperator");
    }
    else if (this.m_DescripIndex == 7)
    {
      this.m_Round = 1;
      this.m_DialogBox.SetActive(false);
      this.m_MatchControl.StartMatch(this.m_Round);
    }
    else if (this.m_DescripIndex == 9)
    {
      this.m_DialogHand.SetActive(false);
      this.m_Fsm.SendEvent("OnShowSlideOperator");
    }
    else if (this.m_DescripIndex == 10)
    {
      this.m_Round = 2;
      this.m_DialogBox.SetActive(false);
      this.m_MatchControl.StartMatch(this.m_Round);
    }
    else if (this.m_DescripIndex == 14)
    {
      GameMsg_C2S_CompleteTeachGuide msg = new GameMsg_C2S_CompleteTeachGuide();
      NetworkMgr.SendMsg(msg);
      this.GuideToWorld();
    }
    else
    {
      ++this.m_DescripIndex;
      this.SetDescription();
      if (this.m_DescripIndex != 13)
        return;
      this.m_GuideBtnSetting.SetActive(true);
    }
  }

  private void OnClickContinue()
  {
    int nextIndex = this.m_DescripIndex + 1;
    this.m_DescripIndex = (byte) nextIndex;
    this.SetDescripIndex((byte) nextIndex);
    this.m_DialogBlock.gameObject.SetActive(false);
  }

  /// <summary>
  /// Shows the click demonstration hand together with the dialog hand and activates the collider
  /// that blocks dialog input until OnClickContinue.
  /// </summary>
  private void OnShowClickHand()
  {
    this.m_ClickHand.SetActive(true);
    this.m_DialogHand.SetActive(true);
    this.m_DialogBlock.gameObject.SetActive(true);
  }

  private void OnShowSlideHand()
  {
    this.m_SlideHand.SetActive(true);
    this.m_DialogHand.SetActive(true);
    this.m_DialogBlock.gameObject.SetActive(true);
  }

  /// <summary>
  /// If no main player exists, logs an error and stays in the tutorial, with no message sent and no
  /// scene switch.
  /// </summary>
  private void GuideToWorld()
  {
    PlayerBase mainPlayer = CommonLogicData.MainPlayer;
    if ((UnityEngine.Object) mainPlayer == (UnityEngine.Object) null)
    {
      Debug.LogError((object) "GuideOsuUI_Control GuideToWorld, PlayerBase can not be null.");
    }
    else
    {
      // The completion message is sent only when the role is not yet flagged as having finished
      // the guide.
      if (!mainPlayer.RoleAttr.CompleteTeachGuide)
      {
        GameMsg_C2S_CompleteTeachGuide msg = new GameMsg_C2S_CompleteTeachGuide();
        NetworkMgr.SendMsg(msg);
      }
      if ((UnityEngine.Object) CommonLogicData.NpcPlayer != (UnityEngine.Object) null)
      {
        PlayerBase npcPlayer = CommonLogicData.NpcPlayer;
        // The shared NPC reference is cleared before destruction starts. The coroutine runs on the
        // global MainCoroutine host, so it is not stopped when this window goes away during the
        // scene switch.
        CommonLogicData.NpcPlayer = null;
        MainCoroutine.mainCoroutine.StartCoroutine(npcPlayer.DestroyPlayer());
      }
      // Releases the tutorial music started by PlayGuideMusic in OnShowWnd before leaving the
      // scene.
      this.m_MatchControl.ReleaseMusic();
      BackToWorldData worldData = new BackToWorldData();
      worldData.m_SecondFlagToWorld = this.m_SecondFlagData;
      SceneSwitchBase scene = new WorldSceneSwitch(UIFlag.ui_world, worldData);
      SceneSwitchMgr.TrySwitch(scene);
    }
  }

  private void OnClickSkip()
  {
    this.GuideToWorld();
  }

  /// <summary>
  /// Swaps the settings button for the settings panel and opens the game settings window in its
  /// guide mode; OnClickHideSetting undoes both steps.
  /// </summary>
  private void OnClickSetting()
  {
    this.m_GuideBtnSetting.SetActive(false);
    this.m_GuideSetting.SetActive(true);
    UIMgr.ShowUISync(UIFlag.ui_allgamesetting, (object) SettingType.Guide);
  }

  private void OnClickHideSetting()
  {
    this.m_GuideSetting.SetActive(false);
    UIMgr.HideUI(UIFlag.ui_allgamesetting);
    this.OnClickContinue();
  }
}
