/*
 * Shows one modal tips box that keeps requests on a stack, so the newest message is displayed and
 * older ones reappear as each is dismissed. Callers reach it through the static Show and Hide
 * methods or through the Messenger events registered in Awake. Both paths lead to the single
 * instance saved in a static field. Each request becomes a TipsBoxElem holding its text and
 * callbacks, is pushed, and HandleTips redraws from the top of the stack. A click pops the top
 * element and runs its matching callback, then HandleTips shows the next element or hides the box
 * when the stack is empty.
 */
using System.Collections.Generic;
using PrideLor.Client.Logic.Tips;
using UnityEngine;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Tips;

public class TipsBoxControl : MonoBehaviour
{
    [SerializeField]
    private UILabel m_TipsLabel;
    [SerializeField]
    private UILabel m_OKLabel;
    [SerializeField]
    private UILabel m_YesLabel;
    [SerializeField]
    private UIButtonMessage m_OkButton;
    [SerializeField]
    private UIButtonMessage m_YesButton;
    [SerializeField]
    private UIButtonMessage m_NoButton;
    [SerializeField]
    private UIDraggablePanel m_TipsPanel;
    /// <summary>
    /// Extra offset added to the label's y when the message is short enough not to scroll; see
    /// AdjustTips.
    /// </summary>
    [SerializeField]
    private float m_AdjustSize;
    /// <summary>
    /// Label y captured in Awake before any adjustment, and restored when the stack empties.
    /// </summary>
    private float m_TipsOriPos;
    /// <summary>
    /// Pending boxes, newest on top; only the top one is visible. Example: showing A then B
    /// displays B, and dismissing B brings A back.
    /// </summary>
    private Stack<TipsBoxElem> m_TipsBoxStack = new Stack<TipsBoxElem>();
    /// <summary>
    /// Base for one queued box. When m_bOkMode is true only the OK button shows, with m_strOK; when
    /// false, Yes and No show, with m_strYes. Cancel is the one action handled in both modes.
    /// </summary>
    abstract class TipsBoxElem
    {
        public bool m_bOkMode;
        public string m_strTips = string.Empty;
        public string m_strOK = string.Empty;
        public string m_strYes = string.Empty;

        public abstract void TipsBoxOnOK();
        public abstract void TipsBoxOnYes();
        public abstract void TipsBoxOnNO();
        public abstract void TipsBoxOnCancel();
    }
    /// <summary>
    /// Box whose callbacks take no argument. Each handler checks the mode first, so pressing Yes or
    /// No on an OK-mode box, or OK on a Yes/No box, does nothing. Null callbacks are skipped.
    /// </summary>
    class TipsBoxNoData : TipsBoxElem
    {
        public CallBKNoData m_OkCallback;
        public CallBKNoData m_YesCallback;
        public CallBKNoData m_NoCallback;
        public TipsBoxNoData(string strTips, string strOK, CallBKNoData okCallback)
        {
            m_bOkMode = true;
            m_strTips = strTips;
            m_strOK = strOK;
            m_OkCallback = okCallback;
        }
        public TipsBoxNoData(string strTips, string strYes, CallBKNoData yesCallback, CallBKNoData noCallback)
        {
            m_bOkMode = false;
            m_strTips = strTips;
            m_strYes = strYes;
            m_YesCallback = yesCallback;
            m_NoCallback = noCallback;
        }
        public override void TipsBoxOnOK()
        {
            if (m_bOkMode)
            {
                if (m_OkCallback != null)
                {
                    m_OkCallback();
                }
            }
        }
        public override void TipsBoxOnYes()
        {
            if (!m_bOkMode)
            {
                if (m_YesCallback != null)
                {
                    m_YesCallback();
                }
            }
        }
        public override void TipsBoxOnNO()
        {
            if (!m_bOkMode)
            {
                if (m_NoCallback != null)
                {
                    m_NoCallback();
                }
            }
        }
        /// <summary>
        /// In OK mode Cancel falls back to the OK callback, and in Yes/No mode to the No callback,
        /// so dismissing without a choice counts as declining.
        /// </summary>
        public override void TipsBoxOnCancel()
        {
            if (m_bOkMode)
            {
                if (m_OkCallback != null)
                {
                    m_OkCallback();
                }
            }
            else
            {
                if (m_NoCallback != null)
                {
                    m_NoCallback();
                }
            }
        }

    }
    /// <summary>
    /// Same dispatch as TipsBoxNoData, but each callback is passed the object stored beside it,
    /// e.g. m_YesCallback(m_YesData).
    /// </summary>
    class TipsBoxWithData : TipsBoxElem
    {
        public CallBKWithData m_OkCallback;
        public CallBKWithData m_YesCallback;
        public CallBKWithData m_NoCallback;
        public object m_OkData;
        public object m_YesData;
        public object m_NoData;
        public TipsBoxWithData(string strTips, string strOK, CallBKWithData okCallback, object okData)
        {
            m_bOkMode = true;
            m_strTips = strTips;
            m_strOK = strOK;
            m_OkCallback = okCallback;
            m_OkData = okData;
        }
        public TipsBoxWithData(string strTips, string strYes, CallBKWithData yesCallback, object yesData, CallBKWithData noCallback, object noData)
        {
            m_bOkMode = false;
            m_strTips = strTips;
            m_strYes = strYes;
            m_YesCallback = yesCallback;
            m_NoCallback = noCallback;
            m_YesData = yesData;
            m_NoData = noData;
        }
        public override void TipsBoxOnOK()
        {
            if (m_bOkMode)
            {
                if (m_OkCallback != null)
                {
                    m_OkCallback(m_OkData);
                }
            }
        }
        public override void TipsBoxOnYes()
        {
            if (!m_bOkMode)
            {
                if (m_YesCallback != null)
                {
                    m_YesCallback(m_YesData);
                }
            }
        }
        public override void TipsBoxOnNO()
        {
            if (!m_bOkMode)
            {
                if (m_NoCallback != null)
                {
                    m_NoCallback(m_NoData);
                }
            }
        }
        public override void TipsBoxOnCancel()
        {
            if (m_bOkMode)
            {
                if (m_OkCallback != null)
                {
                    m_OkCallback(m_OkData);
                }
            }
            else
            {
                if (m_NoCallback != null)
                {
                    m_NoCallback(m_NoData);
                }
            }
        }

    }

