/*
 * Scrolls queued admin chat broadcasts across a clipped banner, one at a time, while the main
 * player is on the stage or while one of the listed full-screen UIs is open. Update polls the head
 * of the ChatData admin queue whenever nothing is displaying. DisplayScrollAn fills and colours
 * the label, ReCalculate starts a leftward position tween sized to the text, and the tween's
 * finish callback removes queue index 0 and clears m_Displaying so the next entry can start. The
 * single live instance is exposed through Instance and survives scene loads.
 */
using UnityEngine;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Chat;
using PrideLor.Client.Common;

public class ChatUI_ScrollAnCtrl : MonoBehaviour {
    #region Fields
    [SerializeField] Camera m_MainCamera;
    [SerializeField] UILabel m_ContentLabel;
    [SerializeField] TweenPosition m_TweenPosition;
    [SerializeField] UIPanel m_Panel;
    [SerializeField] GameObject m_DefaultBGObj;
    [SerializeField] GameObject m_DefaultEffectObj;
    [SerializeField] Animation m_DefaultBGAnimation;

    [SerializeField] private float m_Speed = 30.0f;
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so Instance is null whenever no controller exists.
    /// </summary>
    private static ChatUI_ScrollAnCtrl m_Instance;
    private Transform m_LabelTran;
    /// <summary>
    /// Captured once in Awake; every scroll resets the label to this position and tweens from it.
    /// </summary>
    private Vector3 m_orgLabelPos = Vector3.zero; //原始位置
    /// <summary>
    /// True from the start of a scroll until OnFinishTweenPosEvent runs; while it is set, Update
    /// fetches no new entry.
    /// </summary>
    private bool m_Displaying;
    private GameObject m_CurBackground;
    #endregion

    #region Parameters
    public static ChatUI_ScrollAnCtrl Instance {
        get { return m_Instance; }
    }

    private ChatInfo m_NewChatInfo;

    private PlayerBase mainPlayer;
    /// <summary>
    /// Caches the first non-null main player; once it is cached, later changes to
    /// CommonLogicData.MainPlayer are not read again.
    /// </summary>
    private PlayerBase MainPlayer {
        get {
            if (mainPlayer == null) {
                mainPlayer = CommonLogicData.MainPlayer;
            }
            return mainPlayer;
        }
    }
    #endregion

    private void Awake() {
        m_Instance = this;
        GlobalFunc.SetFont(gameObject);
        m_LabelTran = m_ContentLabel.cachedTransform;
        // Read before any tween has moved the label, so it holds the label's layout position.
        m_orgLabelPos = m_LabelTran.localPosition;
        m_TweenPosition.enabled = false;
        DontDestroyOnLoad(gameObject);
    }

    private void OnDestroy() {
        m_Instance = null;
    }

    private void Start() {
        m_DefaultBGObj.SetActive(false);
        m_DefaultEffectObj.SetActive(false);
        m_ContentLabel.gameObject.SetActive(false);
    }

    public void ShowScorllAn(bool isActive) {
        m_MainCamera.gameObject.SetActive(isActive);
    }

    private void Update() {
        // The camera is enabled only while this check passes, and a new entry is fetched only when
        // none is showing, so broadcasts never overlap.
        if (JudgeInFullScreenUI()) {
            m_MainCamera.enabled = true;
            if (!m_Displaying) {
                m_NewChatInfo = ChatData.GetAdminChatFirst();
                if (m_NewChatInfo != null) {
                    DisplayScrollAn(m_NewChatInfo);
                }
            }            
        }
        else {
            m_MainCamera.enabled = false;
        }        
    }

