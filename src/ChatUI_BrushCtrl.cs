/*
 * Drives the auto-send horn panel. The user types content and a repeat count. Play confirms and
 * starts the run through ChatData, pause saves and pauses it, and cancel stops it after a
 * confirmation. SetAutoUIState rebuilds every control from ChatData.CurrentState, the saved
 * content and count, and GetHornCount. It is called after each action, on the messenger event and
 * on server auto-chat replies. Update polls input focus to keep the character counter current and
 * to validate the count field when it loses focus, and while a run is active it mirrors the
 * remaining count every frame.
 */
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Chat;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Common.Messengers;

/// <summary>
/// Button and input callbacks such as OnClickPlayBtn and OnStartInput have no callers shown here,
/// so they are expected to be wired from the scene.
/// </summary>
public class ChatUI_BrushCtrl : NetMonoBehaviour 
{
    /// <summary>
    /// 刷喇叭内容
    /// </summary>
    [SerializeField]
    private UIInput m_InputChatContent = null;

    /// <summary>
    /// 刷喇叭局数
    /// </summary>
    [SerializeField]
    private UIInput m_InputChatCount = null;

    /// <summary>
    /// 刷喇叭输入区域字数统计
    /// </summary>
    [SerializeField]
    private UILabel m_LabelWordCount = null;

    /// <summary>
    /// 播放按钮
    /// </summary>
    [SerializeField]
    private GameObject m_BtnPlay = null;

    /// <summary>
    /// 暂停按钮
    /// </summary>
    [SerializeField]
    private GameObject m_BtnPause = null;

    /// <summary>
    /// 阻挡区域
    /// </summary>
    [SerializeField]
    private GameObject m_Blocking = null;

    /// <summary>
    /// 喇叭数量提示
    /// </summary>
    [SerializeField]
    private UILabel m_HornNumber = null;

    [SerializeField]
    private UIImageButton m_CancelBtn = null;

    /// <summary>
    /// 正在输入刷喇叭内容
    /// </summary>
    private bool m_IsInputChat = false;

    /// <summary>
    /// 围绕内容最大宽度
    /// </summary>
    private int m_MaxTipsLength = 10;

