/*
 * Drives the hold-to-record voice button in the chat panel. A press starts a timer, and recording
 * counts as started after m_WaitStartRecordTime of holding. Dragging vertically past
 * m_CancelLength switches between keeping and cancelling, and releasing applies the current state.
 * m_VoiceState is shared by the input handlers and Update, and SwitchVoiceState refreshes the
 * labels, indicator sprite and cancel panel to match. While the button is held the channel
 * PlayMakerFSM is disabled; Init and the channel handlers decide whether the voice button is shown
 * at all.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.SystemSetting;
using UnityEngine;

public class ChatUI_VoiceCtrl : MonoBehaviour
{
    /// <summary>
    /// NONE is idle and CreateVoice means pressed but still waiting for the start delay.
    /// UploadVoice means recording and kept on release, while CancelVoice means release discards
    /// it.
    /// </summary>
    private enum VoiceState : byte
    {
        NONE = 0,
        CreateVoice,
        CancelVoice,
        UploadVoice,
    }

    /// <summary>
    /// Sign applied to the vertical drag so cancelling works with either drag direction; with Down,
    /// moving the touch to a lower y counts as positive.
    /// </summary>
    private enum Direction : int
    {
        Down = -1,
        Up = 1,
    }

    [SerializeField]
    private UILabel m_CancleLabel = null;

    [SerializeField]
    private UILabel m_RecordLabel = null;

    [SerializeField]
    private GameObject m_VoiceRecordCancle = null;

    [SerializeField]
    private UISprite m_VoiceFlag = null;

    [SerializeField]
    private GameObject m_BtnVoiceRecord = null;
    [SerializeField]
    private GameObject m_BtnSend = null;
    [SerializeField]
    private GameObject m_BtnMotion = null;
    [SerializeField]
    private GameObject m_BtnRecent = null;
    [SerializeField]
    private GameObject m_BtnShowVoice = null;
    [SerializeField]
    private GameObject m_BtnShowText = null;
    [SerializeField]
    private GameObject m_RecordAutoEnd = null;

    [SerializeField]
    private UILabel m_EndRecordLabel = null;
    [SerializeField]
    private GameObject m_BtnCleanBtn = null;

    [SerializeField]
    private Direction m_Direction = Direction.Down;
    [SerializeField]
    private float m_CancelLength = 40.0f;

    [SerializeField]
    private PlayMakerFSM m_ChannelFsm;

    private Vector2 m_PressPos = Vector2.zero;

    /// <summary>
    /// Minimum seconds between recording start and release for the clip to be kept.
    /// </summary>
    private float m_LimitNeedTime = 1.0f;

    private VoiceState m_VoiceState = VoiceState.NONE;

    /// <summary>
    /// Real time at which recording started, set by CreatRecord.
    /// </summary>
    private float m_PressTime = 0.0f;

    /// <summary>
    /// Seconds the button must be held before recording starts.
    /// </summary>
    private float m_WaitStartRecordTime = 1.0f;

    /// <summary>
    /// Set by OnRecordAutoEnd and reset on each new press.
    /// </summary>
    private bool m_bHasAutoEnd = false;

    /// <summary>
    /// Held time accumulated by Update while in CreateVoice.
    /// </summary>
    private float m_HasStartTime = 0.0f;
    /// <summary>
    /// Touch that started the press, or -1 when none; on phones, release and drag events from other
    /// touches are ignored.
    /// </summary>
    int m_CurTouchId = -1;

    bool m_canVoiceInCurChannel;
    void Start()
    {
        UIEventListener.Get(m_BtnVoiceRecord).onPress += OnPressVoiceRecord;
        UIEventListener.Get(m_BtnVoiceRecord).onDrag += OnDragVoiceRecord;
        m_EndRecordLabel.text = SystemTips.GetTipsContent("Chat_RecordTip");
        SwitchVoiceState(VoiceState.NONE);
    }

    /// <summary>
    /// World and Global hide the voice button, Current shows it only when canVoiceInCurChannel is
    /// true, and every other channel shows it. The flag is kept for OnSendCurrentChannel.
    /// </summary>
    public void Init(ChatChannel channel, bool canVoiceInCurChannel)
    {
        m_canVoiceInCurChannel = canVoiceInCurChannel;
        if (channel == ChatChannel.World || channel == ChatChannel.Global || channel == ChatChannel.Current)
        {
            if (channel == ChatChannel.Current)
            {
                SetVoiceUI(canVoiceInCurChannel);
            }
            else
            {
                SetVoiceUI(false);
            }
        }
        else
        {
            SetVoiceUI(true);
        }
    }

    void SetVoiceUI(bool bShow)
    {
        m_CurTouchId = -1;
        // The button appears only when the system voice function is on and the channel allows it;
        // any tracked touch is forgotten.
        bool bShowState = SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Voice);
        bShowState &= bShow;
        m_BtnShowVoice.gameObject.SetActive(bShowState);
    }
    /// <summary>
    /// Per-channel visibility handlers: both horn channels hide the button, the current channel
    /// follows the stored flag and the dance channel shows it.
    /// </summary>
    void OnSendBigHornChannel()
    {
        SetVoiceUI(false);
    }

    void OnSendSmallHornChannel()
    {
        SetVoiceUI(false);
    }

    void OnSendCurrentChannel()
    {
        SetVoiceUI(m_canVoiceInCurChannel);
    }

    void OnSendDanceChannel()
    {
        SetVoiceUI(true);
    }

    void Update()
    {
        // After the hold delay, recording is started once and the state moves to UploadVoice, so
        // this block does not repeat.
        if (m_VoiceState == VoiceState.CreateVoice)
        {
            m_HasStartTime += Time.deltaTime;
            if (m_HasStartTime >= m_WaitStartRecordTime)
            {
                OnChangeVoiceState(VoiceState.CreateVoice);
                SwitchVoiceState(VoiceState.CreateVoice);
                m_VoiceState = VoiceState.UploadVoice;
            }
        }
    }

    public void OnHideUI()
    {
        // Hiding the panel mid-recording cancels the recording before everything returns to idle.
        if (m_VoiceState == VoiceState.UploadVoice)
        {
            m_VoiceState = VoiceState.CancelVoice;
            OnChangeVoiceState(m_VoiceState);
        }
        SwitchVoiceState(VoiceState.NONE);
        m_VoiceState = VoiceState.NONE;
    }

    void OnPressVoiceRecord(GameObject go, bool isPress)
    {
        RuntimePlatform CurPlatform = Application.platform;
        if (isPress)
        {
            // On phones a press while another finger is down is ignored, so a second touch cannot
            // start a recording.
            if (CurPlatform == RuntimePlatform.IPhonePlayer || CurPlatform == RuntimePlatform.Android)
            {
                if (Input.touchCount > 1)
                {
                    return;
                }
            }
            m_CurTouchId = UICamera.currentTouchID;
            m_bHasAutoEnd = false;
            m_VoiceState = VoiceState.CreateVoice;
            m_HasStartTime = 0f;
            m_PressPos = UICamera.lastTouchPosition;
            // Any playing voice clip is stopped, and the channel FSM stays disabled for the length
            // of the press.
            if (ChatUI_Ctrl.Singletion != null)
            {
                ChatUI_Ctrl.Singletion.StopVoice();
            }
            SetChannelState(false);
        }
        else
        {
            if (CurPlatform == RuntimePlatform.IPhonePlayer || CurPlatform == RuntimePlatform.Android)
            {
                // Only the release of the touch that started the press counts.
                if (m_CurTouchId == -1 || m_CurTouchId != UICamera.currentTouchID)
                {
                    return;
                }
            }
            m_CurTouchId = -1;
            // Releasing before the hold delay never started a recording, so nothing is applied.
            // Otherwise a recording shorter than m_LimitNeedTime becomes a cancel with a too-short
            // toast, and the resulting state is applied.
            if (m_HasStartTime >= m_WaitStartRecordTime)
            {
                if (m_VoiceState == VoiceState.UploadVoice)
                {
                    if (!CanRecord())
                    {
                        m_VoiceState = VoiceState.CancelVoice;
                        ShowToast();
                    }
                }
                OnChangeVoiceState(m_VoiceState);
            }
            SwitchVoiceState(VoiceState.NONE);
            m_VoiceState = VoiceState.NONE;
            SetChannelState(true);
        }
    }

    void OnDragVoiceRecord(GameObject go, Vector2 delta)
    {
        // Drags during CreateVoice change nothing; only an active recording can switch between
        // keep and cancel.
        if (m_VoiceState == VoiceState.NONE)
        {
            return;
        }
        RuntimePlatform CurPlatform = Application.platform;
        if (CurPlatform == RuntimePlatform.IPhonePlayer || CurPlatform == RuntimePlatform.Android)
        {
            if (m_CurTouchId != UICamera.currentTouchID)
            {
                return;
            }
        }
        Vector2 currentPos = UICamera.lastTouchPosition;
        if (m_VoiceState == VoiceState.UploadVoice)
        {
            // E.g. with Down and m_CancelLength 40, a press at y 200 dragged to y 150 gives 50 and
            // switches to cancel. Coming back to y 170 gives 30 and returns to recording.
            float detal = ((int)m_Direction * (currentPos.y - m_PressPos.y));
            if (detal > m_CancelLength)
            {
                m_VoiceState = VoiceState.CancelVoice;
                SwitchVoiceState(m_VoiceState);
            }
        }
        else if (m_VoiceState == VoiceState.CancelVoice)
        {
            float detal = ((int)m_Direction * (currentPos.y - m_PressPos.y));
            if (detal < m_CancelLength)
            {
                m_VoiceState = VoiceState.UploadVoice;
                SwitchVoiceState(m_VoiceState);
            }
        }
    }

    /// <summary>
    /// Swaps the input bar between voice mode (record and show-text buttons) and text mode (send,
    /// emoticon, recent, show-voice and clean buttons). Both recording panels are hidden.
    /// </summary>
    public void SetVoiceRecord(bool isShow)
    {
        m_BtnVoiceRecord.SetActive(isShow);
        m_BtnSend.SetActive(!isShow);
        m_BtnMotion.SetActive(!isShow);
        m_BtnRecent.SetActive(!isShow);
        m_BtnShowVoice.SetActive(!isShow);
        m_BtnShowText.SetActive(isShow);
        m_BtnCleanBtn.SetActive(!isShow);
        m_VoiceRecordCancle.SetActive(false);
        m_RecordAutoEnd.SetActive(false);
    }

    /// <summary>
    /// Pauses music and stores the real start time that CanRecord measures against.
    /// </summary>
    void CreatRecord()
    {
        if (ChatUI_Ctrl.Singletion != null)
        {
            ChatUI_Ctrl.Singletion.PauseMusic();
        }
        m_PressTime = Time.realtimeSinceStartup;
    }

    void UploadRecord()
    {
        if (m_bHasAutoEnd == true)
        {
            return;
        }
    }

    /// <summary>
    /// Resumes the music paused by CreatRecord.
    /// </summary>
    void CancleRecord()
    {
        if (ChatUI_Ctrl.Singletion != null)
        {
            ChatUI_Ctrl.Singletion.ResumeMusic();
        }
        if (m_bHasAutoEnd == true)
        {
            return;
        }
    }

    void ShowToast()
    {
        string tipText = SystemTips.GetTipsContent("Chat_TooShortVoice");
        PCommonLogic.ShowToast(tipText);
    }

    bool CanRecord()
    {
        float playerTime = Time.realtimeSinceStartup;
        if ((playerTime - m_PressTime) >= m_LimitNeedTime)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Runs the action for the state being applied; NONE does nothing.
    /// </summary>
    void OnChangeVoiceState(VoiceState state)
    {
        switch(state)
        {
            case VoiceState.CreateVoice:
                CreatRecord();
                break;
            case VoiceState.CancelVoice:
                CancleRecord();
                break;
            case VoiceState.UploadVoice:
                UploadRecord();
                break;
        }
    }

    /// <summary>
    /// Updates the indicator for a state. CancelVoice changes only the cancel label and leaves the
    /// recording visuals shown.
    /// </summary>
    void SwitchVoiceState(VoiceState state)
    {
        m_RecordAutoEnd.SetActive(false);

        if (state == VoiceState.NONE)
        {
            m_RecordLabel.text = SystemTips.GetTipsContent("Chat_RecordTip");
            m_VoiceFlag.spriteName = "yuyin_lv";
            m_CancleLabel.text = SystemTips.GetTipsContent("Chat_CancleRecord");
            m_VoiceRecordCancle.SetActive(false);
        }
        else if (state == VoiceState.CreateVoice || state == VoiceState.UploadVoice)
        {
            m_RecordLabel.text = SystemTips.GetTipsContent("Chat_Recording");
            m_CancleLabel.text = SystemTips.GetTipsContent("Chat_CancleRecord");
            m_VoiceFlag.spriteName = "yuyin_hong";
            m_VoiceRecordCancle.SetActive(true);
        }
        else if (state == VoiceState.CancelVoice)
        {
            m_CancleLabel.text = SystemTips.GetTipsContent("Chat_ReleaseCancelRecord");
        }
    }

    /// <summary>
    /// Called when recording stops at its time limit; shows the auto-end panel in place of the
    /// cancel panel. The toast shows the limit divided by 1000, so "60000" reads as 60.
    /// </summary>
    public void OnRecordAutoEnd(string maxRecordTime)
    {
        m_bHasAutoEnd = true;

        m_RecordAutoEnd.SetActive(true);
        m_VoiceRecordCancle.SetActive(false);

        long lRecordTime = 60000L;
        long.TryParse(maxRecordTime, out lRecordTime);
        lRecordTime = lRecordTime / 1000L;
        int maxTime = (int)lRecordTime;
        string strText = SystemTips.GetTipsContent("Chat_LongVoice", string.Empty, maxTime.ToString());
        PCommonLogic.ShowToast(strText);
    }

    /// <summary>
    /// True from the press until release or hiding, including the wait before recording starts.
    /// </summary>
    public bool IsRecording()
    {
        if (m_VoiceState != VoiceState.NONE)
        {
            return true;
        }
        return false;
    }

    void SetChannelState(bool state)
    {
        if (m_ChannelFsm != null)
        {
            m_ChannelFsm.enabled = state;
        }
    }
}
