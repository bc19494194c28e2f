using UnityEngine;
using System.Collections;
using PrideLor.Client.Common;
using System.IO;
using System;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Logic.Capture;
using PrideLor.Client.Logic.Chat;
using PrideLor.Client.Logic.Guide;

public class CommunitySharingUI_Ctrl : UIWnd
{
    public override UIFlag UIID
    {
        get
        {
            return UIFlag.ui_communitysharing;
        }
    }

    [SerializeField]
    UITexture m_PhotoTexture;

    [SerializeField]
    Transform m_BtnQzone;

    [SerializeField]
    Transform m_BtnWeChat;

    [SerializeField]
    Transform m_BtnSina;

    [SerializeField]
    Transform m_BtnClose;

    [SerializeField]
    private Transform m_Background;

    [SerializeField]
    UIPanel m_BtnPanel;

    [SerializeField]
    private float m_AspectWidth = 800.0f;

    [SerializeField]
    private float m_AspectHeight = 480.0f;

    [SerializeField]
    private ShareDock[] m_ShareDock = new ShareDock[4];

    private CaptureDataBase m_CommunitySharingData;

    private string m_FilePathTemp = string.Empty;

    //Panel 隐藏参数
    private float m_NoTouchHideTime = 6;
    private bool m_NeedHide = false;
    private float m_TouchTime = 0;
    private float m_CurPanelAlpha = 1.0f;

    private void Update()
    {
        if (m_NeedHide && m_TouchTime + m_NoTouchHideTime <= Time.realtimeSinceStartup)
        {
            m_NeedHide = false;
            TweenPanel(1.0f, 0, 1);
        }
    }

    private void TweenPanel(float from, float to, float duration)
    {
        Hashtable param = new Hashtable();
        param.Add("time", duration);
        param.Add("from", from);
        param.Add("to", to);
        param.Add("onupdatetarget", gameObject);
        param.Add("onupdate", "OnUpdateAlpha");
        iTween.ValueTo(gameObject, param);
    }

    void OnUpdateAlpha(float value)
    {
        m_BtnPanel.alpha = value;
        m_CurPanelAlpha = value;
    }

    private void OnClickBg()
    {
        ResetTouchTime();
        iTween.Stop(gameObject);
        TweenPanel(m_CurPanelAlpha, 1.0f, 0.5f);
    }

    private void ResetTouchTime()
    {
        m_TouchTime = Time.realtimeSinceStartup;
        m_NeedHide = true;
    }

    private void Start()
    {
        GlobalFunc.SetFont(this.gameObject);
        UIEventListener.Get(m_BtnQzone.gameObject).onPress = OnPressBtn;
        UIEventListener.Get(m_BtnWeChat.gameObject).onPress = OnPressBtn;
        UIEventListener.Get(m_BtnSina.gameObject).onPress = OnPressBtn;
        UIEventListener.Get(m_BtnClose.gameObject).onPress = OnPressBtn;
    }

    void OnPressBtn(GameObject go, bool pressed)
    {
        if (pressed)
        {
            m_NeedHide = false;
            TweenPanel(m_CurPanelAlpha, 1.0f, 0.5f);
        }
        else
        {
            ResetTouchTime();
        }
    }

    public override void OnShowWnd(WndData wndData)
    {
        if (wndData != null && wndData.ExData != null)
        {
            m_CommunitySharingData = (CaptureDataBase)wndData.ExData;

            InitBtnPosition();
            if (m_CommunitySharingData.m_Texture != null)
            {
                m_PhotoTexture.gameObject.SetActive(true);
                m_PhotoTexture.mainTexture = m_CommunitySharingData.m_Texture;
                AutoSetTextureScale();

                Texture2D texture = (Texture2D)m_PhotoTexture.mainTexture;
                texture.filterMode = FilterMode.Trilinear;
                texture.anisoLevel = 4;
                texture.wrapMode = TextureWrapMode.Repeat;
            }
            else
            {
                m_PhotoTexture.gameObject.SetActive(false);
            }

            m_FilePathTemp = m_CommunitySharingData.m_AbsoluteParentPath + m_CommunitySharingData.m_FileName;
            try
            {
                if (!Directory.Exists(m_CommunitySharingData.m_AbsoluteParentPath))
                {
                    Directory.CreateDirectory(m_CommunitySharingData.m_AbsoluteParentPath);
                }

                File.WriteAllBytes(m_FilePathTemp, m_CommunitySharingData.m_Texture.EncodeToPNG());

#if UNITY_ANDROID && !UNITY_EDITOR
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        jo.Call("showToast", SystemTips.GetTipsContent("CapturePhoto_Tip_Suc", new string[] { string.Empty, m_CommunitySharingData.m_AbsoluteParentPath}));
                    }
                }
#endif
            }
            catch (Exception exc)
            {
#if UNITY_ANDROID && !UNITY_EDITOR
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        jo.Call("showToast", SystemTips.GetTipsContent("CapturePhoto_Tip_Fail"));
                    }
                }