    /// <summary>
    /// The live instance, set in Awake and cleared in OnDestroy; every static entry point does
    /// nothing while it is null.
    /// </summary>
    static TipsBoxControl s_TipsBoxControl = null;
    //-----------------private---------------------//

    private void Awake()
    {
        s_TipsBoxControl = this;
        // Kept across scene loads so the static and message entry points stay valid.
        DontDestroyOnLoad(gameObject);
        // Each event name is bound to the ShowOKTipsBox or ShowYesNoTipsBox overload whose
        // parameters match the Messenger's type arguments; OnDestroy must remove each one with the
        // same types.
        Messenger<string, CallBKNoData>.AddListener("TIPBOX_SHOW_OK_PARAM2", ShowOKTipsBox);
        Messenger<string, string, CallBKNoData>.AddListener("TIPBOX_SHOW_OK_PARAM2_2", ShowOKTipsBox);
        Messenger<string, CallBKWithData, object>.AddListener("TIPBOX_SHOW_OK_PARAM3", ShowOKTipsBox);
        Messenger<string, string, CallBKWithData, object>.AddListener("TIPBOX_SHOW_OK_PARAM4", ShowOKTipsBox);
        Messenger<string, CallBKNoData, CallBKNoData>.AddListener("TIPBOX_SHOW_YRSNO_PARAM3", ShowYesNoTipsBox);
        Messenger<string, string, CallBKNoData, CallBKNoData>.AddListener("TIPBOX_SHOW_YRSNO_PARAM4", ShowYesNoTipsBox);
        Messenger<string, CallBKWithData, object, CallBKWithData, object>.AddListener("TIPBOX_SHOW_YRSNO_PARAM5", ShowYesNoTipsBox);
        Messenger<string, string, CallBKWithData, object, CallBKWithData, object>.AddListener("TIPBOX_SHOW_YRSNO_PARAM6", ShowYesNoTipsBox);
        Messenger.AddListener("TIPBOX_Hide", HideAllTipsBox);

        GlobalFunc.SetFont(gameObject); 
        gameObject.SetActive(false);
        if (m_TipsLabel != null)
        {
            // Captured before AdjustTips ever moves the label, so this is the layout's resting y.
            m_TipsOriPos = m_TipsLabel.cachedTransform.localPosition.y;
        }
    }
    private void OnDestroy()
    {
        s_TipsBoxControl = null;
        Messenger<string, CallBKNoData>.RemoveListener("TIPBOX_SHOW_OK_PARAM2", ShowOKTipsBox);
        Messenger<string, string, CallBKNoData>.RemoveListener("TIPBOX_SHOW_OK_PARAM2_2", ShowOKTipsBox);
        Messenger<string, CallBKWithData, object>.RemoveListener("TIPBOX_SHOW_OK_PARAM3", ShowOKTipsBox);
        Messenger<string, string, CallBKWithData, object>.RemoveListener("TIPBOX_SHOW_OK_PARAM4", ShowOKTipsBox);
        Messenger<string, CallBKNoData, CallBKNoData>.RemoveListener("TIPBOX_SHOW_YRSNO_PARAM3", ShowYesNoTipsBox);
        Messenger<string, string, CallBKNoData, CallBKNoData>.RemoveListener("TIPBOX_SHOW_YRSNO_PARAM4", ShowYesNoTipsBox);
        Messenger<string, CallBKWithData, object, CallBKWithData, object>.RemoveListener("TIPBOX_SHOW_YRSNO_PARAM5", ShowYesNoTipsBox);
        Messenger<string, string, CallBKWithData, object, CallBKWithData, object>.RemoveListener("TIPBOX_SHOW_YRSNO_PARAM6", ShowYesNoTipsBox);
        Messenger.RemoveListener("TIPBOX_Hide", HideAllTipsBox);
    }
    //--------------------public--------------------
    public static void ShowOKTipsBox(string strTips, CallBKNoData okCallback = null)
    {
        if (s_TipsBoxControl != null)
        {
            string strOK = SystemTips.GetTipsContent("All_OkYes");
            s_TipsBoxControl.ShowOKBoxNoData(strTips, strOK, okCallback);
        }
    }