    /// <summary>
    /// The listener is added here and removed in OnDisable, so a panel that is re-enabled holds
    /// exactly one registration.
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();
        Messenger.AddListener("Chat_AutoSpeech_Accumlate", RefreshAuto);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        Messenger.RemoveListener("Chat_AutoSpeech_Accumlate", RefreshAuto);
    }

    /// <summary>
    /// Network handlers are registered once, at Start, not on each enable.
    /// </summary>
    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AutoChatResponse, OnRecvAutoChat);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_BUYRESULT, RefreshAfterBuy);
    }

    /// <summary>
    /// 设置状态
    /// </summary>
    public void SetAutoUIState()
    {
        // Only an empty content field is refilled from the saved content, so text the user has
        // typed is kept.
        if (string.IsNullOrEmpty(m_InputChatContent.text))
        {
            m_InputChatContent.text = ChatData.AutoSpeechContent;
        }
        // The count field is capped by the horn count. AutoSpeechCount 10 with 3 horns shows "3",
        // and with 0 horns shows empty. AutoSpeechCount 5 with 8 horns shows "5". A count of 0
        // shows empty.
        uint butSpeakerCount = GetHornCount();
        if (ChatData.AutoSpeechCount >= butSpeakerCount)
        {
            if (butSpeakerCount != 0)
            {
                m_InputChatCount.text = butSpeakerCount.ToString();
            }
            else
            {
                m_InputChatCount.text = string.Empty;
            }
        }
        else if (ChatData.AutoSpeechCount != 0)
        {
            m_InputChatCount.text = ChatData.AutoSpeechCount.ToString();
        }
        else
        {
            m_InputChatCount.text = string.Empty;
        }
        
        // While a run is active the inputs are greyed, the blocking overlay covers them and the
        // pause button replaces play.
        if (ChatData.CurrentState == AutoSpeechState.Speeching)
        {
            m_InputChatContent.label.color = Color.grey;
            m_InputChatCount.label.color = Color.grey;
            m_Blocking.SetActive(true);
            m_BtnPlay.SetActive(false);
            m_BtnPause.SetActive(true);
        }
        else
        {
            m_InputChatContent.label.color = Color.white;
            m_InputChatCount.label.color = Color.white;
            m_Blocking.SetActive(false);
            m_BtnPlay.SetActive(true);
            m_BtnPause.SetActive(false);
        }

        // The character count is halved with integer division, so 9 counts as 4. The result is
        // shown against a limit of 35.
        m_LabelWordCount.text = (m_InputChatContent.curCharCount / 2) + "/" + 35.ToString();


        RefreshHornHint();
        // Cancel is enabled only while paused.
        if (ChatData.CurrentState == AutoSpeechState.Pause)
        {
            m_CancelBtn.isEnabled = true;
        }
        else
        {
            m_CancelBtn.isEnabled = false;
        }
    }

    /// <summary>
    /// 刷新刷喇叭剩余数量提示
    /// </summary>
    public void RefreshHornHint()
    {
        uint count = GetHornCount();
        m_HornNumber.text = count.ToString();
    }

    /// <summary>
    /// 接收自动喇叭的返回消息处理
    /// </summary>
    /// <param name="pMsgBase"></param>
    private void OnRecvAutoChat(GameMsgBase pMsgBase)
    {
        // 该协议用于判断刷喇叭是否发送成功
        if (ChatData.AutoSpeechCount != 0)
        {
            // While a run still has sends left, a horn count of zero shows a tip, saves the run,
            // pauses it and refreshes the panel.
            uint butSpeakerCount = GetHornCount();
            if (butSpeakerCount == 0)
            {
                string content = SystemTips.GetTipsContent("AutoChat_HornIsOver");
                TipsBoxMgr.ShowOKTipsBox(content);
                ChatData.WriteAutoSpeech2File();
                ChatData.PauseAutoSpeech();
                SetAutoUIState();
            }
        }
        // Once the run's count reaches zero the panel is refreshed to its idle state.
        if (ChatData.AutoSpeechCount == 0)
        {
            SetAutoUIState();
        }
    }
    void Update()
    {
        // The counter is updated only while the content field has focus.
        if (m_InputChatContent.selected)
        {
            m_LabelWordCount.text = (m_InputChatContent.curCharCount / 2) + "/" + 35.ToString();
        }
        // Count validation is driven by polling: the first frame after the count field loses focus
        // runs OnFinishInput once.
        if (m_IsInputChat == true && !m_InputChatCount.selected)
        {
            OnFinishInput();
        }
        // While a run is active, the remaining count and the horn total are rewritten every frame.
        if (ChatData.CurrentState == AutoSpeechState.Speeching)
        {
            RefreshHornHint();
            m_InputChatCount.text = ChatData.AutoSpeechCount.ToString();
            m_InputChatCount.label.color = Color.grey;
        }
    }

    private void RefreshAuto()
    {
        // Clearing the field first makes SetAutoUIState refill it from ChatData.AutoSpeechContent.
        m_InputChatContent.text = string.Empty;
        SetAutoUIState();
    }

    private void RefreshAfterBuy(GameMsgBase msg)
    {
        GameMsg_S2C_MallMallBuyResult info = msg as GameMsg_S2C_MallMallBuyResult;
        if (info != null)
        {
            // Only a result of 0 refreshes the horn count. Other results are ignored.
            if (info.nResult == 0)
            {
                RefreshHornHint();
            }
        }
    }

    private uint GetHornCount()
    {
        // This is 0 when there is no main player or item store.
        uint hornCount = 0;
        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        if (mainPlayer != null && mainPlayer.RoleItem != null)
        {
            hornCount = mainPlayer.RoleItem.GetAllItemTotalCount(32002);
        }
        return hornCount;
    }

    private void OnStartInput()
    {
        m_IsInputChat = true;
    }

    /// <summary>
    /// Non-numeric text clears the field. A number above a non-zero horn count is capped, so "12"
    /// with 5 horns becomes "5". With 0 horns the number is left as typed.
    /// </summary>
    private void OnFinishInput()
    {
        m_IsInputChat = false;
        string temp = m_InputChatCount.text;
        int count = 0;
        bool is_Digit = int.TryParse(temp, out count);
        if (is_Digit)
        {
            uint butSpeakerCount = GetHornCount();
            if (butSpeakerCount != 0 && count > butSpeakerCount)
            {
                m_InputChatCount.text = butSpeakerCount.ToString();
            }
        }
        else
        {
            m_InputChatCount.text = string.Empty;
        }
    }

    /// <summary>
    /// Checks run in order: empty content shows a tip, a non-numeric or zero count shows a tip, no
    /// horns offers a purchase, and otherwise a confirmation leads to AutoSendContent.
    /// </summary>
    private void OnClickPlayBtn()
    {
        string msgStr = string.Empty;
        string tempStr = string.Empty;
        string tempContent = m_InputChatContent.text;
        string temp = m_InputChatCount.text;
        if (!string.IsNullOrEmpty(tempContent))
        {
            uint butSpeakerCount = GetHornCount();
            if (butSpeakerCount != 0)
            {
                int count = 0;
                bool isDigit = int.TryParse(temp, out count);
                if (!isDigit || count == 0)
                {
                    tempStr = SystemTips.GetTipsContent("AutoChat_EffectDigit");
                    TipsBoxMgr.ShowOKTipsBox(tempStr);
                }
                else
                {
                    // The preview is cut when the halved character count exceeds m_MaxTipsLength.
                    // It keeps the first m_MaxTipsLength characters of the text and appends "...".
                    if (m_InputChatContent.curCharCount / 2 > m_MaxTipsLength)
                    {
                        msgStr = m_InputChatContent.text.Substring(0, m_MaxTipsLength) + "...";
                    }
                    else
                    {
                        msgStr = m_InputChatContent.text;
                    }

                    tempStr = SystemTips.GetTipsContent("AutoChat_ConfirmTips", new string[3] { string.Empty, msgStr, count.ToString() });
                    // The count is boxed as an int here, and AutoSendContent unboxes it as an int.
                    TipsBoxMgr.ShowYesNoTipsBox(tempStr, AutoSendContent, count);
                }
            }
            else
            {
                int count = 0;
                bool isDigit = int.TryParse(temp, out count);
                if (!isDigit || count == 0)
                {
                    tempStr = SystemTips.GetTipsContent("AutoChat_EffectDigit");
                    TipsBoxMgr.ShowOKTipsBox(tempStr);
                }
                else
                {
                    tempStr = SystemTips.GetTipsContent("Chat_HasNoBigSpeaker");
                    // The item id is passed boxed as a uint, which OnGotoMallCart unboxes as a
                    // uint.
                    TipsBoxMgr.ShowYesNoTipsBox(tempStr, SystemTips.GetTipsContent("All_Buy"), OnGotoMallCart, 32002u);
                }
            }
        }
        else
        {
            tempStr = SystemTips.GetTipsContent("AutoChat_EmptyContent");
            TipsBoxMgr.ShowOKTipsBox(tempStr);
        }
    }

    void AutoSendContent(object obj)
    {
        int inputCount = (int)obj;
        // The horn count is read again at confirmation time rather than reused from the click.
        uint butSpeakerCount = GetHornCount();
        if (inputCount <= butSpeakerCount)
        {
            string tempStr = m_InputChatContent.text;
            ChatData.StartAutoSpeech(tempStr, inputCount);
            SetAutoUIState();
        }
        else
        {
            string temp = SystemTips.GetTipsContent("AutoChat_HornNotEnough", new string[2] { string.Empty, inputCount.ToString() });
            TipsBoxMgr.ShowOKTipsBox(temp, RefreshHornCount);
        }
    }

    /// <summary>
    /// 刷新喇叭次数
    /// </summary>
    void RefreshHornCount()
    {
        uint butSpeakerCount = GetHornCount();
        m_InputChatCount.text = butSpeakerCount.ToString();
    }

    private void OnClickPauseBtn()
    {
        // The run is saved before it is paused.
        ChatData.WriteAutoSpeech2File();
        ChatData.PauseAutoSpeech();
        SetAutoUIState();
    }

    /// <summary>
    /// 按下取消按钮
    /// </summary>
    public void OnClickCancel()
    {
        // Nothing happens when no run exists. Otherwise ComfirmCancel runs only after the user
        // confirms.
        if (ChatData.CurrentState != AutoSpeechState.Close)
        {
            string temp = SystemTips.GetTipsContent("AutoChat_ConfirmCancel");
            TipsBoxMgr.ShowYesNoTipsBox(temp, ComfirmCancel);
        }
    }

    /// <summary>
    /// 按下确定取消按钮
    /// </summary>
    public void ComfirmCancel()
    {
        // The run is stopped before WriteOriAutoSpeech2File is called.
        ChatData.StopAutoSpeech();
        ChatData.WriteOriAutoSpeech2File();

        // Because the field is cleared, SetAutoUIState refills it from ChatData.AutoSpeechContent.
        m_InputChatContent.text = string.Empty;
        SetAutoUIState();
    }

    /// <summary>
    /// 打开商城购物车购买小喇叭
    /// </summary>
    private void OnGotoMallCart(object idObj)
    {
        // The unbox requires the boxed value to be a uint, as passed at the purchase prompt.
        uint id = (uint)idObj;
        CartControl.CallMallCart(CartControl.CartType.UseToChat, new System.Collections.Generic.List<uint>() { id });
    }
}
