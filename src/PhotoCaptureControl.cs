/*
 * Manages a single photo-capture button panel that other screens attach to an anchor, fire, and
 * detach. Awake stores the instance in s_PhotoCapture, and every static entry point forwards to
 * it. Attaching records the hide flag, the anchor and the callbacks. A click or AutoPhoto then
 * starts a capture through CaptureData or RoleCompoundData, which call back OnStartPhotoCallback
 * and OnEndPhotoCallback around the shot. A separate effect animation, started by the
 * PHOTOCAPTURE_SHOW_EFFECT message or ShowPhotoEffect, opens the community sharing UI with the
 * last capture when its clip ends.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Capture;
using PrideLor.Client.Logic.Share;
using PrideLor.Client.Network;
using PrideLor.Client.Network.SystemSetting;
using UnityEngine;

/// <summary>
/// 拍照UI控件
/// </summary>
public class PhotoCaptureControl : NetMonoBehaviour
{
    #region Unity属性
    [SerializeField]
    private Transform m_PhotoCapturePanel;      // 拍照控件
    [SerializeField]
    private UISprite m_GameLogo;                // 游戏Logo
    [SerializeField]
    private GameObject m_Blocking;              // 截图遮罩
    [SerializeField]
    private UIImageButton m_PhotoIcon;          // 拍照按钮
    [SerializeField]
    private GameObject m_ShareContent;          // M币绑定容器
    [SerializeField]
    private UILabel m_LabelMbind;               // M币绑定
    [SerializeField]
    private Animation m_CaptureEffect;          // 拍照动画
    [SerializeField]
    private GameObject m_AniCamera;             // 动画相机
    #endregion

    #region 参数
    /// <summary>
    /// When true, the panel is moved back to its Awake position while a shot is taken and returned
    /// to m_AttachDock afterwards, so both are set together by Attach.
    /// </summary>
    private bool m_NeedHideUI = false;          // 是否需要移除对应的UI
    private Transform m_AttachDock = null;      // 挂载点
    private StartPhotoCallback m_StartCB;       // 开始拍照回调
    private FinishPhotoCallback m_FinishCB;     // 拍照完成回调
    private ButtonClickCallback m_ButtonCB;     // 拍照按钮回调
    private object m_ButtonCBParam;             // 拍照按钮回调参数
    private RoleCompoundData m_RoleCompoundData;// 立绘拍照数据  
    private ShareUIFlag m_ShareUIFlag;          // 分享入口
    private Vector3 mOriPosition = Vector3.zero;// 原始位置
    private Vector3 mOriScale = Vector3.one;    // 原始缩放
    /// <summary>
    /// Holds the data from the most recent OnEndPhotoCallback; OnAniEnd hands it to the sharing UI
    /// and it stays null until a capture has finished.
    /// </summary>
    private CaptureDataBase m_TempCaptureData;  // 临时拍照数据
    private CaptureType m_CaptureType = CaptureType.NORMAL; // 当前挂载的拍摄类型
    #endregion

    #region 属性
    /// <summary>
    /// Set in Awake and cleared in OnDestroy; apart from ShowPhotoEffect, the static members read
    /// it unchecked and so need a live instance.
    /// </summary>
    private static PhotoCaptureControl s_PhotoCapture = null;
    /// <summary>
    /// 拍照UI组件本身
    /// </summary>
    public static Transform PhotoCapturePanel
    {
        get { return s_PhotoCapture.m_PhotoCapturePanel; }
    }
    #endregion

    /// <summary>
    /// 拍照模式
    /// </summary>
    public enum CaptureType : byte
    {
        NORMAL = 0,     // 普通
        ROLECompound,   // 立绘
    }

    #region public方法
    /// <summary>
    /// 挂载拍照UI
    /// </summary>
    /// <param name="parentNode">挂载点的Transform</param>
    /// <param name="hideUI">是否需要移除其他UI</param>
    /// <param name="startCB">开始拍照时的回调</param>
    /// <param name="finishCB">拍照完成时的回调</param>
    /// <param name="shareUIFlag">分享入口</param>
    public static void AttachPhotoCapture(Transform parentNode, bool hideUI, StartPhotoCallback startCB, FinishPhotoCallback finishCB, ButtonClickCallback buttonCB, object buttonCBParam, ShareUIFlag shareUIFlag)
    {
        // The button callback and its parameter are stored before the shared overload runs, which
        // leaves them alone; OnClickPhotoBtn fires them once and then clears them.
        s_PhotoCapture.m_ButtonCB = buttonCB;
        s_PhotoCapture.m_ButtonCBParam = buttonCBParam;
        PhotoCaptureControl.AttachPhotoCapture(parentNode, hideUI, startCB, finishCB, shareUIFlag);
    }

    public static void AttachPhotoCapture(Transform parentNode, bool hideUI = false, StartPhotoCallback startCB = null, FinishPhotoCallback finishCB = null, ShareUIFlag shareUIFlag = ShareUIFlag.None)
    {
        s_PhotoCapture.m_ShareUIFlag = shareUIFlag;
        s_PhotoCapture.Attach(parentNode, hideUI, startCB, finishCB);
    }

    /// <summary>
    /// Same as the plain overload but also overrides the panel's local scale; Dettach later
    /// restores the scale recorded in Awake.
    /// </summary>
    public static void AttachPhotoCapture(Transform parentNode, Vector3 scale, bool hideUI, StartPhotoCallback startCB, FinishPhotoCallback finishCB, ShareUIFlag shareUIFlag = ShareUIFlag.None)
    {
        s_PhotoCapture.m_ShareUIFlag = shareUIFlag;
        s_PhotoCapture.Attach(parentNode, scale, hideUI, startCB, finishCB);
    }

    /// <summary>
    /// 移除拍照UI
    /// </summary>
    public static void DettachPhotoCapture()
    {
        s_PhotoCapture.Dettach();
    }

    /// <summary>
    /// 挂载立绘拍摄相机UI
    /// </summary>
    public static void AttachPhotoCaptureCamera(Transform parentNode, Camera showCamera, Vector3 roleCamTopLeft, Vector3 roleCamBottomRight, StartPhotoCallback startCB, FinishPhotoCallback finishCB, ShareUIFlag shareUIFlag, string aniName)
    {
        // The share flag is assigned after the camera attach, which does not read it, and is only
        // copied onto capture data in OnStartPhotoCallback.
        s_PhotoCapture.AttachCaptureCamera(parentNode, showCamera, roleCamTopLeft, roleCamBottomRight, startCB, finishCB, aniName);
        s_PhotoCapture.m_ShareUIFlag = shareUIFlag;
    }

    /// <summary>
    /// 自动拍照
    /// </summary>
    public static void AutoPhoto()
    {
        s_PhotoCapture.OnAutoPhoto(UIFlag.none);
    }

    /// <summary>
    /// 自动拍照
    /// </summary>
    /// <param name="nextToUI">拍照后下一个ui界面</param>
    public static void AutoPhoto(UIFlag nextToUI)
    {
        s_PhotoCapture.OnAutoPhoto(nextToUI);
    }

    /// <summary>
    /// 改变对应功能的icon
    /// </summary>
    /// <param name="spriteName">icon图片名</param>
    public static void SetPhotoIcon(string spriteName)
    {
        s_PhotoCapture._SetPhotoIcon(spriteName);
    }

    /// <summary>
    /// 拍照按钮点击之后 播放拍照动画
    /// </summary>
    public static void ShowPhotoEffect()
    {
        // The only static entry point that tolerates a missing instance and does nothing then.
        if(s_PhotoCapture != null)
        {
            s_PhotoCapture._ShowCaptureEffect();
        }
    }
    #endregion

    #region Unity周期
    private void Awake()
    {
        s_PhotoCapture = this;
        // The object survives scene loads, so this one panel and its message listener serve every
        // scene until it is destroyed.
        DontDestroyOnLoad(gameObject);

        m_GameLogo.gameObject.SetActive(false);
        m_Blocking.gameObject.SetActive(false);
        m_PhotoCapturePanel.gameObject.SetActive(false);

        GlobalFunc.SetFont(gameObject);

        // World position and local scale from scene setup are what Dettach restores and what
        // OnStartPhotoCallback uses as the hide position.
        mOriPosition = m_PhotoCapturePanel.position;
        mOriScale = m_PhotoCapturePanel.localScale;

        m_AniCamera.SetActive(false);
        // 注册开始播放动画消息
        Messenger.AddListener("PHOTOCAPTURE_SHOW_EFFECT", _ShowCaptureEffect);
    }

    private void Start()
    {
        // On one specific platform ID, the logo sprite is replaced and rescaled before any capture
        // shows it.
        if (PCommonLogic.PlatformID == Platform_Type.KUGOU)
        {
            m_GameLogo.spriteName = "logo_jietu_1";
            GlobalFunc.SpriteScale(m_GameLogo.atlas, "logo_jietu_1");
        }
        // Both server messages refresh the reward badge in the same way through OnSocialShare.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CanSocialShareFirst, OnSocialShare);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SocialShare, OnSocialShare);
        AddNoticer();
    }

    private void AddNoticer()
    {
        // The end event is added only when the noticer component is missing, so repeated Start
        // calls do not stack duplicate events on the clip.
        CAniEventNoticer aniNoticer = m_CaptureEffect.gameObject.GetComponent<CAniEventNoticer>();
        if (aniNoticer == null)
        {
            aniNoticer = m_CaptureEffect.gameObject.AddComponent<CAniEventNoticer>();
            aniNoticer.Bind(m_CaptureEffect, gameObject);
            AnimationEvent event1 = new AnimationEvent();
            // The event is placed at the clip's full length so OnAniEnd runs as the effect
            // finishes; the noticer is bound to this object, which declares OnAniEnd.
            event1.time = m_CaptureEffect.clip.length;
            event1.functionName = "OnAniEnd";
            aniNoticer.AddAniEvent(m_CaptureEffect.clip.name, event1);
        }
    }

    /// <summary>
    /// Hides the effect camera that _ShowCaptureEffect turned on, then opens the sharing UI with
    /// the stored capture.
    /// </summary>
    private void OnAniEnd(AnimationEvent e)
    {
        m_AniCamera.SetActive(false);
        UIMgr.ShowUISync(UIFlag.ui_communitysharing, m_TempCaptureData);
    }

    private void OnSocialShare(GameMsgBase msg)
    {
        ShowMBind();
    }

    private void ShowMBind()
    {
        // The badge shows only when the Share function switch is on and ShareData reports the None
        // entry as enabled.
        bool isOn = SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Share) && ShareData.GetShareState(ShareUIFlag.None);
        m_ShareContent.SetActive(isOn);
        // Example: a reward of 50 gives the text "+50"; the text is set even when the container is
        // hidden.
        m_LabelMbind.text = "+" + SystemManager.SysMgr.m_nSocialShareRewardBindMCoin.ToString();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        s_PhotoCapture = null;
        // 移除开始播放动画消息
        Messenger.RemoveListener("PHOTOCAPTURE_SHOW_EFFECT", _ShowCaptureEffect);
    }

    public static void ChangeScale(float scale)
    {
        s_PhotoCapture.ToScale(scale);
    }
    #endregion

    /// <summary>
    /// 重置拍照UI的缩放
    /// </summary>
    /// <param name="scale"></param>
    private void ToScale(float scale)
    {
        // Only x and y take the factor; z is forced to 1, e.g. 0.8 gives (0.8, 0.8, 1).
        m_PhotoCapturePanel.transform.localScale = new Vector3(scale, scale, 1);
    }

    /// <summary>
    /// 挂载拍照UI
    /// </summary>
    private void Attach(Transform trans, bool hideUI, StartPhotoCallback startCB, FinishPhotoCallback finishCB)
    {
        // Each attach clears the shared extra share data and resets the mode to NORMAL, so a click
        // afterwards uses the ordinary capture path.
        ShareData.ExData = string.Empty;
        m_CaptureType = CaptureType.NORMAL;

        m_PhotoCapturePanel.gameObject.SetActive(true);
        // The panel takes the anchor's world position only once, at attach time; it does not
        // follow the anchor if the anchor moves later.
        m_PhotoCapturePanel.position = trans.position;
        m_NeedHideUI = hideUI;
        m_AttachDock = trans;
        m_StartCB = startCB;
        m_FinishCB = finishCB;
        ShowMBind();
    }

    private void Attach(Transform trans, Vector3 scale, bool hideUI, StartPhotoCallback startCB, FinishPhotoCallback finishCB)
    {
        ShareData.ExData = string.Empty;
        m_CaptureType = CaptureType.NORMAL;

        m_PhotoCapturePanel.gameObject.SetActive(true);
        m_PhotoCapturePanel.position = trans.position;
        m_PhotoCapturePanel.localScale = scale;

        m_NeedHideUI = hideUI;
        m_AttachDock = trans;
        m_StartCB = startCB;
        m_FinishCB = finishCB;
        ShowMBind();
    }

    /// <summary>
    /// 移除拍照UI
    /// </summary>
    private void Dettach()
    {
        // Returns the panel to its Awake layout and drops every callback and the anchor, so later
        // captures fire no stale callbacks.
        m_PhotoCapturePanel.gameObject.SetActive(false);
        m_PhotoCapturePanel.position = mOriPosition;
        m_PhotoCapturePanel.localScale = mOriScale;

        m_NeedHideUI = false;
        m_AttachDock = null;
        m_StartCB = null;
        m_FinishCB = null;
        m_ButtonCB = null;
        m_ButtonCBParam = null;
    }

    // ================================================================= 
    /// <summary>
    /// 挂载拍摄相机UI
    /// <param name="trans">拍照小王子的位置</param>
    /// </summary>
    private void AttachCaptureCamera(Transform trans, Camera showCamera, Vector3 roleCamTopLeft, Vector3 roleCamBottomRight, StartPhotoCallback startCB, FinishPhotoCallback finishCB, string aniName)
    {
        ShareData.ExData = string.Empty;
        // Role mode makes OnClickPhotoBtn capture through m_RoleCompoundData instead of
        // CaptureData; the hide flag and anchor keep whatever values they already had.
        m_CaptureType = CaptureType.ROLECompound;

        m_PhotoCapturePanel.gameObject.SetActive(true);
        m_PhotoCapturePanel.position = trans.position;
        // A new compound data object is built on every attach, so the camera, corners and
        // animation name always come from the latest call.
        m_RoleCompoundData = new RoleCompoundData();
        m_RoleCompoundData.Init(showCamera, roleCamTopLeft, roleCamBottomRight, aniName);
        
        m_StartCB = startCB;
        m_FinishCB = finishCB;
        ShowMBind();
    }
    // ================================================================= 

    #region 同页面拍照
    /// <summary>
    /// 点击拍图照片
    /// </summary>
    private void OnClickPhotoBtn()
    {
        // NORMAL captures with UIFlag.none; role mode needs both the compound data and a main
        // player, otherwise no capture starts, though the button callback and broadcast below
        // still run.
        if (m_CaptureType == CaptureType.NORMAL)
        {
            CaptureData.CaptureImage(OnStartPhotoCallback, OnEndPhotoCallback, UIFlag.none);
        }
        else
        {
            // 拍照立绘
            PlayerBase player = CommonLogicData.MainPlayer;
            if (m_RoleCompoundData != null && player != null)
            {
                // Copies the main player's transform, body, layer, UI camera and gender for the
                // role capture.
                ShareInfo shareInfo = new ShareInfo();
                shareInfo.PlayerTran = player.cachedTransform;
                shareInfo.RoleBody = player.RoleBody;
                shareInfo.CurrentPlayerLayer = player.m_CurrentPlayerLayer;
                shareInfo.UIRoleCamera = player.UIRoleCamera;
                shareInfo.IsBoy = player.RoleAttr.IsBoy;

                m_RoleCompoundData.CaptureImage(OnStartPhotoCallback, OnEndPhotoCallback, shareInfo);
            }
        }

        // The button callback is one-shot: it is cleared after its first invocation, and Dettach
        // also clears it.
        if (m_ButtonCB != null)
        {
            m_ButtonCB.Invoke(m_ButtonCBParam);
            m_ButtonCB = null;
            m_ButtonCBParam = null;
        }

        // 发送消息，通知统计交流(拍照)
        Messenger<uint>.Broadcast("QuestFunction", 16u, MessengerMode.DONT_REQUIRE_LISTENER);
    }
    #endregion

    #region 立即自动拍照
    /// <summary>
    /// 立即自动拍照
    /// </summary>
    /// <param name="nextToUI">拍照后下一个ui界面</param>
    private void OnAutoPhoto(UIFlag nextToUI)
    {
        // Always uses the ordinary capture path regardless of m_CaptureType, passing the UI to
        // show after the shot.
        CaptureData.CaptureImage(OnStartPhotoCallback, OnEndPhotoCallback, nextToUI);
    }
    #endregion

    /// <summary>
    /// 拍照完成回调
    /// </summary>
    private void OnEndPhotoCallback(CaptureDataBase data)
    {
        // The data is stored before FinishPhoto runs, so OnAniEnd can pass it on even if the
        // effect ends later.
        m_TempCaptureData = data;
        FinishPhoto();
    }

    /// <summary>
    /// 开始拍照回调
    /// </summary>
    private void OnStartPhotoCallback(CaptureDataBase data)
    {
        // The logo and blocking overlay appear for the duration of the shot and are hidden again
        // in FinishPhoto.
        m_GameLogo.gameObject.SetActive(true);
        m_Blocking.gameObject.SetActive(true);

        if (null != data)
        {
            // The share entry chosen at attach time is stamped onto the capture data here, since
            // this is the first point the data is available.
            data.m_ShareUI = m_ShareUIFlag;
        }
        
        // Moving the panel to its Awake position takes it off the attach point while the screen is
        // captured.
        if(m_NeedHideUI) {
            m_PhotoCapturePanel.position = mOriPosition;
        }

        if (m_StartCB != null)
        {
            m_StartCB.Invoke();
        }
    }

    /// <summary>
    /// 拍照完成
    /// </summary>
    private void FinishPhoto()
    {
        m_GameLogo.gameObject.SetActive(false);
        m_Blocking.gameObject.SetActive(false);

        // Needs m_AttachDock set by Attach; the panel goes back to the anchor's current position.
        if (m_NeedHideUI)
        {
            m_PhotoCapturePanel.position = m_AttachDock.position;
        }

        if (m_FinishCB != null)
        {
            m_FinishCB.Invoke();
        }
    }

    private void _SetPhotoIcon(string spriteName)
    {
        // All three button states use the same sprite, so the icon does not change on hover or
        // press.
        m_PhotoIcon.normalSprite = spriteName;
        m_PhotoIcon.hoverSprite = spriteName;
        m_PhotoIcon.pressedSprite = spriteName;
        m_PhotoIcon.target.spriteName = spriteName;
        // Resizing to the sprite's native size changes the widget bounds, which is why the
        // collider is rebuilt afterwards.
        m_PhotoIcon.target.MakePixelPerfect();
        // 重新设置碰撞尺寸
        NGUITools.AddWidgetCollider(m_PhotoIcon.gameObject);
    }

    /// <summary>
    /// Turns on the camera that renders the effect; OnAniEnd turns it off when the clip ends.
    /// </summary>
    private void _ShowCaptureEffect()
    {
        m_AniCamera.SetActive(true);
        m_CaptureEffect.Play();
    }

    // 按下拍照回调
    public delegate void ButtonClickCallback(object obj);
    // 拍照开始时回调
    public delegate void StartPhotoCallback();
    // 拍照完成时回调
    public delegate void FinishPhotoCallback();
}