    /// <summary>
    /// Only the Default type starts a scroll; any other type is dropped from the head of the queue
    /// without being shown.
    /// </summary>
    private void DisplayScrollAn(ChatInfo info) {
        ScrollAnType type = (ScrollAnType)info.ExtraType;
        switch (type) {
            case ScrollAnType.Default: {
                    m_DefaultBGObj.SetActive(true);
                    m_DefaultEffectObj.SetActive(true);
                    // While the background animation is playing, no scroll starts and m_Displaying
                    // stays false, so Update retries the same head entry on the next frame.
                    if (!m_DefaultBGAnimation.isPlaying) {
                        // Line breaks are stripped so the whole message prints on one row for the
                        // horizontal scroll.
                        string content = info.SendRoleName + PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("All_Colon") + info.Txt.Replace("\n", string.Empty);
                        if (string.IsNullOrEmpty(content)) {
                            content = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("All_SysAnNoContent");
                        }
                        m_ContentLabel.gameObject.SetActive(true);
                        m_ContentLabel.color = CommonFunc.GetColor((eChatTextColor)(byte)info.TxtColor);
                        m_ContentLabel.text = content;
                        ReCalculate(content);
                        m_Displaying = true;
                        m_DefaultEffectObj.SetActive(false);
                        m_CurBackground = GetCurrentBG(type);
                    }
                }
                break;
            default:
                ChatData.RemoveAdminChat(0);
                break;
        }

        m_ContentLabel.gameObject.SetActive(true);
    }


    private bool JudgeInFullScreenUI() {
        if(MainPlayer != null) {
            // When the player's style is Stage this returns true whatever UI is open; otherwise
            // one of the five listed UIs must be showing, and with no main player it returns
            // false.
            if (MainPlayer.CurrentStyle != PlayerStyleType.Stage) {//舞台状态不显示
                return UIMgr.IsUIShowing(UIFlag.ui_lobby) || UIMgr.IsUIShowing(UIFlag.ui_room) ||
                            UIMgr.IsUIShowing(UIFlag.ui_world) || UIMgr.IsUIShowing(UIFlag.ui_mall) ||
                            UIMgr.IsUIShowing(UIFlag.ui_itembag);
            }
            else {
                return true;
            }
        }
        else{
            return false;
        }
    }

    private void ReCalculate(string txt) {
        m_LabelTran.localPosition = m_orgLabelPos;
        Vector2 printedSize = m_ContentLabel.font.CalculatePrintedSize(txt, m_ContentLabel.supportEncoding, m_ContentLabel.symbolStyle);
        float _width = printedSize.x * m_LabelTran.localScale.x;
        Vector3 to = m_orgLabelPos - Vector3.right * (_width + m_Panel.clipRange.z);
        // The label travels its own scaled width plus the panel's clipRange.z, so it fully leaves
        // the view. For example, a printed width of 200 at scale 1 with clipRange.z 400 moves 600
        // units left, which takes 600 / 30 = 20 seconds at the default m_Speed.
        float during = (_width + m_Panel.clipRange.z) / m_Speed;
        // Begin returns the tween on the label and replaces the serialized reference; from is then
        // reset so each run starts at the original position.
        m_TweenPosition = TweenPosition.Begin(m_ContentLabel.gameObject, during, to);
        m_TweenPosition.from = m_orgLabelPos;
        m_TweenPosition.eventReceiver = this.gameObject;
        // The finish callback is found by name on this object, so renaming OnFinishTweenPosEvent
        // would stop the queue from advancing.
        m_TweenPosition.callWhenFinished = "OnFinishTweenPosEvent";
    }

    /// <summary>
    /// Only Default has a background to hide after the scroll; every other type yields null, which
    /// the finish callback skips.
    /// </summary>
    private GameObject GetCurrentBG(ScrollAnType nType) {
        switch (nType) {
            case ScrollAnType.Default:
                return m_DefaultBGObj;
            case ScrollAnType.Admin://系统广播
                return null;
            case ScrollAnType.Player://玩家广播
                return null;
            default:
                return null;
        }
    }

    private void OnFinishTweenPosEvent() {
        // Drops the shown entry from the head of the queue, then frees the slot so that Update
        // starts the next entry.
        ChatData.RemoveAdminChat(0);
        m_Displaying = false;
        if(m_CurBackground != null) {
            m_CurBackground.SetActive(false);
        }
        m_ContentLabel.gameObject.SetActive(false);
    }
}