    public static void ShowOKTipsBox(string strTips, string strOK, CallBKNoData okCallback)
    {
        if (s_TipsBoxControl != null)
        {
            s_TipsBoxControl.ShowOKBoxNoData(strTips, strOK, okCallback);
        }
    }

    public static void ShowOKTipsBox(string strTips, CallBKWithData okCallback, object okData)
    {
        if (s_TipsBoxControl != null)
        {
            string strOK = SystemTips.GetTipsContent("All_OkYes");
            s_TipsBoxControl.ShowOKBoxWithData(strTips, strOK, okCallback, okData);
        }
    }
    public static void ShowOKTipsBox(string strTips, string strOK, CallBKWithData okCallback, object okData)
    {
        if (s_TipsBoxControl != null)
        {   
            s_TipsBoxControl.ShowOKBoxWithData(strTips, strOK, okCallback, okData);
        }
    }

    /// <summary>
    /// Yes/No overloads; those without strYes label the Yes button with the All_OkYes text.
    /// noCallback may be null, and then No and Cancel just close the box.
    /// </summary>
    public static void ShowYesNoTipsBox(string strTips, CallBKNoData yesCallback, CallBKNoData noCallback = null)
    {
        if (s_TipsBoxControl != null)
        {
            string strOK = SystemTips.GetTipsContent("All_OkYes");
            s_TipsBoxControl.ShowYesNoBox(strTips, strOK, yesCallback, noCallback);
        }
    }
    public static void ShowYesNoTipsBox(string strTips, string strYes, CallBKNoData yesCallback, CallBKNoData noCallback)
    {
        if (s_TipsBoxControl != null)
        {
            s_TipsBoxControl.ShowYesNoBox(strTips, strYes, yesCallback, noCallback);
        }
    }

    public static void ShowYesNoTipsBox(string strTips, CallBKWithData yesCallback, object yesData, CallBKWithData noCallback, object noData)
    {
        if (s_TipsBoxControl != null)
        {
            string strOK = SystemTips.GetTipsContent("All_OkYes");
            s_TipsBoxControl.ShowYesNoBox(strTips, strOK, yesCallback, yesData,noCallback,noData);
        }
    }
    public static void ShowYesNoTipsBox(string strTips, string strYes, CallBKWithData yesCallback, object yesData, CallBKWithData noCallback, object noData)
    {
        if (s_TipsBoxControl != null)
        {
            s_TipsBoxControl.ShowYesNoBox(strTips, strYes, yesCallback, yesData, noCallback, noData);
        }
    }

