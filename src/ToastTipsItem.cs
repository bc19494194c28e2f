/*
 * Represents one toast entry: it fills its label, sizes its background to the text and places
 * itself at an anchor plus offset. It then shifts itself so the background stays inside the toast
 * camera's view, and fades through TweenAlphaEx. PrepareToast must run before StartTween, and it
 * stores the controller that BoundJudge and the tween finish handler use. When the alpha tween
 * finishes, OnFinishShow hands the item back to the controller, whose RecycleItem calls
 * ResetState. The controller calls TweenMove to push older items upward.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using System.Collections;
using UnityEngine;

public class ToastTipsItem : MonoBehaviour
{
    [SerializeField]
    private UILabel m_LblTips = null;
    [SerializeField]
    private UISprite m_SprBg = null;
    [SerializeField]
    private UISprite m_SprBgCopy = null;
    [SerializeField]
    private TweenAlphaEx m_TweenAlpha = null;
    private ToastTipsControl m_ToastCtrl = null;
    /// <summary>
    /// Callback taken from the ToastTipInfo; ResetState invokes it once and clears it, so a reused
    /// item does not call it again.
    /// </summary>
    private OnFinishToast m_OnFinishToast = null;
    private float m_Delay = 0;
    /// <summary>
    /// Background scale captured in Awake, used as the base that ResizeBG adds the text size to.
    /// </summary>
    private Vector3 m_OriScaleBg = Vector3.zero;

    /// <summary>
    /// Equals original background height plus scaled text height, as set by ResizeBG.
    /// </summary>
    public float BgHeight
    {
        get { return m_SprBg.cachedTransform.localScale.y; }
    }

    private void Awake()
    {
        GlobalFunc.SetFont(gameObject);
        m_OriScaleBg = m_SprBg.cachedTransform.localScale;
        // The tween stays disabled until StartTween plays it; its finished event hands the item
        // back to the controller.
        m_TweenAlpha.enabled = false;
        m_TweenAlpha.onFinished = OnFinishShow;
    }
    public void ResetState()
    {
        if (m_OnFinishToast != null)
        {
            m_OnFinishToast.Invoke();
            m_OnFinishToast = null;
        }
        m_TweenAlpha.Reset();
        // Stops any push-up move from TweenMove before the position is reset, so a running tween
        // does not carry the reused item away.
        iTween.Stop(gameObject, "moveto");
        transform.localPosition = Vector3.zero;
    }

    public void PrepareToast(ToastTipInfo info, Transform trans, ToastTipsControl ctrl)
    {
        m_ToastCtrl = ctrl;
        if (info != null)
        {
            m_OnFinishToast = info.m_OnFinishToast;
            m_Delay = info.m_Delay;
            Vector3 offset = (Vector3)info.m_TipsOffset;
            m_LblTips.text = info.m_Tips;
            ResizeBG();
            SetOffset(trans, offset);
            // Runs after SetOffset because it measures the background at its placed position.
            BoundJudge();
        }
        else
        {
            Debug.LogError("ToastTipsItem.ShowToast.data can not be null");
        }
    }
    public void StartTween()
    {
        // The per-toast delay from ToastTipInfo postpones the start of the fade.
        m_TweenAlpha.delay = m_Delay;
        m_TweenAlpha.Play(true);
    }
    public void TweenMove(Vector3 offset)
    {
        // The target is built from the current local position, so a push requested mid-move starts
        // from wherever the item is at that moment.
        Vector3 destination = transform.localPosition + offset;
        Hashtable ht = iTween.Hash("delay", 0.01f, "position", destination, "islocal", true, "time", 1f);
        iTween.MoveTo(gameObject, ht);
    }
    private void ResizeBG()
    {
        Vector3 ratio = m_LblTips.cachedTransform.localScale;
        ratio.z = 0;
        // Example: original background scale (20,10,1), label scale (16,16,1) and printed size
        // (5,1) give text size (80,16,0) and background scale (100,26,1); zeroing ratio.z keeps
        // the original z.
        Vector2 textSize = m_LblTips.font.CalculatePrintedSize(m_LblTips.text, m_LblTips.supportEncoding, m_LblTips.symbolStyle);
        Vector3 textSizeVec3 = Vector3.Scale(ratio, textSize);
        Vector3 resizeScale = m_OriScaleBg + textSizeVec3;
        m_SprBg.cachedTransform.localScale = resizeScale;
        m_SprBgCopy.cachedTransform.localScale = resizeScale;
    }
    private void SetOffset(Transform trans, Vector3 offset)
    {
        if (trans != null)
        {
            Vector3 tipPosition = trans.TransformPoint(offset);
            transform.position = tipPosition;
        }
        else
        {
            Debug.Log("ToastTipsControl.SetOffset.trans can not be null");
        }
    }
    /// <summary>
    /// Takes the background's bottom-left and top-right corners (centre minus and plus half its
    /// scale) and converts them to screen points. If an edge lies outside the camera's pixel rect,
    /// it computes a shift that brings that edge back, checking the left and bottom overflows
    /// first. The shifted screen point is then converted back to world space. Example: with width
    /// 800 and the right edge at 850, x shifts by -50.
    /// </summary>
    private void BoundJudge()
    {
        Camera toastCam = m_ToastCtrl.ToastCamera;
        float screenWidth = toastCam.pixelWidth;
        float screenHeight = toastCam.pixelHeight;

        Vector3 bgScale = m_SprBg.cachedTransform.localScale / 2;
        bgScale.z = 0;

        Vector3 bgPosition = m_SprBg.cachedTransform.localPosition;
        bgPosition.z = 0;
        //计算得出bg的上下左右轴的世界坐标
        Vector3 bgLeftPos = bgPosition - bgScale;
        Vector3 bgRightPos = bgPosition + bgScale;

        Vector3 bgWorldLeftPos = transform.TransformPoint(bgLeftPos);
        Vector3 bgWorldRightPos = transform.TransformPoint(bgRightPos);

        Vector3 bgScLeftPos = toastCam.WorldToScreenPoint(bgWorldLeftPos);
        Vector3 bgScRightPos = toastCam.WorldToScreenPoint(bgWorldRightPos);

        Vector3 CurToastWorldPos = transform.position;
        CurToastWorldPos.z = 0;
        Vector3 CurToastPos = toastCam.WorldToScreenPoint(CurToastWorldPos);
        Vector3 boundOffset = Vector3.zero;

        if (bgScLeftPos.x < 0)
        {
            boundOffset.x = -bgScLeftPos.x;
        }
        else if (bgScRightPos.x > screenWidth)
        {
            boundOffset.x = screenWidth - bgScRightPos.x;
        }

        if (bgScLeftPos.y < 0)
        {
            boundOffset.y = -bgScLeftPos.y;
        }
        else if (bgScRightPos.y > screenHeight)
        {
            boundOffset.y = screenHeight - bgScRightPos.y;
        }

        Vector3 boundPicHeight = toastCam.ScreenToWorldPoint(CurToastPos + boundOffset);
        transform.position = boundPicHeight;
    }

    /// <summary>
    /// Fires when the alpha tween ends and hands the item back to the controller for hiding and
    /// reuse.
    /// </summary>
    private void OnFinishShow(UITweener tween)
    {
        m_ToastCtrl.RecycleItem(this);
    }
}
