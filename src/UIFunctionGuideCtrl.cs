/*
 * Shows the guide bubble: a text panel with an optional arrow, a head icon, a click or long-press
 * finger, an input blocker and a close button. It is driven by two Messenger events.
 * FUNCTIONGUIDE_SHOW carries a FunctionGuideInfo whose mParams array is read by position for each
 * show type and passed to Attach. Attach re-parents the content under the target, wraps the text,
 * sizes the background and places the arrow and head. FUNCTIONGUIDE_HIDE, or Close without a
 * handler, calls Dettach to put content and fingers back under their first parent and hide them.
 * Continue and Close clicks go to the handler from the latest show.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Data.Chat;

public class UIFunctionGuideCtrl : MonoBehaviour
{
    /// <summary>
    /// Wrap width for each text line, in the same units as printed character width times label
    /// scale.
    /// </summary>
    [SerializeField]
    private float m_ScreenWidth = 150.0f;
    [SerializeField]
    private Transform m_Content;
    [SerializeField]
    private UILabel m_txtData;
    [SerializeField]
    private UISprite m_picBackGround;
    [SerializeField]
    private GameObject m_objArrowT;
    [SerializeField]
    private GameObject m_objArrowB;
    [SerializeField]
    private GameObject m_objArrowL;
    [SerializeField]
    private GameObject m_objArrowR;
	[SerializeField]
    private TweenPosition m_ArrowTween;
    [SerializeField]
    private GameObject m_objHead;
    /// <summary>
    /// Head anchor points indexed by direction: 0 for R2L, 1 for L2R, 2 for T2B, and 3 for both B2T
    /// and no arrow.
    /// </summary>
    [SerializeField]
    private GameObject[] m_arrPos;

    [SerializeField]
    private GameObject m_Blocking;
    [SerializeField]
    private GameObject m_ClickFinger;
    [SerializeField]
    private GameObject m_LongPressFinger;
    [SerializeField]
    private GameObject m_BtnClose;

    /// <summary>
    /// Original parent of m_Content, captured before any Attach, so Dettach can return the content
    /// and both fingers to it.
    /// </summary>
    private Transform m_parentTrans;
    /// <summary>
    /// Set on each show and not cleared by Dettach, so clicks go to the handler from the most
    /// recent show.
    /// </summary>
    private IFunctionHandler mGuideHandler;
    
    void Awake()
    {
        GlobalFunc.SetFont(gameObject);
        m_parentTrans = m_Content.parent;
        // At startup the content is still under its first parent, so Dettach skips the reset block
        // and only hides the fingers, blocker and close button.
        Dettach();

        Messenger<object>.AddListener("FUNCTIONGUIDE_SHOW", OnShow);
        Messenger.AddListener("FUNCTIONGUIDE_HIDE", Dettach);
    }

    void OnDestroy()
    {
        Messenger<object>.RemoveListener("FUNCTIONGUIDE_SHOW", OnShow);
        Messenger.RemoveListener("FUNCTIONGUIDE_HIDE", Dettach);
    }

    /// <summary>
    /// Anything that is not a FunctionGuideInfo is ignored. If mParams is too short for its type,
    /// Attach is skipped, but the blocker, finger and handler settings below are still applied.
    /// </summary>
    void OnShow(object obj)
    {
        FunctionGuideInfo guideInfo = obj as FunctionGuideInfo;

        if (guideInfo != null)
        {
            bool showBlocking = false;
            bool showClickTip = false;
            bool showLongPressTip = false;

            m_BtnClose.SetActive(guideInfo.mCanStop);

            if(guideInfo != null)
            {
                string txt = guideInfo.mTips;

                Vector3 addOffset = Vector3.zero;
                bool useAddOffset = false;

                if (guideInfo.mShowType == FunctionGuideShowType.Dialog)
                {
                    showBlocking = true;

                    string addTxt = null;

                    // Dialog layout: [0] extra text, [1] own-offset flag, [2] offset. With no
                    // target node, the content stays under this object on the UI layer.
                    if (guideInfo.mParams.Length >= 3)
                    {
                        addTxt = (string)guideInfo.mParams[0];
                        useAddOffset = (bool)guideInfo.mParams[1];
                        addOffset = (Vector3)guideInfo.mParams[2];
                        Attach(txt, addTxt, null, GuideArrowDir.None, false, Vector3.zero, Vector3.zero, GameLayer.UI, useAddOffset, addOffset);
                    }
                }
                else if (guideInfo.mShowType == FunctionGuideShowType.DialogWithArrow)
                {
                    // Arrow layout: [0] target node, [1] arrow direction, [2] layer, [3] extra
                    // text, [4] own-offset flag, [5] offset, [6] whether to show the blocker.
                    if (guideInfo.mParams.Length >= 7)
                    {
                        Transform arrowNode = (Transform)guideInfo.mParams[0];
                        GuideArrowDir arrowDir = (GuideArrowDir)guideInfo.mParams[1];
                        GameLayer gameLayer = (GameLayer)guideInfo.mParams[2];
                        string addTxt = (string)guideInfo.mParams[3];
                        useAddOffset = (bool)guideInfo.mParams[4];
                        addOffset = (Vector3)guideInfo.mParams[5];
                        showBlocking = (bool)guideInfo.mParams[6];

                        Attach(txt, addTxt, arrowNode, arrowDir, false, Vector3.zero, Vector3.zero, gameLayer, useAddOffset, addOffset);
                    }
                }
                else if(guideInfo.mShowType == FunctionGuideShowType.DialogWithFinger
                    || guideInfo.mShowType == FunctionGuideShowType.DialogWithLongPress)
                {
                    // Finger layout: [0] finger target, [1] and [2] corners passed to
                    // GuideBlockControl.ShowBlock, [3] direction, [4] layer, [5] own-offset flag,
                    // [6] offset. Attach is told to block, and no extra text is shown.
                    if (guideInfo.mParams.Length >= 7)
                    {
                        Transform fingerNode = (Transform)guideInfo.mParams[0];
                        Vector3 posTL = (Vector3)guideInfo.mParams[1];
                        Vector3 posBR = (Vector3)guideInfo.mParams[2];
                        GuideArrowDir arrowDir = (GuideArrowDir)guideInfo.mParams[3];
                        GameLayer gameLayer = (GameLayer)guideInfo.mParams[4];
                        useAddOffset = (bool)guideInfo.mParams[5];
                        addOffset = (Vector3)guideInfo.mParams[6];
                        Attach(guideInfo.mTips, string.Empty, fingerNode, arrowDir, true, posTL, posBR, gameLayer, useAddOffset, addOffset);
                        if (guideInfo.mShowType == FunctionGuideShowType.DialogWithFinger)
                        {
                            showClickTip = true;
                            // The finger is re-parented to the target so it moves with it. Dettach
                            // puts back both the click finger and the long-press finger.
                            m_ClickFinger.transform.parent = fingerNode;
                            m_ClickFinger.transform.localScale = Vector3.one;
                            m_ClickFinger.transform.localPosition = new Vector3(0f, -10f, -20f);
                        }
                        else
                        {
                            showLongPressTip = true;
                            m_LongPressFinger.transform.parent = fingerNode;
                            m_LongPressFinger.transform.localScale = Vector3.one;
                            m_LongPressFinger.transform.localPosition = new Vector3(0f, 0f, -20);
                        }
                    }

                    // All arrows are hidden after Attach may have enabled one, so in finger modes
                    // only the finger points at the target.
                    m_objArrowL.gameObject.SetActive(false);
                    m_objArrowB.gameObject.SetActive(false);
                    m_objArrowT.gameObject.SetActive(false);
                    m_objArrowR.gameObject.SetActive(false);
                }

                // Applied after every branch, so each show sets all three of these, turning off
                // any left on by the previous show.
                m_Blocking.SetActive(showBlocking);
                m_ClickFinger.SetActive(showClickTip);
                m_LongPressFinger.SetActive(showLongPressTip);
                mGuideHandler = guideInfo.mHandler;
            }
        }
    }

    /// <summary>
    /// Resets the content only if Attach moved it: parent, transform and layer (set back to UI for
    /// the whole object) are restored and the content is hidden. The fingers are always
    /// re-parented, and everything is hidden, including the block.
    /// </summary>
    void Dettach()
    {
        if (m_Content != null && m_Content.parent != m_parentTrans)
        {
            m_Content.parent = m_parentTrans;
            m_Content.localPosition = Vector3.zero;
            m_Content.localRotation = Quaternion.Euler(0f, 0f, 0f);
            m_Content.localScale = Vector3.one;
            CommonFunc.SetLayer(gameObject, GameLayer.UI);
            m_Content.gameObject.SetActive(false);
        }

        m_ClickFinger.transform.parent = m_parentTrans;
        m_LongPressFinger.transform.parent = m_parentTrans;
        m_Blocking.SetActive(false);
        m_ClickFinger.SetActive(false);
        m_LongPressFinger.SetActive(false);
        m_BtnClose.SetActive(false);

        GuideBlockControl.HideBlock();
    }

    /// <summary>
    /// The content goes under this object first (for the layer change), then under arrowNode when
    /// one is given. The Scene_UI layer turns it 180° about Y. The text is filtered and wrapped
    /// before the background scale is read, because wrapping sets the background height. The
    /// direction then chooses the position, the visible arrow, the tween target and the head
    /// anchor.
    /// </summary>
    void Attach(string strTxt, string addTxt, Transform arrowNode, GuideArrowDir arrowDir, bool isBlocking, Vector3 posTL, Vector3 posBR, GameLayer gameLayer, bool useOwnOffset, Vector3 offset)
    {
        m_Content.parent = transform;
        CommonFunc.SetLayer(gameObject, gameLayer);

        if (arrowNode != null)
        {
            m_Content.parent = arrowNode;
        }

        if(gameLayer == GameLayer.Scene_UI)
        {
            m_Content.localRotation = Quaternion.Euler(0f, 180f, 0f);
        }
        else
        {
            m_Content.localRotation = Quaternion.Euler(0f, 0f, 0f);
        }
        m_Content.localScale = Vector3.one;

		string filterContent = CChatDenyMgr.FilterChatDeny(strTxt);
        // Must come before BackScale is read: it resizes the background to fit the wrapped lines.
        HandleInputText(filterContent, addTxt, m_ScreenWidth, m_txtData.cachedTransform.localScale.x);

        Vector3 BackScale = m_picBackGround.cachedTransform.localScale;
        // Half the background size, with z pushed to -20; this is the base position when the
        // caller supplies its own offset.
        Vector3 offset2 = Vector3.Scale(BackScale, new Vector3(0.5f, 0.5f, 0));
        offset2.z = -20;
        Vector3 NewPos = Vector3.zero;

        if (arrowDir == GuideArrowDir.R2L)
        {
            if(useOwnOffset)
            {
                NewPos = offset2 + offset;
            }
            else
            {
                // Places the panel right of the target; for example, background width 300 gives x
                // 350. The background's local y is -height/2, so y becomes height/4 (120 high
                // gives 30).
                NewPos = new Vector3(BackScale.x * 1 + 50, m_picBackGround.cachedTransform.localPosition.y * -0.5f, -20);
            }
            m_Content.transform.localPosition = NewPos;
            m_objArrowL.gameObject.SetActive(true);
            m_objArrowB.gameObject.SetActive(false);
            m_objArrowT.gameObject.SetActive(false);
            m_objArrowR.gameObject.SetActive(false);
            m_ArrowTween.to = new Vector3(-20, 0, 0);
            m_objHead.transform.position = m_arrPos[0].transform.position;
        }
        else if (arrowDir == GuideArrowDir.L2R)
        {
            if (useOwnOffset)
            {
                NewPos = offset2 + offset;
            }
            else
            {
                NewPos = new Vector3(-50, m_picBackGround.transform.localPosition.y * -0.5f, -20);
            }
            m_Content.transform.localPosition = NewPos;
            m_objArrowL.gameObject.SetActive(false);
            m_objArrowB.gameObject.SetActive(false);
            m_objArrowT.gameObject.SetActive(false);
            m_objArrowR.gameObject.SetActive(true);
            m_ArrowTween.to = new Vector3(20, 0, 0);
            m_objHead.transform.position = m_arrPos[1].transform.position;
        }
        else if (arrowDir == GuideArrowDir.T2B)
        {
            if (useOwnOffset)
            {
                NewPos = offset2 + offset;
            }
            else
            {
                // Puts the panel 50 units above the background height. The bottom arrow sits 10
                // below the background's lower edge, which is at -height.
                NewPos = new Vector3(BackScale.x * 0.5f, BackScale.y + 50, -20);
            }
            m_Content.transform.localPosition = NewPos;
            m_objArrowL.gameObject.SetActive(false);
            m_objArrowB.gameObject.SetActive(true);
            m_objArrowT.gameObject.SetActive(false);
            m_objArrowR.gameObject.SetActive(false);
            m_ArrowTween.to = new Vector3(0, 20, 0);
            Vector3 pos = m_objArrowB.transform.localPosition;
            pos.y = -BackScale.y - 10;
            m_objArrowB.transform.localPosition = pos;
            m_objHead.transform.position = m_arrPos[2].transform.position;
        }
        else if (arrowDir == GuideArrowDir.B2T)
        {
            if (useOwnOffset)
            {
                NewPos = offset2 + offset;
            }
            else
            {
                NewPos = new Vector3(BackScale.x * 0.5f, -50, -20);
            }
            m_Content.transform.localPosition = NewPos;
            m_objArrowL.gameObject.SetActive(false);
            m_objArrowB.gameObject.SetActive(false);
            m_objArrowT.gameObject.SetActive(true);
            m_objArrowR.gameObject.SetActive(false);
            m_ArrowTween.to = new Vector3(0, -20, 0);
            Vector3 pos = m_objArrowT.transform.localPosition;
            // The background centre is at -height/2, so this places the top arrow 10 units above
            // the background's top edge.
            pos.y = m_picBackGround.transform.localPosition.y + BackScale.y * 0.5f + 10;
            m_objArrowT.transform.localPosition = pos;
            m_objHead.transform.position = m_arrPos[3].transform.position;
        }
        else
        {
            if (useOwnOffset)
            {
                NewPos = offset2 + offset;
            }
            else
            {
                // In this branch the offset is added even when useOwnOffset is false.
                NewPos = new Vector3(BackScale.x * 0.5f, BackScale.y * 0.5f, -20) + offset;
            }
            m_Content.transform.localPosition = NewPos;
            m_objArrowL.gameObject.SetActive(false);
            m_objArrowB.gameObject.SetActive(false);
            m_objArrowT.gameObject.SetActive(false);
            m_objArrowR.gameObject.SetActive(false);
            m_ArrowTween.to = new Vector3(0, 20, 0);
            m_objHead.transform.position = m_arrPos[3].transform.position;
        }

        Vector3 pos1 = m_objHead.transform.localPosition;
        // Puts the head at the background's top edge, which is local y 0 given HandleInputText's
        // centring.
        pos1.y = m_picBackGround.cachedTransform.localPosition.y + BackScale.y * 0.5f;
        m_objHead.transform.localPosition = pos1;

        if (isBlocking)
        {
            GuideBlockControl.ShowBlock(posTL, posBR);
        }
        else
        {
            GuideBlockControl.HideBlock();
        }

        // Restarts the arrow tween so it uses the new 'to' value chosen above.
        m_ArrowTween.Reset();
        m_Content.gameObject.SetActive(true);
    }

    /// <summary>
    /// Wraps the main text. When extra text is given, it adds a line of spaces about one width
    /// long, then the extra text with its first line padded on the left so it ends near the right
    /// edge. The background becomes lines × font size + 30 high, centred at -height/2, so its top
    /// edge stays at local 0; for example, 4 lines at 20 give 110 high at y -55.
    /// </summary>
    void HandleInputText(string text, string addTxt, float screenWidth, float fontSize)
    {
        List<string> lineContents = ParseText(text, screenWidth, fontSize);

        if (!string.IsNullOrEmpty(addTxt))
        {
            float spaceWidth = GlobalValue.s_UIFont.CalculatePrintedSize(" ").x * fontSize;
            int spaceCount = (int)(screenWidth / spaceWidth);
            lineContents.Add(SpaceLine(spaceCount));

            List<string> addContents = ParseText(addTxt, screenWidth, fontSize);
            if (addContents.Count > 0)
            {
                for (int i = 0; i < addContents.Count; i++)
                {
                    if (i == 0)
                    {
                        float totalLength = GetLineWidth(addContents[0], fontSize);
                        // The first wrapped line is never wider than screenWidth, so the modulo
                        // leaves its width. For example, width 150, a 90-wide line and 5-wide
                        // spaces give 12 spaces; a line exactly 150 wide gets a full line of
                        // padding.
                        spaceCount = (int)((screenWidth - totalLength % screenWidth) / spaceWidth);
                        lineContents.Add(SpaceLine(spaceCount) + addContents[i]);
                    }
                    else
                    {
                        lineContents.Add(addContents[i]);
                    }
                }
            }
        }

        AddText(m_txtData, lineContents);

        int lineCount = lineContents.Count;

        float height = lineCount * fontSize;

        Vector3 scale = new Vector3(m_picBackGround.cachedTransform.localScale.x, height + 30, 1.0f);
        m_picBackGround.cachedTransform.localScale = scale;

        Vector3 tempPos = m_picBackGround.cachedTransform.localPosition;
        tempPos.y = -scale.y / 2.0f;
        m_picBackGround.cachedTransform.localPosition = tempPos;
    }

    void AddText(UILabel label, List<string> lineContents)
    {
        label.font = GlobalValue.s_UIFont;
        StringBuilder content = new StringBuilder();
        for (int i = 0; i < lineContents.Count; i++)
        {
            if (i == 0)
            {
                content.Append(lineContents[i]);
            }
            else
            {
                content.Append("\n" + lineContents[i]);
            }
        }
        label.text = content.ToString();
    }

    /// <summary>
    /// Breaks the line before any character that would not fit in the width left. For example,
    /// width 150 with 20-wide characters gives 7 per line, because after 140 only 10 is left. An
    /// empty string gives no lines. A first character wider than the whole width adds an empty line
    /// before it.
    /// </summary>
    List<string> ParseText(string chatContent, float screenWidth, float fontScale)
    {
        List<string> lineContents = new List<string>();
        string content = string.Empty;
        float totalLength = 0;
        int index = 0;
        while (index < chatContent.Length)
        {
            float wordLength = 0;
            string c = chatContent[index].ToString();
            wordLength = GlobalValue.s_UIFont.CalculatePrintedSize(chatContent[index].ToString()).x * fontScale;
            index++;
            float lengthLeft = screenWidth - totalLength;
            if (lengthLeft < wordLength)
            {
                lineContents.Add(content);
                content = string.Empty;
                totalLength = 0;
            }
            content += c;
            totalLength += wordLength;
        }

        if (!string.IsNullOrEmpty(content))
        {
            lineContents.Add(content);
        }

        return new List<string>(lineContents);
    }

    /// <summary>
    /// Uses the same per-character measure as ParseText, so the results match its line breaks.
    /// </summary>
    float GetLineWidth(string text, float fontScale)
    {
        int index = 0;
        float totalLength = 0;
        while (index < text.Length)
        {
            float wordLength = 0;
            wordLength = GlobalValue.s_UIFont.CalculatePrintedSize(text[index].ToString()).x * fontScale;
            index++;
            totalLength += wordLength;
        }

        return totalLength;
    }

    /// <summary>
    /// A count of zero or less gives an empty string.
    /// </summary>
    string SpaceLine(int count)
    {
        StringBuilder spaceLine = new StringBuilder();
        for (int i = 0; i < count; i++)
        {
            spaceLine.Append(" ");
        }

        return spaceLine.ToString();
    }

    #region OnClick
    void OnClickContinue()
    {
        if(mGuideHandler != null)
        {
            mGuideHandler.OnGuideContinue();
        }
    }

    /// <summary>
    /// Without a handler, Close only hides the guide; with one, the handler decides what to do.
    /// </summary>
    void OnClickClose()
    {
        if(mGuideHandler != null)
        {
            mGuideHandler.OnGuideStop();
        }
        else
        {
            Dettach();
        }
    }
    #endregion
}