    /// <summary>
    /// Runs Cancel for every pending box, then hides the panel.
    /// </summary>
    public static void HideAllTipsBox()
    {
        if (s_TipsBoxControl != null)
        {
            s_TipsBoxControl.HideAllBox();
        }
    }
    //-----------------private---------------------//
    void ShowOKBoxNoData(string strTips, string strOK, CallBKNoData okCallback)
    {
        // Each Show variant pushes onto the top and redraws at once, so a box requested while
        // another is visible covers it until dismissed.
        TipsBoxNoData TipsBox = new TipsBoxNoData(strTips, strOK, okCallback);
        m_TipsBoxStack.Push(TipsBox);
        HandleTips();
    }
    void ShowOKBoxWithData(string strTips, string strOK, CallBKWithData okCallback, object okData)
    {
        TipsBoxWithData TipsBox = new TipsBoxWithData(strTips, strOK, okCallback, okData);
        m_TipsBoxStack.Push(TipsBox);
        HandleTips();
    }
    void ShowYesNoBox(string strTips, string strYes, CallBKNoData yesCallback, CallBKNoData noCallback)
    {
        TipsBoxNoData TipsBox = new TipsBoxNoData(strTips, strYes, yesCallback, noCallback);
        m_TipsBoxStack.Push(TipsBox);
        HandleTips();
    }
    void ShowYesNoBox(string strTips, string strYes, CallBKWithData yesCallback, object yesData, CallBKWithData noCallback, object noData)
    {
        TipsBoxWithData TipsBox = new TipsBoxWithData(strTips, strYes, yesCallback, yesData, noCallback, noData);
        m_TipsBoxStack.Push(TipsBox);
        HandleTips();
    }
    void HideAllBox()
    {
        // Pops newest first, so cancel callbacks run in reverse order of request. The count is
        // checked again on each pass, so a box pushed by one of those callbacks is also popped and
        // cancelled here.
        while (m_TipsBoxStack.Count > 0)
        {
            TipsBoxElem TipsBox = m_TipsBoxStack.Pop();
            TipsBox.TipsBoxOnCancel();
        }
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Copies the element's text and shows exactly one button set. Only the visible button's label
    /// is written.
    /// </summary>
    void SetTipsBox(TipsBoxElem tipsBox)
    {
        m_TipsLabel.text = tipsBox.m_strTips;
        // Scrolls the panel back to its start so the scroll offset of a previous long message does
        // not carry over.
        m_TipsPanel.ResetPosition();
        if (tipsBox.m_bOkMode)
        {
            m_OkButton.gameObject.SetActive(true);
            m_YesButton.gameObject.SetActive(false);
            m_NoButton.gameObject.SetActive(false);
            m_OKLabel.text = tipsBox.m_strOK;
        }
        else
        {
            m_OkButton.gameObject.SetActive(false);
            m_YesButton.gameObject.SetActive(true);
            m_NoButton.gameObject.SetActive(true);
            m_YesLabel.text = tipsBox.m_strYes;
        }
    }
    /// <summary>
    /// Positions the message label. When isNeedRefresh is true and the text fits without vertical
    /// scrolling, y becomes clipRange.y plus twice clipSoftness.y plus m_AdjustSize, e.g. 10 + 2 ×
    /// 4 + 5 = 23. When the text needs scrolling, the label keeps its current position. When
    /// isNeedRefresh is false, the y from Awake is restored.
    /// </summary>
    void AdjustTips(bool isNeedRefresh)
    {
        if (m_TipsLabel != null)
        {
            Vector3 title_pos = m_TipsLabel.cachedTransform.localPosition;
            if (isNeedRefresh)
            {
                if (!m_TipsPanel.shouldMoveVertically)
                {
                    title_pos.y = m_TipsPanel.panel.clipRange.y + m_TipsPanel.panel.clipSoftness.y * 2f + m_AdjustSize;
                }
            }
            else
            {
                title_pos.y = m_TipsOriPos;
            }
            m_TipsLabel.cachedTransform.localPosition = title_pos;
        }
    }
    /// <summary>
    /// Redraws from the stack: it activates the box and fills it from the top element without
    /// popping it. When nothing is left, it restores the label and hides.
    /// </summary>
    void HandleTips()
    {
        if (m_TipsBoxStack.Count > 0)
        {
            gameObject.SetActive(true);
            TipsBoxElem tipsbox = m_TipsBoxStack.Peek();
            SetTipsBox(tipsbox);
            AdjustTips(true);
        }
        else
        {
            AdjustTips(false);
            gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Pops before calling the callback, so a callback that shows a new box pushes it onto the
    /// remaining stack. The HandleTips call below then shows that new box or the next older one, or
    /// hides the box.
    /// </summary>
    void OnClickOK()
    {
        if (m_TipsBoxStack.Count > 0)
        {
            TipsBoxElem tipsbox = m_TipsBoxStack.Pop();
            tipsbox.TipsBoxOnOK();
        }
        HandleTips();
    }
    void OnClickYes()
    {
        if (m_TipsBoxStack.Count > 0)
        {
            TipsBoxElem tipsbox = m_TipsBoxStack.Pop();
            tipsbox.TipsBoxOnYes();
        }
        HandleTips();
    }
    void OnClickNo()
    {
        if (m_TipsBoxStack.Count > 0)
        {
            TipsBoxElem tipsbox = m_TipsBoxStack.Pop();
            tipsbox.TipsBoxOnNO();
        }
        HandleTips();
    }
    /// <summary>
    /// Runs the OK callback in OK mode or the No callback otherwise, then moves on like the other
    /// clicks.
    /// </summary>
    void OnClickCancel()
    {
        if (m_TipsBoxStack.Count > 0)
        {
            TipsBoxElem tipsbox = m_TipsBoxStack.Pop();
            tipsbox.TipsBoxOnCancel();
        }
        HandleTips();
    }
}
