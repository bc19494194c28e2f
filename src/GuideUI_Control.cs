/*
 * Runs the scripted tutorial dialogue: 24 tip texts are loaded on show, and m_DescripIndex selects
 * which one is displayed. OnClickNext either advances the index or, at steps that start a round,
 * hides the dialog and calls GuideMatch.StartMatch; GuideMatch then reports the outcome through
 * SetDescripIndex. CheckGuideStep turns the music sheet, ball samples, arrows and dialog on and
 * off for each index, counts misses in a row, and then calls SetDescription to show the text.
 * Finishing or skipping goes through GuideToWorld, which reports completion, removes the NPC,
 * frees the music and switches to the world scene.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;

/// <summary>
/// terse note:新手DemoUI
/// </summary>
public class GuideUI_Control : UIWnd
{
    [SerializeField]
    private UILabel m_NpcName;

    [SerializeField]
    private UILabel m_Description;

    [SerializeField]
    private UILabel m_Description_;

    [SerializeField]
    private UISprite m_SingleBallSp;
    [SerializeField]
    private GameObject m_DoubleBallSp;
    [SerializeField]
    private GameObject m_LineBallSp;

    [SerializeField]
    private GameObject m_MusicSheet;

    [SerializeField]
    private GameObject m_TimeLine;

    [SerializeField]
    private GameObject m_SingleBall;
    [SerializeField]
    private GameObject m_DoubleBall;
    [SerializeField]
    private GameObject m_LineBall;

    [SerializeField]
    private GameObject m_SingleBall_;
    [SerializeField]
    private GameObject m_DoubleBall_;
    [SerializeField]
    private GameObject m_LineBall_;

    [SerializeField]
    private GameObject m_TimeLineArrow;
    [SerializeField]
    private GameObject m_CheckBoxArrow;

    [SerializeField]
    private GameObject m_DialogControl;

    [SerializeField]
    private GuideMatch m_MatchControl;

    [SerializeField]
    private Camera m_MusicSheetCamera;

    /// <summary>
    /// Current position in m_DescripList (0 to 23); every toggle in CheckGuideStep and every branch
    /// in OnClickNext depends on it.
    /// </summary>
    private byte m_DescripIndex;

    private System.Collections.Generic.List<string> m_DescripList = new System.Collections.Generic.List<string>();

    /// <summary>
    /// Misses in a row in the current round; reset on success (12, 17, 20) and after the third
    /// miss.
    /// </summary>
    private int m_StepFailCount;

    private GuideSwitchInfo m_SecondFlagData = null;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_guide; }
    }

    public override void OnShowWnd(WndData wndData)
    {
        if (wndData != null)
        {
            m_SecondFlagData = wndData.ExData as GuideSwitchInfo;
        }

        m_NpcName.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Guide_NpcName");

        // Descriptions must be loaded before SetDescription shows index 0.
        GetAllGuideDescription();

        m_DescripIndex = 0;
        SetDescription();

        m_MatchControl.PrepareMatch();

        PrideLor.Client.Common.Messengers.Messenger<uint>.Broadcast("QuestFunction", 24);

        base.OnShowWnd(wndData);
    }

    public void SetDescripIndex(byte descripIndex)
    {
        // Called by GuideMatch; running CheckGuideStep keeps the widgets and text in step with the
        // new index.
        m_DescripIndex = descripIndex;
        CheckGuideStep();
    }

    void Start()
    {
        if (m_MusicSheetCamera != null)
        {
            // Camera size comes from the screen ratio relative to 800x480: at 1920x1080, 0.4167 /
            // 0.4444 gives 0.9375; at 800x480 it is 1.
            float widthProp = (float)800 / Screen.width;
            float heightProp = (float)480 / Screen.height;
            m_MusicSheetCamera.orthographicSize = 1f * (widthProp / heightProp);
        }
    }

    void GetAllGuideDescription()
    {
        m_DescripList.Clear();

        // Only slot 1 of the parameters is filled, with the role name or an empty string; slot 0
        // stays null.
        string[] strPara = new string[2];
        if (CommonLogicData.MainPlayer != null)
        {
            strPara[1] = CommonLogicData.MainPlayer.RoleAttr.RoleName;
        }
        else
        {
            strPara[1] = string.Empty;
        }
        m_DescripList.Add(PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Guide_Descrip_0", strPara));

        // Keys 1 to 23 are added without parameters, giving 24 entries in all, which covers the
        // highest index 23 used by OnClickNext.
        for (int i = 1; i < 24; i++)
        {
            m_DescripList.Add(PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Guide_Descrip_" + i.ToString()));
        }
    }

    void SetDescription()
    {
        // Texts 7, 8 and 9 must contain a '|': the part before it goes in m_Description and the
        // next part in m_Description_, with a ball icon placed between them.
        if (m_DescripIndex == 7)
        {
            string[] tempStr = m_DescripList[m_DescripIndex].Split('|');
            m_Description.text = tempStr[0];
            m_Description_.text = tempStr[1];
            m_SingleBallSp.gameObject.SetActive(true);

            Vector3 v = m_SingleBallSp.cachedTransform.localPosition;
            // The icon's x is estimated as label x plus scale times character count plus 5, e.g. x
            // -200, scale 20 and 10 characters give 5.
            v.x = m_Description.cachedTransform.localPosition.x + m_Description.cachedTransform.localScale.x * m_Description.text.Length + 5;
            m_SingleBallSp.cachedTransform.localPosition = v;

            Vector3 v_ = m_Description_.cachedTransform.localPosition;
            v_.x = m_SingleBallSp.cachedTransform.localPosition.x + m_SingleBallSp.cachedTransform.localScale.x + 5;
            m_Description_.cachedTransform.localPosition = v_;
        }
        else if (m_DescripIndex == 8)
        {
            string[] tempStr = m_DescripList[m_DescripIndex].Split('|');
            m_Description.text = tempStr[0];
            m_Description_.text = tempStr[1];
            m_SingleBallSp.gameObject.SetActive(false);
            m_DoubleBallSp.SetActive(true);

            Vector3 v = m_DoubleBallSp.transform.localPosition;
            v.x = m_Description.cachedTransform.localPosition.x + m_Description.cachedTransform.localScale.x * m_Description.text.Length + 5;
            m_DoubleBallSp.transform.localPosition = v;

            Vector3 v_ = m_Description_.transform.localPosition;
            v_.x = m_DoubleBallSp.transform.localPosition.x + m_SingleBallSp.cachedTransform.localScale.x + 5;
            m_Description_.cachedTransform.localPosition = v_;
        }
        else if (m_DescripIndex == 9)
        {
            string[] tempStr = m_DescripList[m_DescripIndex].Split('|');
            m_Description.text = tempStr[0];
            m_Description_.text = tempStr[1];
            m_DoubleBallSp.SetActive(false);
            m_LineBallSp.SetActive(true);

            Vector3 v = m_LineBallSp.transform.localPosition;
            v.x = m_Description.cachedTransform.localPosition.x + m_Description.cachedTransform.localScale.x * m_Description.text.Length + 5;
            m_LineBallSp.transform.localPosition = v;

            Vector3 v_ = m_Description_.cachedTransform.localPosition;
            // The second label sits a fixed 80 units to the right of the line-ball icon instead of
            // using a scale.
            v_.x = m_LineBallSp.transform.localPosition.x + 80;
            m_Description_.cachedTransform.localPosition = v_;
        }
        else
        {
            // Any other index hides the line-ball icon and clears the second label, showing the
            // whole text in m_Description.
            m_LineBallSp.SetActive(false);
            m_Description_.text = string.Empty;
            m_Description.text = m_DescripList[m_DescripIndex];
        }
    }

    void OnClickNext()
    {
        // Indexes that start a round hide the dialog and hand control to GuideMatch; 12, 17 and 20
        // skip the retry text and go to the next lesson; every other index just moves on by one.
        if (m_DescripIndex == 1)
        {
            m_DialogControl.SetActive(false);
            m_MatchControl.NpcShowDance();
        }
        else if (m_DescripIndex == 11)
        {
            m_DialogControl.SetActive(false);
            m_MatchControl.StartMatch(1);
        }
        else if (m_DescripIndex == 12)
        {
            // Round 1 passed: skip the retry text 13 and go to 14.
            m_DescripIndex = 14;
            CheckGuideStep();
        }
        else if (m_DescripIndex == 13)
        {
            m_DialogControl.SetActive(false);
            m_MatchControl.StartMatch(1);
        }
        else if (m_DescripIndex == 16)
        {
            m_DialogControl.SetActive(false);
            m_MatchControl.StartMatch(2);
        }
        else if (m_DescripIndex == 17)
        {
            m_DescripIndex = 19;
            CheckGuideStep();
        }
        else if (m_DescripIndex == 18)
        {
            m_DialogControl.SetActive(false);
            m_MatchControl.StartMatch(2);
        }
        else if (m_DescripIndex == 19)
        {
            m_DialogControl.SetActive(false);
            m_MatchControl.StartMatch(3);
        }
        else if (m_DescripIndex == 20)
        {
            m_DescripIndex = 22;
            CheckGuideStep();
        }
        else if (m_DescripIndex == 21)
        {
            m_DialogControl.SetActive(false);
            m_MatchControl.StartMatch(3);
        }
        else if (m_DescripIndex == 23)
        {
            // The last text leaves the tutorial, the same as the skip button.
            GuideToWorld();
        }
        else
        {
            m_DescripIndex++;
            CheckGuideStep();
        }
    }

    void OnClickSkip()
    {
        GuideToWorld();
    }

    void CheckGuideStep()
    {
        if (m_DescripIndex == 2)
        {
            m_DialogControl.SetActive(true);
        }
        else if (m_DescripIndex == 6)
        {
            m_MusicSheet.SetActive(true);
        }
        else if (m_DescripIndex == 7)
        {
            m_SingleBall.SetActive(true);
        }
        else if (m_DescripIndex == 8)
        {
            m_DoubleBall.SetActive(true);
        }
        else if (m_DescripIndex == 9)
        {
            m_LineBall.SetActive(true);
        }
        else if (m_DescripIndex == 10)
        {
            m_SingleBall.SetActive(false);
            m_DoubleBall.SetActive(false);
            m_LineBall.SetActive(false);

            m_SingleBall_.SetActive(true);
            m_DoubleBall_.SetActive(true);
            m_LineBall_.SetActive(true);
        }
        else if (m_DescripIndex == 11)
        {
            m_SingleBall_.SetActive(false);
            m_DoubleBall_.SetActive(false);
            m_LineBall_.SetActive(false);

            m_MusicSheet.SetActive(false);
        }
        else if (m_DescripIndex == 12)
        {
            m_DialogControl.SetActive(true);
            m_StepFailCount = 0;
        }
        else if (m_DescripIndex == 13)
        {
            m_DialogControl.SetActive(true);
            m_StepFailCount++;

            // After three misses in a row the counter resets and the tutorial jumps to 14 as if
            // the round were passed; the recursive call shows 14's widgets and text, and the
            // return keeps text 13 from being shown over it.
            if (m_StepFailCount >= 3)
            {
                m_StepFailCount = 0;
                m_DescripIndex = 14;
                CheckGuideStep();
                return;
            }
        }
        else if (m_DescripIndex == 14)
        {
            m_MusicSheet.SetActive(true);
            m_CheckBoxArrow.SetActive(true);
        }
        else if (m_DescripIndex == 15)
        {
            m_TimeLine.SetActive(true);
            m_TimeLineArrow.SetActive(true);
            m_CheckBoxArrow.SetActive(false);
        }
        else if (m_DescripIndex == 16)
        {
            m_MusicSheet.SetActive(false);
        }
        else if (m_DescripIndex == 17)
        {
            m_DialogControl.SetActive(true);
            m_StepFailCount = 0;
        }
        else if (m_DescripIndex == 18)
        {
            m_DialogControl.SetActive(true);
            m_StepFailCount++;

            // The same three-miss rule for round 2, jumping to 19.
            if (m_StepFailCount >= 3)
            {
                m_StepFailCount = 0;
                m_DescripIndex = 19;
                CheckGuideStep();
                return;
            }
        }
        else if (m_DescripIndex == 20)
        {
            m_DialogControl.SetActive(true);
            m_StepFailCount = 0;
        }
        else if (m_DescripIndex == 21)
        {
            m_DialogControl.SetActive(true);
            m_StepFailCount++;

            // The same three-miss rule for round 3, jumping to 22.
            if (m_StepFailCount >= 3)
            {
                m_StepFailCount = 0;
                m_DescripIndex = 22;
                CheckGuideStep();
                return;
            }
        }

        // Guards against indexes beyond the 24 loaded entries.
        if (m_DescripIndex < m_DescripList.Count)
        {
            SetDescription();
        }
    }

    void GuideToWorld()
    {
        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        // Without a main player, nothing is sent and the scene is not switched.
        if (mainPlayer == null)
        {
            Debug.LogError("GuideUI_Control GuideToWorld, PlayerBase can not be null.");
            return;
        }

        bool isTeachComplete = mainPlayer.RoleAttr.CompleteTeachGuide;
        // The completion message is sent only when the role has not already finished the teaching
        // guide.
        if (!isTeachComplete)
        {
            //需要发送完成新手教学消息
            PrideLor.Client.Network.Guide.GameMsg_C2S_CompleteTeachGuide msg = new PrideLor.Client.Network.Guide.GameMsg_C2S_CompleteTeachGuide();
            PrideLor.Client.Network.NetworkMgr.SendMsg(msg);
        }

        if (CommonLogicData.NpcPlayer != null)
        {
            PlayerBase npcPlayer = CommonLogicData.NpcPlayer;
            // The shared NPC reference is cleared before destruction starts, and the destroy
            // coroutine runs on MainCoroutine rather than on this window.
            CommonLogicData.NpcPlayer = null;

            MainCoroutine.mainCoroutine.StartCoroutine(npcPlayer.DestroyPlayer());
        }
        // Music is released before the scene switch; the GuideSwitchInfo received in OnShowWnd is
        // passed on to the world scene.
        m_MatchControl.ReleaseMusic();

        BackToWorldData backToWorldData = new BackToWorldData();
        backToWorldData.m_SecondFlagToWorld = m_SecondFlagData;

        PrideLor.Client.Logic.Scene.SceneSwitchMgr.TrySwitch(new WorldSceneSwitch(UIFlag.ui_world, backToWorldData));
    }
}