#endif
                Debug.LogWarning("Save screenShot image failed." + exc);
            }

            //隐藏分享按钮
            if (SystemManager.SysMgr.m_functionSwitchDic[(int)FunctionSwitch.Destory])
            {
                m_BtnQzone.gameObject.SetActive(false);
                m_BtnSina.gameObject.SetActive(false);
                m_BtnWeChat.gameObject.SetActive(false);
                m_Background.gameObject.SetActive(false);
            }
        }

        ResetTouchTime();
        ReadyShow = true;
    }

    //调整图片缩放比例
    private void AutoSetTextureScale()
    {
        Vector3 textureScale = Vector3.one;

        float widthScale = Screen.width / m_AspectWidth;
        float heightSCale = Screen.height / m_AspectHeight;

        if (widthScale < heightSCale)
        {
            textureScale.x = m_AspectWidth;
            textureScale.y = Screen.height * textureScale.x / Screen.width;
        }
        else
        {
            textureScale.y = m_AspectHeight;
            textureScale.x = Screen.width * textureScale.y / Screen.height;
        }
        m_PhotoTexture.cachedTransform.localScale = textureScale;

        if(m_CommunitySharingData != null)
        {
            if(m_CommunitySharingData.GetOrientation() == CaptureDataBase.TextureOrientation.DownVertical 
                || m_CommunitySharingData.GetOrientation() == CaptureDataBase.TextureOrientation.UpVertical)
            {
                m_PhotoTexture.cachedTransform.localScale = new Vector3(textureScale.y, textureScale.x, 1);
            }
        }
    }

    private void InitBtnPosition()
    {
        if(m_CommunitySharingData != null)
        {
            int index = (int)m_CommunitySharingData.GetOrientation();
            if(index < m_ShareDock.Length && m_ShareDock[index] != null)
            {
                ShareDock current = m_ShareDock[index];
                Dock(m_BtnQzone, current.m_DockQzone);
                Dock(m_BtnWeChat, current.m_DockWeChat);
                Dock(m_BtnSina, current.m_DockSina);
                Dock(m_BtnClose, current.m_DockClose);
                Dock(m_PhotoTexture.transform, current.m_DockPhotoTexture);
                Dock(m_Background, current.m_DockBg);
            }
        }
    }

    private void Dock(Transform child, Transform parent)
    {
        child.parent = parent;
        child.localPosition = Vector3.zero;
        child.localRotation = Quaternion.Euler(0, 0, 0);
    }

    public override void OnHideWnd()
    {
        if (m_CommunitySharingData != null)
        {
            m_CommunitySharingData.ReleaseImage();
        }

        base.OnHideWnd();
    }

    private void OnCloseClickEvent()
    {
        if(m_CommunitySharingData.m_NextShowUI == UIFlag.none)
        {
            UIMgr.HideUI(UIID);
        }
        else
        {
            UIMgr.ShowUISync(m_CommunitySharingData.m_NextShowUI, null, UIID);
        }
    }

    private void OnQzoneClick()
    {
        SharePhotoClick(SharePlatform.Qzone);
    }

    private void OnSinaClick()
    {
        SharePhotoClick(SharePlatform.SinaWeibo);
    }

    private void OnWechatClick()
    {
        SharePhotoClick(SharePlatform.WeChat);
    }

    private void SharePhotoClick(SharePlatform platform)
    {
        if (m_CommunitySharingData != null)
        {
            MainLogic.SharePhoto(m_FilePathTemp, GetShareContent(m_CommunitySharingData.m_ShareUI, platform), ((byte)platform).ToString(), ((byte)m_CommunitySharingData.m_ShareUI).ToString());
        }
        else
        {
            Debug.LogWarning("Share photo failed.The photo data is null.");
        }
        UIMgr.HideUI(UIID);
    }

    private string GetShareContent(ShareUIFlag flag, SharePlatform platform)
    {
        string content = SystemManager.SysMgr.m_strSocialShareText;
        IShareContent ishare = ShareContentFactory.GetShareContent(flag);
        if(ishare != null)
        {
            content = ishare.GetContent();
        }
        content += ShareContentMgr.GetContent(platform);
        return content;
    }

    private void OnClickMail()
    {
        Debug.Log("Mail");
        Debug.Log(m_FilePathTemp);
    }

    private void OnClickLine()
    {
        Debug.Log("Line");
        Debug.Log(m_FilePathTemp);
    }

    private void OnClickTalk()
    {
        Debug.Log("Talk");
        Debug.Log(m_FilePathTemp);
    }

    //当拍照界面展示时，每个方向的分享按钮相对位置的偏移量
    [Serializable]
    class ShareDock
    {
        [SerializeField]
        public Transform m_DockQzone;

        [SerializeField]
        public Transform m_DockWeChat;

        [SerializeField]
        public Transform m_DockSina;

        [SerializeField]
        public Transform m_DockClose;

        [SerializeField]
        public Transform m_DockPhotoTexture;

        [SerializeField]
        public Transform m_NewGuideCloseDock;

        [SerializeField]
        public Transform m_DockBg;

        [SerializeField]
        public GuideArrowDir m_GuideArrowDir = GuideArrowDir.None;
    }
}
